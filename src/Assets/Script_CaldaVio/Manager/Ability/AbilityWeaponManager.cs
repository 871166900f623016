/*
 * Holds the player's weapon skill upgrades in a static dictionary keyed by uno, each entry
 * carrying a description list for display. _Init reads the "Aweapon" lines and fills each DTO from
 * its DataWeapon_ability row. The description pairs '/'-separated option labels with values from
 * _getDescOptionValues, which picks a DataWeapon_skill row from the weapon type and a level tier.
 * _SkillLevelUp charges profile gold, raises the level and calls _refrashDTO to rebuild the entry
 * before saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class AWeaponDTO{
	public long uno { get; set; }
	public int Index { get; set; }
	public int Type { get; set; }
	public string Atlas { get; set; }
	public string Icon { get; set; }
	public string Name { get; set; }
	public int Level { get; set ;}
	public float Value { get; set ;}
	public int Cost {get; set;}
	/// <summary>
	/// The first entry is the main description with Value "-1"; the rest pair option labels with
	/// formatted values.
	/// </summary>
	public List<AWeaponDescDTO> DescLIST { get; set; }
}

public class AWeaponDescDTO{	
	/// <summary>
	/// Already formatted text, such as "120 %" or "x 3".
	/// </summary>
	public string Text {get; set;}
	public string Value {get; set;}
}

public class AbilityWeaponManager {
	public static Dictionary<long, AWeaponDTO> dtoList;
	public static List<string> LocalList;

	/// <summary>
	/// A shared instance that each _set overwrites, so its fields are copied right after every
	/// call.
	/// </summary>
	public static DataWeapon_ability Ability_Weapon = new DataWeapon_ability();

	public static void _Init(){		
		dtoList = new Dictionary<long,AWeaponDTO>();

		Dictionary<string, List<string> > doc = DataLoader.getAbilityDoc();
		// The "Aweapon" key must exist, since LocalList is used without a null check.
		doc.TryGetValue("Aweapon",out LocalList);
		
		for(int i = 0; i < LocalList.Count; ++i)
		{		
			AWeaponDTO _AWeaponDTO; 
			List<AWeaponDescDTO> _AWeaponDescDTO = new List<AWeaponDescDTO>(); 
			string[] Adata = LocalList[i].Split('|');
			_AWeaponDTO = new AWeaponDTO();
			_AWeaponDTO.uno = long.Parse(Adata[0]);
			// uno also serves as the row key for Ability_Weapon._set.
			int AType = (int)_AWeaponDTO.uno;
			_AWeaponDTO.Level = int.Parse(Adata[1]);
			// Parsed from the same column as Level, so Value starts equal to the level.
			_AWeaponDTO.Value = float.Parse(Adata[1]);
			
			Ability_Weapon._set(AType);
			_AWeaponDTO.Index = Ability_Weapon.Index;
			_AWeaponDTO.Type = Ability_Weapon.Type;
			_AWeaponDTO.Atlas = Ability_Weapon.Atlas;
			_AWeaponDTO.Icon = Ability_Weapon.Icon;
			_AWeaponDTO.Name = Ability_Weapon.Name;			
			_AWeaponDTO.Cost = _AWeaponDTO.Level * Ability_Weapon.Cost;


			AWeaponDescDTO tmp_AWeaponDescDTO = new AWeaponDescDTO();
			tmp_AWeaponDescDTO.Text = Ability_Weapon.DescText;
			// The marker "-1" sets the main description apart from the option entries.
			tmp_AWeaponDescDTO.Value = "-1";
			_AWeaponDescDTO.Add(tmp_AWeaponDescDTO);
			// Splitting yields at least one label even for an empty string, and every label k
			// needs a matching tmpDescList[k]. Known ability types supply three values, and any
			// other type supplies none.
			string[] DescOption = Ability_Weapon.DescOption.Split('/');

			List<string> tmpDescList = _getDescOptionValues(_AWeaponDTO);
			for(int k =0; k<DescOption.Length; ++k)
			{
				tmp_AWeaponDescDTO = new AWeaponDescDTO();
				tmp_AWeaponDescDTO.Text = DescOption[k];
				tmp_AWeaponDescDTO.Value = tmpDescList[k];
				_AWeaponDescDTO.Add(tmp_AWeaponDescDTO);
			}
			_AWeaponDTO.DescLIST = _AWeaponDescDTO;
			dtoList.Add(_AWeaponDTO.uno, _AWeaponDTO);
		}
		
	}

	public static Dictionary<long, AWeaponDTO> _getList(){
		return dtoList;
	}
	
	/// <summary>
	/// Returns null when the key is missing, since TryGetValue replaces the out value.
	/// </summary>
	public static AWeaponDTO _getOne(Dictionary<long, AWeaponDTO> dtoList, long key){
		AWeaponDTO tmp = new AWeaponDTO();
		dtoList.TryGetValue(key, out tmp);
		
		return tmp;
	}

	/// <summary>
	/// The removal is saved at once by writing the whole remaining dictionary.
	/// </summary>
	public static Dictionary<long, AWeaponDTO> _removeOne(Dictionary<long, AWeaponDTO> dtoList, long key){
		dtoList.Remove(key);
		SaveLoader._saveAbilityWeapon(dtoList);
		return dtoList;
	}

	/// <summary>
	/// Rebuilds Index, names, Cost and the description list for an existing entry from its current
	/// Level; Value is left unchanged.
	/// </summary>
	public static void _refrashDTO(Dictionary<long, AWeaponDTO> dtoList, long key)
	{
		Dictionary<string, List<string> > doc = DataLoader.getAbilityDoc();

		AWeaponDTO _AWeaponDTO = new AWeaponDTO();
		dtoList.TryGetValue(key, out _AWeaponDTO);

		// Here the row is looked up by the stored Type, whereas _Init uses (int)uno.
		Ability_Weapon._set(_AWeaponDTO.Type);
		_AWeaponDTO.Index = Ability_Weapon.Index;
		_AWeaponDTO.Type = Ability_Weapon.Type;
		_AWeaponDTO.Atlas = Ability_Weapon.Atlas;
		_AWeaponDTO.Icon = Ability_Weapon.Icon;
		_AWeaponDTO.Name = Ability_Weapon.Name;			
		_AWeaponDTO.Cost = _AWeaponDTO.Level * Ability_Weapon.Cost;


		List<AWeaponDescDTO> _AWeaponDescDTO = new List<AWeaponDescDTO>(); 
		AWeaponDescDTO tmp_DescDTO = new AWeaponDescDTO();
		tmp_DescDTO.Text = Ability_Weapon.DescText;
		tmp_DescDTO.Value = "-1";
		_AWeaponDescDTO.Add(tmp_DescDTO);
		string[] DescOption = Ability_Weapon.DescOption.Split('/');
		List<string> tmpDescList = _getDescOptionValues(_AWeaponDTO);
		for(int k =0; k<DescOption.Length; ++k)
		{
			tmp_DescDTO = new AWeaponDescDTO();
			tmp_DescDTO.Text = DescOption[k];
			tmp_DescDTO.Value = tmpDescList[k];
			_AWeaponDescDTO.Add(tmp_DescDTO);
		}
		_AWeaponDTO.DescLIST = _AWeaponDescDTO;

		dtoList.Remove(key);
		// Stored under the DTO's own uno, so key and uno must match for the entry to stay where
		// callers look for it.
		dtoList.Add(_AWeaponDTO.uno, _AWeaponDTO);

	}

	/// <summary>
	/// Returns -1 when gold is short, otherwise the new level.
	/// </summary>
	public static int _SkillLevelUp(Dictionary<long, AWeaponDTO> dtoList, long key)
	{
		int Result = -1;

		AWeaponDTO _AWeaponDTO = new AWeaponDTO();
		dtoList.TryGetValue(key, out _AWeaponDTO);

		Dictionary<int, IProfileDTO> tmp_ipDTOList = InvenProfileManager._getList();
		IProfileDTO tmp_ipDTO = InvenProfileManager._getOne(tmp_ipDTOList, 0);

		int uCost = _AWeaponDTO.Cost;

		if(tmp_ipDTO.Gold >= uCost)
		{			
			++_AWeaponDTO.Level;
			// Recovers the per-level cost as in the stats upgrade, so 80 at level 2 becomes 80/2×3
			// = 120. _refrashDTO then recomputes Cost as Level × row cost, which gives 120 again
			// when the row cost is 40. The old level must be at least 1.
			_AWeaponDTO.Cost = ((uCost / (_AWeaponDTO.Level -1)) * _AWeaponDTO.Level);
			dtoList.Remove(key);
			dtoList.Add(key, _AWeaponDTO);
			// The refresh runs before the save, so the saved entry already carries the new
			// description values.
			_refrashDTO(dtoList, key);
			SaveLoader._saveAbilityWeapon(dtoList);

			// The pre-upgrade cost is charged.
			tmp_ipDTO.Gold -= (uCost);
			SaveLoader._saveInvenProfile(tmp_ipDTO);
			tmp_ipDTOList.Remove(0);
			tmp_ipDTOList.Add(0, tmp_ipDTO);

			Result = _AWeaponDTO.Level;
			
		}
		
		return Result;
	}

	public static List<string> _getDescOptionValues(AWeaponDTO _AWeaponDTO){
		// Levels map to tiers of three: 0–2 give 1, 3–5 give 2, 7 gives 3, and 12 or more give 5.
		// The clamp keeps the tier within 1–5.
		int _Level = (_AWeaponDTO.Level / 3) + 1;
		if(_Level >= 5){
			_Level = 5;
		}else if(_Level <= 0){
			_Level = 1;
		}

		// The row key is type × 100000 + tier, so type 1101 at tier 3 gives 110100003.
		int _Index = (_AWeaponDTO.Type * 100000) + _Level;
		DataWeapon_skill _DataWeaponSkill = new DataWeapon_skill();
		_DataWeaponSkill._set(_Index);
		List<string> _returnStringList = _getAbilityDescDTO_options(_DataWeaponSkill, _AWeaponDTO);

		return _returnStringList;
	}

	public static List<string> _getAbilityDescDTO_options(DataWeapon_skill DataWeaponSkill,
	                                                      AWeaponDTO _AWeaponDTO){
		List<string> _returnStringList = new List<string>();
		// Each listed type adds three strings in a fixed order, and an unlisted type returns an
		// empty list.
		switch(DataWeaponSkill.AbilityType){
			case 1101:
				// The percentage grows by Ani_Loop per level: Ani_Loop 5 at level 4 gives "120 %".
				// The third value is always SkillCost × level.
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add("x "+DataWeaponSkill.Eff_Count.ToString());
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1102:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add("x "+DataWeaponSkill.Eff_Count.ToString());
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1103:
				// For this type the first value is 75 plus 0.1 per level, and the percentage base
				// is 110.
				_returnStringList.Add((75d+(_AWeaponDTO.Level*0.1))+ " %");						
				_returnStringList.Add((110f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1104:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				// Eff_Size is shown times 10 with an " M" suffix, while type 1402 shows it
				// unscaled.
				_returnStringList.Add(((DataWeaponSkill.Eff_Size*10f)).ToString()+" M");
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1201:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add("x "+DataWeaponSkill.Eff_Count.ToString());
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1202:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add(((DataWeaponSkill.Eff_Size*10f)).ToString()+" M");
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1301:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add("x "+DataWeaponSkill.Eff_Count.ToString());
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1302:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add("x "+DataWeaponSkill.Eff_Count.ToString());
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1401:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add("x "+DataWeaponSkill.Eff_Count.ToString());
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
			case 1402:
				_returnStringList.Add((100f+(DataWeaponSkill.Ani_Loop * _AWeaponDTO.Level))+ " %");					
				_returnStringList.Add((DataWeaponSkill.Eff_Size).ToString()+" M");
				_returnStringList.Add((DataWeaponSkill.SkillCost * _AWeaponDTO.Level).ToString());
				break;
		}
		return _returnStringList;
	}

}
