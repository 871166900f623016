/*
 * Loads one weapon-skill row from the shared integer-keyed data table into fifteen fields.
 * Integers and floats are parsed from fixed column positions, while the animation, effect, atlas,
 * icon and name columns are kept as text. If idx is absent, the key with its last digit set to 1
 * is tried; if that is also absent, the row 110100001 is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataWeapon_skill  {
	
	public int Index;
	public int AbilityType;
	public float SkillCost;
	public int Style;
	public int Grade;
	public string Ani_Skill;
	public float Ani_Loop;
	public string Eff_Skill;
	public string Eff_Onhit;
	public float Eff_Size;
	public int Eff_Count;
	public int Cond_Type;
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
			AbilityType = int.Parse(_array [1]);
			// float.Parse(string) follows the current culture, so the decimal separator used in
			// the table must match it.
			SkillCost = float.Parse(_array [2]);
			Style = int.Parse(_array [3]);
			Grade = int.Parse(_array [4]);
			Ani_Skill = _array [5];
			Ani_Loop = float.Parse(_array [6]);
			Eff_Skill = _array [7];
			Eff_Onhit = _array [8];
			Eff_Size = float.Parse(_array [9]);
			Eff_Count = int.Parse(_array [10]);
			Cond_Type = int.Parse(_array [11]);
			Atlas = _array [12];
			Icon = _array [13];
			Name = _array [14];

		} else {
			// For 110100005 this yields "11010000" plus "1", that is 110100001, the same row as
			// the default.
			str = idx.ToString().Substring(0, idx.ToString().Length-s_index);
			str = str + "1";
			
			if(_dictionary.TryGetValue(int.Parse(str), out _array)){
				Index = int.Parse(_array [0]);
				AbilityType = int.Parse(_array [1]);
				SkillCost = float.Parse(_array [2]);
				Style = int.Parse(_array [3]);
				Grade = int.Parse(_array [4]);
				Ani_Skill = _array [5];
				Ani_Loop = float.Parse(_array [6]);
				Eff_Skill = _array [7];
				Eff_Onhit = _array [8];
				Eff_Size = float.Parse(_array [9]);
				Eff_Count = int.Parse(_array [10]);
				Cond_Type = int.Parse(_array [11]);
				Atlas = _array [12];
				Icon = _array [13];
				Name = _array [14];
			}else{
				// The default key must exist, since columns are read from _array below without a
				// null check.
				default_idx = 110100001;
				_dictionary.TryGetValue(default_idx, out _array);
				Index = int.Parse(_array [0]);
				AbilityType = int.Parse(_array [1]);
				SkillCost = float.Parse(_array [2]);
				Style = int.Parse(_array [3]);
				Grade = int.Parse(_array [4]);
				Ani_Skill = _array [5];
				Ani_Loop = float.Parse(_array [6]);
				Eff_Skill = _array [7];
				Eff_Onhit = _array [8];
				Eff_Size = float.Parse(_array [9]);
				Eff_Count = int.Parse(_array [10]);
				Cond_Type = int.Parse(_array [11]);
				Atlas = _array [12];
				Icon = _array [13];
				Name = _array [14];
			}
		}
	}
}
