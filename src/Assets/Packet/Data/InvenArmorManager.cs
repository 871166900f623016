/*
 * Loads armor inventory lines from the "Iarmor" list of the inventory document into a static map
 * keyed by uno. Type, prefab, atlas, icon and name are filled in from the armor data table for
 * each entry. _removeOne and _Sell edit the passed map and persist it with SaveLoader, and a
 * successful sale adds 10 gold to the profile stored under key 0. _getList and _getDefaultArmor
 * read the static map, so _Init has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
// 인벤 armor 처리
public class InvenArmorManager  {
	public static Dictionary<long, IArmorDTO> dtoList;
	public static List<string> LocalList;
	public static DataArmor_base DataArmor = new DataArmor_base ();
	
	public static void _Init() {
		dtoList = new Dictionary<long, IArmorDTO> ();
		Dictionary<string, List<string>> _dictionary = DataLoader.getInvenDoc ();
		_dictionary.TryGetValue ("Iarmor", out LocalList);
		
		for(int j = 0; j<LocalList.Count; j++){
			IArmorDTO dto = new IArmorDTO();
			string[] _infoarray;
			// Each line must split into eight fields: uno, Index, then three pairs of integer
			// option and float value.
			_infoarray = LocalList[j].Split('|');
			dto.uno = long.Parse(_infoarray[0]);
			dto.Index = int.Parse(_infoarray[1]);
			
			dto.Option1 = int.Parse(_infoarray[2]);
			dto.Value1 = float.Parse(_infoarray[3]);
			dto.Option2 = int.Parse(_infoarray[4]);
			dto.Value2 = float.Parse(_infoarray[5]);
			dto.Option3 = int.Parse(_infoarray[6]);
			dto.Value3 = float.Parse(_infoarray[7]);
			
			//다른 정보를 DataArmor_base를 통해서 update해준다.
			DataArmor._set (dto.Index);
			
			dto.Index = DataArmor.Index;
			dto.Type = DataArmor.Type;
			dto.Prefab = DataArmor.Prefab;
			dto.Atlas = DataArmor.Atlas;
			dto.Icon = DataArmor.Icon;
			dto.Name = DataArmor.Name;
			
			// A repeated uno in the source lines makes Dictionary.Add throw.
			dtoList.Add(dto.uno, dto);
		}
	} 
	
	public static Dictionary<long, IArmorDTO> _getList() {
		return dtoList;
	}
	
	public static IArmorDTO _getOne(Dictionary<long, IArmorDTO> dtoList, long key) {
		
		IArmorDTO dto = new IArmorDTO();
		// TryGetValue sets dto to null when key is absent, so the fresh object is never returned
		// in that case.
		dtoList.TryGetValue (key, out dto);
		return dto;
	}
	public static Dictionary<long, IArmorDTO> _removeOne(Dictionary<long, IArmorDTO> _dtoList, long key) {
		
		_dtoList.Remove (key);
		
		SaveLoader._saveInvenArmor (_dtoList);
		return _dtoList;
	}
	public static bool _Sell(Dictionary<long, IArmorDTO> dtoList, long key) {
		
		bool _re = false;
		
		int _gold = 10;
		
		// The armor is dropped from the map before the save result is known.
		dtoList.Remove (key);
		
		// Gold is only added when this save returns true.
		_re = SaveLoader._saveInvenArmor (dtoList);
		
		if (_re) {
			Dictionary<int, IProfileDTO> dd = InvenProfileManager._getList();
			IProfileDTO profile = InvenProfileManager._getOne(dd, 0);
			
			
			profile.Gold += _gold;
			//이제 프로파일에 저장을 하면된다.
			_re = SaveLoader._saveInvenProfile(profile);
			dd.Remove(0);
			dd.Add(0, profile);
			
		}
		
		return _re;
	}
	
	// 최초의 armor를 판단해서 지정해준다.
	public static long _getDefaultArmor() {
		Dictionary<long, IArmorDTO> dtoList = InvenArmorManager._getList ();
		long _uno = 0;
		
		// Stops at the first uno above 0 in enumeration order; otherwise the result is the last
		// uno visited, or 0 when the map is empty.
		foreach (KeyValuePair<long, IArmorDTO> pair in dtoList) {
			_uno = pair.Value.uno;
			
			if(_uno > 0){
				break;
			}
		}
		
		return _uno;
	}
}


public class IArmorDTO
{
	public long uno{get;set;}
	public int Index{get;set;}
	public int Type{get;set;}
	public string Prefab{get;set;}
	public string Atlas{get;set;}
	public string Icon{get;set;}
	public string Name{get;set;}
	public int Option1{get;set;}
	public float Value1{get;set;}
	public int Option2{get;set;}
	public float Value2{get;set;}
	public int Option3{get;set;}
	public float Value3{get;set;}
}
