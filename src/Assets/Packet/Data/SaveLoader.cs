/*
 * Writes player state back one section at a time. Each public method turns its DTO, or its
 * dictionary of DTOs, into a fresh list of records with _record and hands it to _save. _save swaps
 * that list into DataLoader's shared in-memory document and rewrites that document's whole file.
 * Because the document comes from a DataLoader getter, a save made before anything was loaded
 * first loads all documents, so the file keeps the other sections as they were read. Sections are
 * replaced wholesale, never merged.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

// 플레이어 문서 저장.
// 각 메서드는 자기 섹션을 매니저의 _Init이 읽는 레코드 형식('|', 필드 순서 그대로)으로 바꿔
// DataLoader의 문서에 넣고, 문서 전체를 저장 폴더(Application.persistentDataPath)에 쓴다.
public class SaveLoader {

	// ---------------------------------------------------------------- Inven
	public static bool _saveInvenProfile(IProfileDTO d){
		List<string> records = new List<string>();
		// Profile is a single record of fourteen fields. The records carry no field names, so
		// moving one field here changes the meaning of every field after it.
		records.Add(_record(d.Level, d.Gold, d.Key, d.CurExp, d.MaxExp, d.CurTheme, d.CurStage, d.StageFlag,
		                    d.StageLevel, d.tutorial, d.Recycle, d.ViewNo, d.IsQuest, d.ChestOpen));
		return _save("Inven", DataLoader.getInvenDoc(), "Iprofile", records);
	}

	public static bool _saveInvenEquip(IEquipDTO d){
		List<string> records = new List<string>();
		records.Add(_record(d.weapon_a_uno, d.face_uno, d.armor_uno, d.amulet_uno, d.ring_uno));
		return _save("Inven", DataLoader.getInvenDoc(), "Iequip", records);
	}

	public static bool _saveInvenWeapon(Dictionary<long, IWeaponDTO> dtoList){
		List<string> records = new List<string>();
		// One record per dictionary entry, in the dictionary's enumeration order. The long key
		// itself is not written, only the listed fields, and an empty dictionary leaves the
		// section with no records.
		foreach(IWeaponDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Index, d.Option1, d.Value1, d.Option2, d.Value2, d.Option3, d.Value3,
			                    d.Skill_Index, d.HandType, d.Prefab_L));
		}
		return _save("Inven", DataLoader.getInvenDoc(), "Iweapon", records);
	}

	public static bool _saveInvenArmor(Dictionary<long, IArmorDTO> dtoList){
		List<string> records = new List<string>();
		foreach(IArmorDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Index, d.Option1, d.Value1, d.Option2, d.Value2, d.Option3, d.Value3));
		}
		return _save("Inven", DataLoader.getInvenDoc(), "Iarmor", records);
	}

	public static bool _saveInvenFace(Dictionary<long, IFaceDTO> dtoList){
		List<string> records = new List<string>();
		foreach(IFaceDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Index, d.Option1, d.Value1, d.Option2, d.Value2, d.Option3, d.Value3));
		}
		return _save("Inven", DataLoader.getInvenDoc(), "Iface", records);
	}

	public static bool _saveInvenAmulet(Dictionary<long, IAmuletDTO> dtoList){
		List<string> records = new List<string>();
		foreach(IAmuletDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Index, d.Option1, d.Value1, d.Option2, d.Value2, d.Option3, d.Value3));
		}
		return _save("Inven", DataLoader.getInvenDoc(), "Iamulet", records);
	}

	public static bool _saveInvenRing(Dictionary<long, IRingDTO> dtoList){
		List<string> records = new List<string>();
		foreach(IRingDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Index, d.Option1, d.Value1, d.Option2, d.Value2, d.Option3, d.Value3));
		}
		return _save("Inven", DataLoader.getInvenDoc(), "Iring", records);
	}

	// ---------------------------------------------------------------- Ability
	public static bool _saveAbilityStats(Dictionary<long, AStatsDTO> dtoList){
		List<string> records = new List<string>();
		foreach(AStatsDTO d in dtoList.Values){
			// Ability sections hold two fields per entry, uno and Level, so an entry with uno 12
			// at level 3 is written as "12|3".
			records.Add(_record(d.uno, d.Level));
		}
		return _save("Ability", DataLoader.getAbilityDoc(), "Astats", records);
	}

	public static bool _saveAbilityWeapon(Dictionary<long, AWeaponDTO> dtoList){
		List<string> records = new List<string>();
		foreach(AWeaponDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Level));
		}
		return _save("Ability", DataLoader.getAbilityDoc(), "Aweapon", records);
	}

	public static bool _saveAbilityInventory(Dictionary<long, AInvenDTO> dtoList){
		List<string> records = new List<string>();
		foreach(AInvenDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.Level));
		}
		return _save("Ability", DataLoader.getAbilityDoc(), "Ainventory", records);
	}

	// ---------------------------------------------------------------- Diary
	public static bool _saveDiaryOption(DOptionDTO d){
		List<string> records = new List<string>();
		records.Add(_record(d.Option_BGM, d.Option_Sound, d.Option_Screen, d.Option_Alert));
		return _save("Diary", DataLoader.getDiaryDoc(), "Doption", records);
	}

	public static bool _saveDiaryStastics(DStatstics d){
		List<string> records = new List<string>();
		records.Add(_record(d.uno, d.ReMortal, d.GetGold, d.GetKey, d.GetExp, d.GetItem, d.OpenChest, d.MoveStage,
		                    d.KillEnemy, d.KillGiant, d.KillRaid, d.HighStage, d.PlayTime, d.StatsUpgrade));
		return _save("Diary", DataLoader.getDiaryDoc(), "Dstastics", records);
	}

	public static bool _saveDiaryQuest(Dictionary<long, DQuestDTO> dtoList){
		List<string> records = new List<string>();
		foreach(DQuestDTO d in dtoList.Values){
			records.Add(_record(d.uno, d.GroupNo, d.Icon, d.Dialog_idxs));
		}
		return _save("Diary", DataLoader.getDiaryDoc(), "Dquest", records);
	}

	// ----------------------------------------------------------------
	// 필드를 '|'로 이어 한 레코드로 (숫자는 InvariantCulture, 빈 문자열은 "-1")
	static string _record(params object[] fields){
		string[] parts = new string[fields.Length];
		for(int i = 0; i < fields.Length; ++i){
			// Convert.ToString gives an empty string for null, so null and "" both become "-1".
			// For example, _record(3, 1.5f, null, "a") yields "3|1.5|-1|a", and a bool is written
			// as True or False.
			string s = Convert.ToString(fields[i], CultureInfo.InvariantCulture);
			parts[i] = string.IsNullOrEmpty(s) ? "-1" : s;
		}
		return string.Join("|", parts);
	}

	static bool _save(string docName, Dictionary<string, List<string>> doc, string section, List<string> records){
		// The section is replaced in memory before the write is tried, so after a failed write the
		// document still holds the new records while the method returns false.
		doc[section] = records;
		try{
			// CreateDirectory does nothing when the folder already exists; it covers a first save
			// made before the folder is there.
			Directory.CreateDirectory(Application.persistentDataPath);
			// Once this file exists, DataLoader._readDoc reads it on the next load instead of the
			// Resources/Player default.
			File.WriteAllText(DataLoader._savePath(docName), DataLoader._docText(doc));
			return true;
		}catch(Exception e){
			Debug.Log("SaveLoader: " + docName + " not saved: " + e.Message);
			return false;
		}
	}
}
