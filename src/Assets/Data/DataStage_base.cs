/*
 * Fills one stage row's nine fields from the shared integer-keyed data table, parsing Index, Type
 * and Spawn_Idx as integers and leaving the rest as strings. The lookup tries idx first, then idx
 * with its last digit replaced by 1, then key 37000001.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataStage_base  {
	
	public int Index;
	public int Type;
	public string Prefab_Theme;
	public int Spawn_Idx;
	public string Atlas;
	public string Icon;
	public string Name;
	public string BGM;
	public string FX;

	public void _set(int idx){
		Dictionary<int, string[]> _dictionary = DataLoader.getDataDoc ();
		string[] _array;
		int default_idx;
		int s_index = 1;
		string str;
		
		// get idx
		_dictionary.TryGetValue (idx, out _array);
		if (_array != null) {
			Index = int.Parse(_array [0]);
			Type = int.Parse(_array [1]);
			Prefab_Theme = _array [2];
			Spawn_Idx = int.Parse(_array [3]);
			Atlas = _array [4];
			Icon = _array [5];
			Name = _array [6];
			BGM = _array [7];
			FX = _array [8];
		} else {
			// For 37000009 this gives "3700000" plus "1", that is 37000001, which also matches the
			// final default.
			str = idx.ToString().Substring(0, idx.ToString().Length-s_index);
			str = str + "1";
			
			if(_dictionary.TryGetValue(int.Parse(str), out _array)){
				Index = int.Parse(_array [0]);
				Type = int.Parse(_array [1]);
				Prefab_Theme = _array [2];
				Spawn_Idx = int.Parse(_array [3]);
				Atlas = _array [4];
				Icon = _array [5];
				Name = _array [6];
				BGM = _array [7];
				FX = _array [8];
			}else{
				// The default row must be present, because the fields below read _array without
				// checking it.
				default_idx = 37000001;
				_dictionary.TryGetValue(default_idx, out _array);
				Index = int.Parse(_array [0]);
				Type = int.Parse(_array [1]);
				Prefab_Theme = _array [2];
				Spawn_Idx = int.Parse(_array [3]);
				Atlas = _array [4];
				Icon = _array [5];
				Name = _array [6];
				BGM = _array [7];
				FX = _array [8];
			}
		}
	}
}
