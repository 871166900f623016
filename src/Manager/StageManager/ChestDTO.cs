/*
 * Plain data holder: three auto-properties and an empty constructor, with no logic.
 */
using UnityEngine;

public class ChestDTO {

	public ChestDTO()
	{
	}

	public int ChestKey
	{
		get;
		set;
	}
	public string Cost_Text
	{
		get;
		set;
	}
	public RewardItemDTO RewardItemDTO
	{
		get;
		set;
	}
}
