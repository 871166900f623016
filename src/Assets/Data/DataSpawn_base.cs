/*
 * Fills one spawn row's fields from the shared integer-keyed data table. Only Index is parsed, and
 * Enemy, Count and the three drop columns stay as raw strings for callers to interpret.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataSpawn_base  {

	public int Index;
	public string Enemy;
	public string Count;
	public string DropType;
	public string DropMin;
	public string DropMax;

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
			Enemy = _array [1];
			Count = _array [2];
			DropType = _array [3];
			DropMin = _array [4];
			DropMax = _array [5];
		} else {
			// The second try uses idx with its last digit set to 1. For example, 91000004 becomes
			// 91000001, which is also the final default key below.
			str = idx.ToString().Substring(0, idx.ToString().Length-s_index);
			str = str + "1";
			
			if(_dictionary.TryGetValue(int.Parse(str), out _array)){
				Index = int.Parse(_array [0]);
				Enemy = _array [1];
				Count = _array [2];
				DropType = _array [3];
				DropMin = _array [4];
				DropMax = _array [5];
			}else{
				default_idx = 91000001;
				_dictionary.TryGetValue(default_idx, out _array);
				Index = int.Parse(_array [0]);
				Enemy = _array [1];
				Count = _array [2];
				DropType = _array [3];
				DropMin = _array [4];
				DropMax = _array [5];
			}
		}
	}
}
