/*
 * Copies one weapon row from the shared integer-keyed data table into twelve fields. Columns 0 to
 * 2 give three integers, followed by right and left prefab names, two attack animations, two
 * attack effects, and then atlas, icon and name. Lookups go to idx first, then to idx with its
 * last digit replaced by 1, then to the fixed key 13010101.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataWeapon_base  {
	
	/// <summary>
	/// Unlike the other classes' Index fields, this one is lower-case, and callers must use this
	/// exact name.
	/// </summary>
	public int index;
	public int Type;
	public int HandType;
	public string Prefab_R;
	public string Prefab_L;
	public string Ani_Attack_1;
	public string Ani_Attack_2;
	public string Eff_Attack_1;
	public string Eff_Attack_2;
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
			index = int.Parse(_array [0]);
			Type = int.Parse(_array [1]);
			HandType = int.Parse(_array [2]);
			Prefab_R = _array [3];
			Prefab_L = _array [4];
			Ani_Attack_1 = _array [5];
			Ani_Attack_2 = _array [6];
			Eff_Attack_1 = _array [7];
			Eff_Attack_2 = _array [8];
			Atlas = _array [9];
			Icon = _array [10];
			Name = _array [11];

		} else {
			// Example: 13010108 becomes "1301010" plus "1", giving 13010101.
			str = idx.ToString().Substring(0, idx.ToString().Length-s_index);
			str = str + "1";
			
			if(_dictionary.TryGetValue(int.Parse(str), out _array)){
				index = int.Parse(_array [0]);
				Type = int.Parse(_array [1]);
				HandType = int.Parse(_array [2]);
				Prefab_R = _array [3];
				Prefab_L = _array [4];
				Ani_Attack_1 = _array [5];
				Ani_Attack_2 = _array [6];
				Eff_Attack_1 = _array [7];
				Eff_Attack_2 = _array [8];
				Atlas = _array [9];
				Icon = _array [10];
				Name = _array [11];
			}else{
				// This row is read without a null check, so it has to exist in the table.
				default_idx = 13010101;
				_dictionary.TryGetValue(default_idx, out _array);
				index = int.Parse(_array [0]);
				Type = int.Parse(_array [1]);
				HandType = int.Parse(_array [2]);
				Prefab_R = _array [3];
				Prefab_L = _array [4];
				Ani_Attack_1 = _array [5];
				Ani_Attack_2 = _array [6];
				Eff_Attack_1 = _array [7];
				Eff_Attack_2 = _array [8];
				Atlas = _array [9];
				Icon = _array [10];
				Name = _array [11];
			}
		}
	}
}
