/*
 * Builds the ability inventory from document rows into a static dictionary keyed by uno, filling
 * display fields from a shared DataInventory_ability lookup. _Init must run first. Removals are
 * saved immediately. AStatsDTO and FeverDropDTO are plain data holders.
 */
using UnityEngine;
using System.Collections.Generic;

public class Test : MonoBehaviour {


	// Use this for initialization
	public void Start () {
	}

}




public class AInvenDTO
{
	public long uno{ get; set; }//고유 넘버,지속키
	public int Index{ get; set; }//index,Key
	public int Type{ get; set; }//타입

	public string Atlas{ get; set; }
	public string Icon { get; set; }//아이콘
	public string Name { get; set; }//이름

	public int Level{ get; set; }
	public float Value { get; set; }//수치
}

public class AbilityInventoryManager
{
	public static Dictionary<long , AInvenDTO> dtoList;
	public static List<string> LocalList;
	public static DataInventory_ability Ability_Inven = new DataInventory_ability();
	
	/// <summary>
	/// Each row is pipe-separated. Field 0 is the uno, and field 1 is parsed into both Level and
	/// Value; e.g. the row 12|3 gives uno 12, Level 3 and Value 3.0.
	/// </summary>
	public static void _Init()
	{
		dtoList = new Dictionary<long, AInvenDTO>();

		Dictionary<string,List<string>> DLoader = DataLoader.getAbilityDoc();
		
		
		DLoader.TryGetValue("Ainventory", out LocalList);
		
		for(int i =0; i < LocalList.Count;i++)
		{
			AInvenDTO dto = new AInvenDTO();
			
			string[] stringsplit = LocalList[i].Split('|');
			
			dto.uno = long.Parse(stringsplit[0]);
			
			int number = (int)dto.uno;

			dto.Level = int.Parse(stringsplit[1]);
			dto.Value = float.Parse(stringsplit[1]);
			
			// Ability_Inven is shared, so its fields must be copied right after _set.
			Ability_Inven._set(number);
			
			dto.Index = Ability_Inven.Index;
			dto.Type = Ability_Inven.Type;
			dto.Atlas = Ability_Inven.Atlas;
			dto.Icon = Ability_Inven.Icon;
			dto.Name = Ability_Inven.Name;
			
			
			// Add throws if two rows share an uno.
			dtoList.Add(dto.uno,dto);
		}
		
	}
	
	public static Dictionary<long , AInvenDTO> _getList()
	{
		return dtoList;
	}
	/// <summary>
	/// TryGetValue overwrites dto, so a missing key returns null.
	/// </summary>
	public static AInvenDTO _getOne(Dictionary<long, AInvenDTO> dtoList,long key)
	{
		AInvenDTO dto = new AInvenDTO();
		
		dtoList.TryGetValue(key,out dto);
		
		return dto;
	}
	/// <summary>
	/// Saves the whole passed dictionary even when the key was absent, and returns that same
	/// instance.
	/// </summary>
	public static Dictionary<long, AInvenDTO> _removeOne(Dictionary<long, AInvenDTO> dtoList,long key)
	{
		dtoList.Remove(key);
		SaveLoader._saveAbilityInventory(dtoList);
		return dtoList;
	}
}
public class AStatsDTO
{
    public long uno { get; set; }//고유 넘버,지속키
    public int Index { get; set; }//index,Key
    public int Type { get; set; }//타입

    public string Atlas { get; set; }
    public string Icon { get; set; }//아이콘
    public string Name { get; set; }//이름

    public int Level { get; set; }
    public float Value { get; set; }//수치
    public int Cost { get; set; }//코스트
}
public class FeverDropDTO
{
    public List<int> DropType { get; set; }//타입
    public List<int> DropCount { get; set; }//수치
    public List<int> DropValue { get; set; }//수치
}
