/*
 * Keeps the player's stat upgrades in a static dictionary keyed by uno, and _Init must run before
 * anything reads it. _Init combines each saved "Astats" level with per-type increments and the
 * matching Ability_Stats row. _StatsLevelUp spends gold from profile key 0 of InvenProfileManager
 * to raise a level, then saves both through SaveLoader and updates diary statistics.
 * _ProfileLevelUp grants gold and resets experience when the profile levels up.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityStatsManager {
	public static Dictionary<long, AStatsDTO> dtoList;
	public static List<string> LocalList;

	/// <summary>
	/// A single shared instance is reused for every _set call, so its fields reflect only the
	/// latest lookup and are copied out right away.
	/// </summary>
	public static DataStats_ability Ability_Stats = new DataStats_ability();

	public static void _Init(){		
		dtoList = new Dictionary<long,AStatsDTO>();

		Dictionary<string, List<string> > doc = DataLoader.getAbilityDoc();
		// The "Astats" key must exist; otherwise LocalList is null and the loop cannot read its
		// Count.
		doc.TryGetValue("Astats",out LocalList);

		HeroIcmStatsDTO _IncStats = new HeroIcmStatsDTO();

		for(int i = 0; i < LocalList.Count; ++i)
		{		

			AStatsDTO _AStatsDTO; 

			// Each line has the form "uno|level", and uno also serves as the stat type; for
			// example, "5|3" gives type 5 at level 3.
			string[] Adata = LocalList[i].Split('|');
			_AStatsDTO = new AStatsDTO();
			_AStatsDTO.uno = long.Parse(Adata[0]);
			int AType = (int)_AStatsDTO.uno;
			_AStatsDTO.Level = int.Parse(Adata[1]);
			_AStatsDTO.Value = _getAbilityStatsValue(_IncStats, AType, _AStatsDTO.Level); 


			Ability_Stats._set(AType);
			_AStatsDTO.Index = Ability_Stats.Index;
			_AStatsDTO.Type = Ability_Stats.Type;
			_AStatsDTO.Atlas = Ability_Stats.Atlas;
			_AStatsDTO.Icon = Ability_Stats.Icon;
			_AStatsDTO.Name = Ability_Stats.Name;
			// Cost scales linearly with level: a row cost of 30 at level 3 gives 90.
			_AStatsDTO.Cost = _AStatsDTO.Level * Ability_Stats.Cost;
			// Dictionary.Add throws if the same uno appears twice.
			dtoList.Add(_AStatsDTO.uno, _AStatsDTO);
		}
		
	}

	/// <summary>
	/// Types 1–19 each map to one increment field multiplied by the level, and any other type gives
	/// 0. For example, type 5 at level 3 returns 3 × AttackPoint.
	/// </summary>
	public static float _getAbilityStatsValue(HeroIcmStatsDTO _IncStats, int AType, int Alevel)
	{
		float _Value = 0;
		switch(AType)
		{
			// Ability _Stats.
			case 1: _Value = (Alevel * _IncStats.LifeMax); break;
			case 2: _Value = (Alevel * _IncStats.LifeRecovery); break;
			case 3: _Value = (Alevel * _IncStats.ManaMax); break;
			case 4: _Value = (Alevel * _IncStats.ManaRecovery); break;
			case 5: _Value = (Alevel * _IncStats.AttackPoint); break;
			case 6: _Value = (Alevel * _IncStats.DefencePoint); break;
			case 7: _Value = (Alevel * _IncStats.AttackSpeed); break;
			case 8: _Value = (Alevel * _IncStats.MoveSpeed); break;
			   // Ability _Conds.
			case 9: _Value = (Alevel * _IncStats.Cond_Stiff); break;
			case 10: _Value = (Alevel * _IncStats.Cond_Push); break;
			case 11: _Value = (Alevel * _IncStats.Cond_Pull); break;
			case 12: _Value = (Alevel * _IncStats.Cond_Slow); break;
			case 13: _Value = (Alevel * _IncStats.Cond_Poison); break;
			// Ability _Regist.
			case 14: _Value = (Alevel * _IncStats.Reg_Stiff); break;
			case 15: _Value = (Alevel * _IncStats.Reg_Push); break;
			case 16: _Value = (Alevel * _IncStats.Reg_Pull); break;
			case 17: _Value = (Alevel * _IncStats.Reg_Slow); break;
			case 18: _Value = (Alevel * _IncStats.Reg_Poison); break;
			case 19: _Value = (Alevel * _IncStats.MagnetPoint); break;

		}
		return _Value;
	}

	public static Dictionary<long, AStatsDTO> _getList(){
		return dtoList;
	}

	/// <summary>
	/// Returns null when the key is absent, because TryGetValue overwrites the out value and the
	/// new instance is discarded.
	/// </summary>
	public static AStatsDTO _getOne(Dictionary<long, AStatsDTO> dtoList, long key){
		AStatsDTO tmp = new AStatsDTO();
		dtoList.TryGetValue(key, out tmp);
		
		return tmp;
	}
	
	/// <summary>
	/// The removal is saved at once by writing the whole remaining dictionary.
	/// </summary>
	public Dictionary<long, AStatsDTO> _removeOne(Dictionary<long, AStatsDTO> dtoList, long key){
		dtoList.Remove(key);
		SaveLoader._saveAbilityStats(dtoList);
		return dtoList;
	}

	public static int _StatsLevelUp(Dictionary<long, AStatsDTO> dtoList, long key){
		// -1 means there was not enough gold; otherwise the result is the new level.
		int Result = -1;

		AStatsDTO _AStatsDTO = new AStatsDTO();
		dtoList.TryGetValue(key, out _AStatsDTO);

		Dictionary<int, IProfileDTO> tmp_ipDTOList = InvenProfileManager._getList();
		IProfileDTO tmp_ipDTO = InvenProfileManager._getOne(tmp_ipDTOList, 0);

		int uCost = _AStatsDTO.Cost;

		if(tmp_ipDTO.Gold >= uCost)
		{			
			++_AStatsDTO.Level;
			// Integer division recovers the per-level cost from the old cost, then multiplies by
			// the new level: a cost of 60 at level 2 becomes 60/2×3 = 90. The stored level must be
			// at least 1 before the increment, or this divides by zero.
			_AStatsDTO.Cost = ((uCost / (_AStatsDTO.Level -1)) * _AStatsDTO.Level);
			dtoList.Remove(key);
			dtoList.Add(key, _AStatsDTO);
			SaveLoader._saveAbilityStats(dtoList);
			
			// The old cost is charged, after the stats have already been saved.
			tmp_ipDTO.Gold -= (uCost);
			
			SaveLoader._saveInvenProfile(tmp_ipDTO);
			tmp_ipDTOList.Remove(0);
			tmp_ipDTOList.Add(0, tmp_ipDTO);

			Result = _AStatsDTO.Level;

			// Each successful upgrade increments StatsUpgrade, saves it, and reports the new total
			// to GoogleArchieveManager._Stats_Upgrade.
			DStatstics _ds = DiaryStaticsManager._GetStastics();
			_ds.StatsUpgrade += 1;
			DiaryStaticsManager._SaveStastics(_ds);
			
			GoogleArchieveManager._Stats_Upgrade((int)(_ds.StatsUpgrade));
			
		}
		
		return Result;
	}


	public static void _ProfileLevelUp (){
		Dictionary<int, IProfileDTO> tmp_ipDTOList = InvenProfileManager._getList();
		IProfileDTO tmp_ipDTO = InvenProfileManager._getOne(tmp_ipDTOList, 0);
		DStatstics tmpDS = DiaryStaticsManager._GetStastics();
		// The reward is (StageLevel + 1) × 50 gold, so StageLevel 2 pays 150; the same amount is
		// added to the diary's GetGold.
		int addgold = tmp_ipDTO.StageLevel+1;
		tmp_ipDTO.Level++;
		tmp_ipDTO.Gold += (addgold * 50);
		// MaxExp grows by a flat 25 per level, and current experience restarts at 0.
		tmp_ipDTO.MaxExp += (25);		
		tmp_ipDTO.CurExp = 0;
		tmpDS.GetGold += (addgold * 50);
		DiaryStaticsManager._SaveStastics(tmpDS);
		SaveLoader._saveInvenProfile(tmp_ipDTO);		
		tmp_ipDTOList.Remove(0);
		tmp_ipDTOList.Add(0, tmp_ipDTO);
	}

}
