/*
 * Five long uno values, one for each slot property below.
 */
using UnityEngine;


public class IEquipDTO{
	public long weapon_a_uno {get;set;}
	public long face_uno {get;set;}	
	public long armor_uno {get;set;}
	public long amulet_uno {get;set;}
	public long ring_uno {get;set;}

}
