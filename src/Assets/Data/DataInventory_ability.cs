/*
 * Fills one inventory-ability record from the integer-keyed row table returned by
 * DataLoader.getDataDoc. Each row is a string array whose columns 0 to 5 map in order to Index,
 * Type, Cost, Atlas, Icon and Name. The first three columns are parsed as integers. A missing key
 * is tried again with its last digit changed to 1, and then key 101 is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataInventory_ability  {
	
	public int Index;
	public int Type;
	public int Cost;
	public string Atlas;
	public string Icon;
	public string Name;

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
			Cost = int.Parse(_array [2]);
			Atlas = _array [3];
			Icon = _array [4];
			Name = _array [5];
		} else {
			// Second key: drop the last digit of idx and append "1", so 207 becomes "20" plus "1",
			// which is 201.
			str = idx.ToString().Substring(0, idx.ToString().Length-s_index);
			str = str + "1";
			
			if(_dictionary.TryGetValue(int.Parse(str), out _array)){
				Index = int.Parse(_array [0]);
				Type = int.Parse(_array [1]);
				Cost = int.Parse(_array [2]);
				Atlas = _array [3];
				Icon = _array [4];
				Name = _array [5];
			}else{
				// The row at 101 has to exist, because the fields below read _array without a null
				// check.
				default_idx = 101;
				_dictionary.TryGetValue(default_idx, out _array);
				Index = int.Parse(_array [0]);
				Type = int.Parse(_array [1]);
				Cost = int.Parse(_array [2]);
				Atlas = _array [3];
				Icon = _array [4];
				Name = _array [5];
			}
		}

	}
}
