using UnityEngine;

/// <summary>
/// Only holds label references; other code writes the stat numbers into them.
/// </summary>
public class UIStatsMateryValue : MonoBehaviour {
	
	//공격력 Value
	public UILabel ATKValue;
	
	//방어력 Value
	public UILabel DefValue;
	
	//생명력 Value
	public UILabel LifeValue;
	
	//생명력 회복  Value
	public UILabel LifeRecoveryValue;
	
	//마나력 Value
	public UILabel ManaValue;
	
	//Mana 회복  Value
	public UILabel ManaRecoveryValue;
	
	//아이템 회수범위  Value
	public UILabel MagnetValue;	
	
	//이동속도 Value
	public UILabel MoveSpeedValue;
}
