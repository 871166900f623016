/*
 * Loads one quest row from the shared integer-keyed data table into eight fields, parsing the
 * first five columns as integers and keeping the last three as text.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataQuest_base  {

	public int Index;
	public int QuestType;
	public int OpenType;
	public int OpenValue;
	public int GroupNo;
	public string Scane_Prefab;
	public string Scane_Text;
	public string Name;
	
	public void _set(int idx){
		Dictionary<int, string[]> _dictionary = DataLoader.getDataDoc ();
		string[] _array;
		
		// get idx
		_dictionary.TryGetValue (idx, out _array);
		// There is no fallback key, so a missing idx leaves every field as an earlier _set call
		// left it.
		if (_array != null) {
			Index = int.Parse(_array [0]);
			QuestType = int.Parse(_array [1]);
			OpenType = int.Parse(_array [2]);
			OpenValue = int.Parse(_array [3]);
			GroupNo = int.Parse(_array [4]);
			Scane_Prefab = _array [5];
			Scane_Text = _array [6];
			Name = _array [7];
		}

	}
}
