/*
 * Loads amulet inventory lines from the "Iamulet" list of the inventory document into a static map
 * keyed by uno. Each entry's type, prefab, atlas, icon and name are completed from the amulet data
 * table. Removal and selling edit the passed map and write it through SaveLoader, and selling adds
 * 10 gold to the profile at key 0 only when the amulet save succeeds. _Init must run first,
 * because _getList and _getDefaultAmulet read the static map.
 */
using UnityEngine;
using System.Collections.Generic;
// 인벤 amulet 처리
public class InvenAmuletManager  {
	public static Dictionary<long, IAmuletDTO> dtoList;
	public static List<string> LocalList;
	public static DataAmulet_base DataAmulet = new DataAmulet_base ();
	
	public static void _Init() {
		dtoList = new Dictionary<long, IAmuletDTO> ();
		Dictionary<string, List<string>> _dictionary = DataLoader.getInvenDoc ();
		_dictionary.TryGetValue ("Iamulet", out LocalList);
		
		for(int j = 0; j<LocalList.Count; j++){
			IAmuletDTO dto = new IAmuletDTO();
			string[] _infoarray;
			// Line layout is uno|Index|Option1|Value1|Option2|Value2|Option3|Value3. The values
			// are parsed with int.Parse and float.Parse, so every line needs all eight fields.
			_infoarray = LocalList[j].Split('|');
			dto.uno = long.Parse(_infoarray[0]);
			dto.Index = int.Parse(_infoarray[1]);
			
			dto.Option1 = int.Parse(_infoarray[2]);
			dto.Value1 = float.Parse(_infoarray[3]);
			dto.Option2 = int.Parse(_infoarray[4]);
			dto.Value2 = float.Parse(_infoarray[5]);
			dto.Option3 = int.Parse(_infoarray[6]);
			dto.Value3 = float.Parse(_infoarray[7]);
			
			//다른 정보를 DataAmulet_base를 통해서 update해준다.
			DataAmulet._set (dto.Index);
			
			// Index is replaced by the Index the data row reports after _set has run.
			dto.Index = DataAmulet.Index;
			dto.Type = DataAmulet.Type;
			dto.Prefab = DataAmulet.Prefab;
			dto.Atlas = DataAmulet.Atlas;
			dto.Icon = DataAmulet.Icon;
			dto.Name = DataAmulet.Name;

			// Dictionary.Add throws if two lines carry the same uno.
			dtoList.Add(dto.uno, dto);
		}
	} 
	
	public static Dictionary<long, IAmuletDTO> _getList() {
		return dtoList;
	}
	
	public static IAmuletDTO _getOne(Dictionary<long, IAmuletDTO> dtoList, long key) {
		
		IAmuletDTO dto = new IAmuletDTO();
		// A missing key returns null, not the new instance, because TryGetValue overwrites dto.
		dtoList.TryGetValue (key, out dto);
		return dto;
	}
	public static Dictionary<long, IAmuletDTO> _removeOne(Dictionary<long, IAmuletDTO> dtoList, long key) {
		
		dtoList.Remove (key);
		
		SaveLoader._saveInvenAmulet (dtoList);
		return dtoList;
	}
	public static bool _Sell(Dictionary<long, IAmuletDTO> _dtoList, long key) {
		
		bool _re = false;
		
		int _gold = 10;
		
		// The key leaves the map before saving, so a failed save still leaves it gone from memory
		// and no gold is added.
		_dtoList.Remove (key);
		
		_re = SaveLoader._saveInvenAmulet (_dtoList);
		
		if (_re) {
			Dictionary<int, IProfileDTO> dd = InvenProfileManager._getList();
			IProfileDTO profile = InvenProfileManager._getOne(dd, 0);
			
			
			profile.Gold += _gold;
			//이제 프로파일에 저장을 하면된다.
			_re = SaveLoader._saveInvenProfile(profile);
			// Re-adds the profile under key 0 after the gold change.
			dd.Remove(0);
			dd.Add(0, profile);
			
		}
		
		return _re;
	}
	
	
	public static long _getDefaultAmulet() {
		Dictionary<long, IAmuletDTO> dtoList = InvenAmuletManager._getList ();
		long _uno = 0;
		
		// Returns the first positive uno in dictionary enumeration order. If there is none, it
		// returns the last uno seen, or 0 for an empty map.
		foreach (KeyValuePair<long, IAmuletDTO> pair in dtoList) {
			_uno = pair.Value.uno;
			
			if(_uno > 0){
				break;
			}
		}
		
		return _uno;
	}
	
}

public class IAmuletDTO{
	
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
