/*
 * Reads one tutorial row (Index, Type, Value) from the shared integer-keyed data table, retrying
 * with the key's last digit changed to 1 when the exact key is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataTutorial_base  {
	
	public int Index;
	public int Type;
	public string Value;
	
	public void _set(int idx){
		Dictionary<int, string[]> _dictionary = DataLoader.getDataDoc ();
		string[] _array;
		int s_index = 1;
		string str;
		
		// get idx
		_dictionary.TryGetValue (idx, out _array);
		if (_array != null) {
			Index = int.Parse(_array [0]);
			Type = int.Parse(_array [1]);
			Value = _array [2];
		} else {
			str = idx.ToString().Substring(0, idx.ToString().Length-s_index);
			str = str + "1";
			
			// There is no further default here, so the retried key must be in the table; for 405
			// that key is 401.
			_dictionary.TryGetValue(int.Parse(str), out _array);
			Index = int.Parse(_array [0]);
			Type = int.Parse(_array [1]);
			Value = _array [2];

		}
		
	}
}
