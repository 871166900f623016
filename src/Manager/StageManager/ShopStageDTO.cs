/*
 * Data shapes for a shop stage. ShopStageDTO holds the stage table fields, background audio
 * settings and a list of item groups. Each ShopItemList tags a ShopType onto its own list of
 * ShopItemDTO entries. A ShopItemDTO uses the same item, option, skill and off-hand field names
 * that ChestStageManager sets on rewards, plus a cost type, value and display text.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopStageDTO {

	public ShopStageDTO()
	{
	}

	
	public int StageIndex
	{
		get;
		set;
	}
	public string StageAtlas
	{
		get;
		set;
	}
	public string StageIcon
	{
		get;
		set;
	}
	public string StageName
	{
		get;
		set;
	}
	public string Prefab_Theme
	{
		get;
		set;
	}
	/// <summary>
	/// Items are grouped by shop type, one ShopItemList per group.
	/// </summary>
	public List<ShopItemList> ShopItemList
	{
		get;
		set;
	}

	
	//--------
	//Background Audio Info
	public int AudioType
	{
		get;
		set;
	}
	
	public float AudioDelay
	{
		get;
		set;
	}
	
	public string StageBGM
	{
		get;
		set;
	}
	
	public string StageFX
	{
		get;
		set;
	}	

}


public class ShopItemList {
	public ShopItemList()
	{
		
	}	
	public int ShopType
	{
		get;
		set;
	}

	public List<ShopItemDTO> ItemList
	{
		get;
		set;
	}
}


public class ShopItemDTO {
	public ShopItemDTO()
	{
		
	}

	// Item Info
	public int ItemIndex
	{
		get;
		set;
	}
	
	public int ItemType
	{
		get;
		set;
	}
	
	public int ItemAtlas
	{
		get;
		set;
	}
	public string ItemIcon
	{
		get;
		set;
	}
	public string ItemName
	{
		get;
		set;
	}


	public int Count
	{
		get;
		set;
	}

	// Item Option
	public int Option1
	{
		get;
		set;
	}
	public int Option2
	{
		get;
		set;
	}
	public int Option3
	{
		get;
		set;
	}
	
	/// <summary>
	/// Value1 to Value3 are floats so that they can hold both truncated whole values and fractional
	/// rolls.
	/// </summary>
	public float Value1
	{
		get;
		set;
	}
	public float Value2
	{
		get;
		set;
	}
	public float Value3
	{
		get;
		set;
	}


	// Weapon Info
	public int Skill_Idx
	{
		get;
		set;
	}
	
	public string Skill_Atlas
	{
		get;
		set;
	}
	public string Skill_Icon
	{
		get;
		set;
	}
	public string Skill_Name
	{
		get;
		set;
	}


	public int HandType
	{
		get;
		set;
	}
	public string LPrefab
	{
		get;
		set;
	}

	// Cost
	public int Cost_Type
	{
		get;
		set;
	}

	public int Cost_Value
	{
		get;
		set;
	}

	public string Cost_Text
	{
		get;
		set;
	}
}
