/*
 * Looks up one text row by integer key in the shared data table and keeps its index and text.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataString_base 
{
	public int index;
	public string text;

	public void _set(int idx){
		Dictionary<int, string[]> _dictionary = DataLoader.getDataDoc ();
		string[] _array;
		
		// get idx
		_dictionary.TryGetValue (idx, out _array);
		if (_array != null) {
			index = int.Parse(_array [0]);
			text = _array [1];
		}
	}
	/// <summary>
	/// Each getter reruns _set, so a missing key returns the values left by the previous lookup.
	/// </summary>
	public int _getIndex(int idx){
		_set (idx);
		return index;
	}
	public string _getText(int idx){
		_set (idx);
		return text;
	}
}
