/*
 * Builds the BattleStageDTO that a battle screen is set up from, using stage and spawn table rows
 * chosen from the first profile's theme, stage and level, or fixed rows for the tutorial. Each
 * builder (tutorial, regular stage, home) stores its result in the shared static stageDTO and also
 * returns it. _Finish applies a battle result to the profile and diary statistics. It then
 * rebuilds through _Init or _Home, saves both records and reports totals to the achievement
 * manager. Spawn strings are split on '/' and parsed in parallel into counts and enemy stats. The
 * summed count sets how many drop entries are rolled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleStageManager
{
	/// <summary>
	/// Shared result of the most recent build; _tutorial, _Init, _Home and _Finish all overwrite
	/// it.
	/// </summary>
	public static BattleStageDTO stageDTO;
	
	public static BattleStageDTO _tutorial()
	{
		Dictionary<int, IProfileDTO> dicProfile = InvenProfileManager._getList();
		IProfileDTO _IProfileDTO = InvenProfileManager._getOne(dicProfile, 0);
		
		DataStage_base _Stage_base = new DataStage_base();
		DataSpawn_base _Spawn_base = new DataSpawn_base();
		
		//현재 단계의 stage, spawn 데이터 고유번호 획득
		int stageIdx = 37081000;
		int spawnIdx = 91000001;
			
		//스테이지 데이터
		_Stage_base._set(stageIdx);
		
		//스폰 데이터
		_Spawn_base._set(spawnIdx);
		// Enemy and Count are read as parallel '/'-separated lists, so entry k of counts belongs
		// to entry k of enemys.
		string[] enemys = _Spawn_base.Enemy.Split('/');
		string[] counts = _Spawn_base.Count.Split('/');
		
		//스테이지에서 스폰할 에너미 정보리스트 획득
		List<int> spawnCount = _getSpawnCount(counts);
		// Enemy stats are computed from the same profile, so the tutorial enemies scale with that
		// profile's data.
		List<EnemyStatsDTO> spawnList = _getStageEnemyList(enemys, _IProfileDTO);

		//에너미 스테이터스 계산일이 기준으로 보상, 경험치 아이템 양 조절하기 위함
		int totalCount = _getTotalCount(spawnCount);
		
		//스테이지에 출현할 에너미를 죽일 경우 드랍할 아이템 리스트
		List<DropDTO> dropList = _getTutorialDropList(totalCount);
		
		//전투화면에 보여질 스테이지 정보
		stageDTO = new BattleStageDTO();
		stageDTO.StageIndex = _Stage_base.Index;
		stageDTO.StageAtlas = _Stage_base.Atlas;
		stageDTO.StageIcon = _Stage_base.Icon;
		stageDTO.StageName = _Stage_base.Name;
		stageDTO.Prefab_Theme = _Stage_base.Prefab_Theme;
		
		stageDTO.SpawnCount = spawnCount;
		stageDTO.SpawnList = spawnList;
		stageDTO.DropList = dropList;
		stageDTO.TotalCount = totalCount;
		
		stageDTO.AudioType = 1;
		stageDTO.AudioDelay = 0f;
		stageDTO.StageBGM = _Stage_base.BGM;
		stageDTO.StageFX = _Stage_base.FX;
		
		return stageDTO;
	}

	/// <summary>
	/// 플레이하는 Game 시작
	/// </summary>
	public static BattleStageDTO _Init ()
	{
		Dictionary<int, IProfileDTO> dicProfile = InvenProfileManager._getList();
		IProfileDTO _IProfileDTO = InvenProfileManager._getOne(dicProfile, 0);
		
		DataStage_base _Stage_base;
		DataSpawn_base _Spawn_base;
		
		//현재 단계의 stage, spawn 데이터 고유번호 획득
		int theme = _IProfileDTO.CurTheme;
		int stage = _IProfileDTO.CurStage;
		int level = _IProfileDTO.StageLevel;
		
		//위치단계에 따른 스테이지 데이터와 스포안 데이터
		_Stage_base = _getStageIndex (theme, stage);
		// The spawn row is picked at random from five rows that follow the stage's Spawn_Idx, so
		// two visits to the same stage can spawn different enemies.
		_Spawn_base = _getSpawnIndex (_Stage_base.Spawn_Idx);
		
		//스폰 데이터
		string[] enemys = _Spawn_base.Enemy.Split('/');
		string[] counts = _Spawn_base.Count.Split('/');
		
		//스테이지에서 스폰할 에너미 정보리스트 획득
		List<int> spawnCount = _getSpawnCount(counts);
		List<EnemyStatsDTO> spawnList = _getStageEnemyList(enemys, _IProfileDTO);

		//에너미 스테이터스 계산일이 기준으로 보상, 경험치 아이템 양 조절하기 위함
		int totalCount = _getTotalCount(spawnCount);
		
		//스테이지에 출현할 에너미를 죽일 경우 드랍할 아이템 리스트
		List<DropDTO> dropList = _getStatgeDropList(totalCount, level);
		
		//전투화면에 보여질 스테이지 정보
		stageDTO = new BattleStageDTO();
		stageDTO.StageIndex = _Stage_base.Index;
		stageDTO.StageAtlas = _Stage_base.Atlas;
		stageDTO.StageIcon = _Stage_base.Icon;
		stageDTO.StageName = _Stage_base.Name;
		stageDTO.Prefab_Theme = _Stage_base.Prefab_Theme;
		
		stageDTO.SpawnCount = spawnCount;
		stageDTO.SpawnList = spawnList;
		stageDTO.DropList = dropList;
		stageDTO.TotalCount = totalCount;
		
		stageDTO.AudioType = 1;
		stageDTO.AudioDelay = 0f;
		stageDTO.StageBGM = _Stage_base.BGM;
		stageDTO.StageFX = _Stage_base.FX;

		
		// Every call counts as entering a stage and raises HighStage by one, including the call
		// made from _Finish.
		DStatstics stat = DiaryStaticsManager._GetStastics();
		stat.HighStage += 1;
		DiaryStaticsManager._SaveStastics(stat);
		GoogleArchieveManager._Theme_Init(theme);
		return stageDTO;
	}
	
	public static BattleStageDTO _Finish(BattleResultDTO BResultDTO)
	{
		Dictionary<int, IProfileDTO> dicProfile = InvenProfileManager._getList();
		IProfileDTO _IProfileDTO = InvenProfileManager._getOne(dicProfile, 0);
		DStatstics _DStatastics = DiaryStaticsManager._GetStastics();
		
		switch(BResultDTO.Result)
		{
			case 1 :
				// Profiles whose tutorial value is below 4023 only bank rewards here; their theme,
				// stage and level stay the same.
				if(_IProfileDTO.tutorial >= 4023)
				{
					// Stages run from 1 to 5 within a theme. For example, theme 4 stage 5 moves to
					// theme 5 stage 1, and theme 12 stage 5 is handed to PortalManager to reset.
					if(_IProfileDTO.CurStage >= 5)
					{
						if(_IProfileDTO.CurTheme >= 12)
						{
							_IProfileDTO = PortalManager._ResetStageProfile(_IProfileDTO);
						}
						else
						{
							_IProfileDTO.CurTheme += 1;
							_IProfileDTO.CurStage = 1;
						}
					}
					else
					{
						_IProfileDTO.CurStage += 1;
					}
					
					_IProfileDTO.StageFlag += 1;
					_IProfileDTO.Gold += BResultDTO.GetGold;
					_IProfileDTO.Key += BResultDTO.GetKey;
					_IProfileDTO.CurExp += BResultDTO.GetExp;
					// StageLevel rises by one per cleared stage and is the olevel that scales drop
					// values in _Init.
					_IProfileDTO.StageLevel += 1;
					
					_DStatastics.GetGold += BResultDTO.GetGold;
					_DStatastics.GetKey += BResultDTO.GetKey;
					_DStatastics.GetExp += BResultDTO.GetExp;
					_DStatastics.MoveStage += 1;
					_DStatastics.KillEnemy += BResultDTO.KillCount;
					_DStatastics.KillGiant += 1;
				}
				else
				{
					_IProfileDTO.Gold += BResultDTO.GetGold;
					_IProfileDTO.Key += BResultDTO.GetKey;
					_IProfileDTO.CurExp += BResultDTO.GetExp;
					
					_DStatastics.GetGold += BResultDTO.GetGold;
					_DStatastics.GetKey += BResultDTO.GetKey;
					_DStatastics.GetExp += BResultDTO.GetExp;
					_DStatastics.MoveStage += 1;
					_DStatastics.KillEnemy += BResultDTO.KillCount;
				}
				// Result 1 leads straight into the next stage; the profile and statistics changes
				// above are saved only after the switch.
				stageDTO = _Init();
				break;
			case 2 :
				
				if (_IProfileDTO.CurStage > 1 && _IProfileDTO.CurStage <= 1 &&
				    _IProfileDTO.CurTheme > 1)
				{
					_IProfileDTO.CurTheme -= 1;
					_IProfileDTO.CurStage = 5;
				}
				
				// StageLevel is lowered by one but never below zero.
				if(_IProfileDTO.StageLevel > 0) _IProfileDTO.StageLevel -= 1;
				
				_IProfileDTO.Gold += BResultDTO.GetGold;
				_IProfileDTO.Key += BResultDTO.GetKey;
				_IProfileDTO.CurExp += BResultDTO.GetExp;
					
				_DStatastics.GetGold += BResultDTO.GetGold;
				_DStatastics.GetKey += BResultDTO.GetKey;
				_DStatastics.GetExp += BResultDTO.GetExp;
				_DStatastics.MoveStage += 1;
				_DStatastics.KillEnemy += BResultDTO.KillCount;
				stageDTO = _Home();
				break;
		}
		// A Result other than 1 or 2 skips both cases: stageDTO keeps its previous value, yet the
		// profile and statistics are still saved and reported.
		DiaryStaticsManager._SaveStastics(_DStatastics);
		InvenProfileManager._getUpdate(_IProfileDTO);
		
		// The accumulated diary totals are cast to int before they are reported.
		GoogleArchieveManager._Kill_Enemy((int)_DStatastics.KillEnemy);
		GoogleArchieveManager._Kill_Giant((int)_DStatastics.KillGiant);
		GoogleArchieveManager._Get_Gold((int)_IProfileDTO.Gold);
		GoogleArchieveManager._set_Global_Rank();
		return stageDTO;
	}
	
	public static BattleStageDTO _Home()
	{
		HomeDTO _HomeDTO = PortalManager._Home();
		
		stageDTO = new BattleStageDTO();
		stageDTO.StageIndex = _HomeDTO.StageIndex;
		stageDTO.StageAtlas = _HomeDTO.StageAtlas;
		stageDTO.StageIcon = _HomeDTO.StageIcon;
		stageDTO.StageName = _HomeDTO.StageName;
		stageDTO.Prefab_Theme = _HomeDTO.Prefab_Theme;
		
		// Home has no enemies, so the spawn lists are empty and TotalCount is 0. DropList is not
		// assigned.
		stageDTO.SpawnCount = new List<int>();
		stageDTO.SpawnList = new List<EnemyStatsDTO>();
		stageDTO.TotalCount = 0;
		
		stageDTO.AudioType = _HomeDTO.AudioType;
		stageDTO.AudioDelay = _HomeDTO.AudioDelay;
		stageDTO.StageBGM = _HomeDTO.StageBGM;
		stageDTO.StageFX = _HomeDTO.StageFX;
		
		return stageDTO;
	}

	#region Tutorial Stage Data
	public static DataStage_base _getTutorialIndex(int TutorialNo)
	{
		DataStage_base _Stage_base = new DataStage_base();
		
		// Tutorial stage rows are numbered from 37000000 plus the tutorial number.
		int stageIdx = 37000000 + TutorialNo;
		
		_Stage_base._set(stageIdx);
		
		return _Stage_base;
	}
	public static DataSpawn_base _getTutorialSpawn (int SpawnNo)
	{
		DataSpawn_base _Spawn_base = new DataSpawn_base();
		_Spawn_base._set(SpawnNo);
		
		return _Spawn_base;
	}
	#endregion
	
	#region Game Stage Data
	public static DataStage_base _getStageIndex (int ThemeNo, int StageNo)
	{
		DataStage_base _Stage_base = new DataStage_base();
		
		int stageIdx = 37010000;
		// Stage index = 37010000 + theme*100 + stage, e.g. theme 3 stage 2 gives 37010302.
		stageIdx += ((ThemeNo * 100) + StageNo);
		
		_Stage_base._set(stageIdx);
		
		return _Stage_base;
	}
	public static DataSpawn_base _getSpawnIndex (int SpawnNo)
	{
		DataSpawn_base _Spawn_base = new DataSpawn_base();
		// Unity's integer Random.Range excludes its maximum, so the offset is 1 to 5.
		int spawnIdx = SpawnNo + UnityEngine.Random.Range(1,6);
		_Spawn_base._set (spawnIdx);
		
		return _Spawn_base;
	}
	#endregion 
	
	public static List<int> _getSpawnCount (string[] Ecount)
	{
		List<int> EnemyCount = new List<int>();
		
		foreach (string count in Ecount)
		{
			// int.Parse throws on an empty or non-numeric segment, e.g. from a trailing '/'.
			// "3/2/1" gives [3, 2, 1].
			EnemyCount.Add (int.Parse(count));
		}
		
		return EnemyCount;
	}
	
	public static List<EnemyStatsDTO> _getStageEnemyList (string[] Elist, IProfileDTO _IProfileDTO)
	{
		List<EnemyStatsDTO> Elist_DTO = new List<EnemyStatsDTO>();
		EnemyStatsDTO _EnemyStatsDTO;
		// One DataEnemy_base instance is reloaded with _set for each id, so every stats DTO must
		// be built before the next id is loaded.
		DataEnemy_base _Enemy_base = new DataEnemy_base();
		
		foreach (string Enemy in Elist)
		{
			_Enemy_base._set (int.Parse (Enemy));
			// Boss-type enemies take the boss stat calculation; all other types take the regular
			// battle calculation.
			if(_Enemy_base.Type == (int)Gloval.e_EnemyType.E_BOSS)
			{
				_EnemyStatsDTO = EnemyStatsManager._getBossStatsAdd(_Enemy_base, _IProfileDTO);
			}
			else
			{
				_EnemyStatsDTO = EnemyStatsManager._getBattleStatsAdd(_Enemy_base, _IProfileDTO);
			}
			
			Elist_DTO.Add (_EnemyStatsDTO);
		}
		
		return Elist_DTO;
	}
	
	public static int _getTotalCount (List<int> SpawnCount)
	{
		int totalCount = 0;
		// Sums the per-enemy counts, e.g. [3, 2, 1] gives 6. This total is the number of drop
		// entries rolled.
		foreach(int count  in SpawnCount)
		{
			totalCount += count;
		}
		return totalCount;
	}
	
	public static List<DropDTO> _getStatgeDropList(int TotalCount, int olevel)
	{
		List<DropDTO> DropList = new List<DropDTO>();
		
		// One drop per enemy, typed by its position i in the list, so the pattern is the same for
		// every stage of equal size.
		for(int i=0; i<TotalCount; i++)
		{
			DropDTO _DropDTO = new DropDTO();
			
			_DropDTO.DropType = _getDropType(i, olevel);
			_DropDTO.DropValue = _getDropValue(_DropDTO.DropType, olevel);
			
			DropList.Add(_DropDTO);
		}
		
		return DropList;
	}
	
	public static List<DropDTO> _getTutorialDropList(int TotalCount)
	{
		List<DropDTO> DropList = new List<DropDTO>();
		
		for(int i=0; i<TotalCount; i++)
		{
			DropDTO _DropDTO = new DropDTO();
			
			_DropDTO.DropType = (int)Gloval.e_ItemType.E_GOLD;
			_DropDTO.DropValue = 2;
			
			DropList.Add(_DropDTO);
		}
		
		return DropList;
	}

	public static int _getDropType(int oCount, int olevel)
	{
		int type = -1;
		// Even indices give gold. Odd multiples of 3 give HP or MP. Every other index gives
		// nothing. For indices 0 to 5 that means gold, none, gold, HP/MP, gold, none.
		int remainder = oCount % 2;
		int remainder2 = oCount % 3;
		
		if(remainder == 0)
		{
			type = (int)Gloval.e_ItemType.E_GOLD;
			return type;
		}
		if(remainder2 == 0)
		{
			// Integer Range(0,2) returns 0 or 1, so HP and MP are equally likely.
			int tempRandom = UnityEngine.Random.Range(0,2);
			
			if(tempRandom == 0)
			{
				type = (int)Gloval.e_ItemType.E_HP;
			}
			else
			{
				type = (int)Gloval.e_ItemType.E_MP;
			}
			return type;
		}
		
		type = (int)Gloval.e_ItemType.E_NONE;
		return type;
	}
	public static float _getDropValue (int DropType, int olevel)
	{
		float DropValue = 0;
		
		switch(DropType)
		{
			// E_NONE and any other unlisted type get -1 as their value.
			default :
				DropValue = -1;
				break;
			case (int)Gloval.e_ItemType.E_GOLD :
				DropValue = _getDropGold(olevel);
				break;
			case (int)Gloval.e_ItemType.E_KEY :
				DropValue = _getDropKey(olevel);
				break;
			case (int)Gloval.e_ItemType.E_HP :
				DropValue = _getDropLife(olevel);
				break;
			case (int)Gloval.e_ItemType.E_MP :
				DropValue = _getDropMana(olevel);
				break;
		}
		
		return DropValue;
	}
	
	public static int _getDropGold (int olevel)
	{
		//기본 골드
		//랜덤의 min과 max 차이는 동일
		//골드 범위 = 1 + 레벨값 ~ 2 + 레벨값
		
		float InitGold = 1 + olevel;
		float MaxGold = 2 + olevel;
		// Float Range includes both bounds and the cast truncates. For level 3 a roll in 4.0 to
		// 5.0 becomes 4, and 5 only on an exact upper-bound roll.
		int DropValue = (int)UnityEngine.Random.Range(InitGold, MaxGold);
		// Keeps at least 1 gold when the level is negative, e.g. level -3 gives a range of -2 to
		// -1.
		if(DropValue <= 0) DropValue = 1;
		return DropValue;
	}
	
	public static int _getDropKey (int olevel)
	{
		int DropValue = 1;
		return DropValue;
	}
	
	public static float _getDropLife (int olevel)
	{
		//기본 생명
		//생명 퍼센트 기본 5 + 레벨 1 * 0.1 ~ 5 + 레벨 1 * 0.3
		
		float InitLifePercent = olevel * 0.1f;
		// The random part spans level*0.1 to level*0.3 before the fixed 5 is added. Level 10 gives
		// 6 to 8, and level 0 gives exactly 5.
		float MaxLifePercent = olevel * 0.3f;
		float DropValue = UnityEngine.Random.Range(InitLifePercent, MaxLifePercent);
		DropValue += 5f;
		return DropValue;
	}
	
	public static float _getDropMana (int olevel)
	{
		//기본 마나
		//마나 퍼센트 기본 5 + 레벨 1 * 0.1 ~ 5 + 레벨 1 * 0.3
		
		float InitManaPercent = olevel * 0.1f;
		// Mana uses the same formula as life, e.g. level 20 gives 7 to 11.
		float MaxManaPercent = olevel * 0.3f;
		float DropValue = UnityEngine.Random.Range(InitManaPercent, MaxManaPercent);
		DropValue += 5f;
		return DropValue;
	}
}

/// <summary>
/// Carries stage display and audio fields like BattleStageDTO, but holds a ChestDTO list in place
/// of spawn and drop data.
/// </summary>
public class ChestStageDTO
{
	public int StageIndex { get; set; }
	public string StageAtlas { get; set; }
	public string StageIcon { get; set; }
	public string StageName { get; set; }
	public string Prefab_Theme { get; set; }
	public List <ChestDTO> ChestList { get; set; }
	public int AudioType { get; set; }
	public float AudioDelay { get; set; }
	public string StageBGM { get; set; }
	public string StageFX { get; set; }
}

/// <summary>
/// Describes one reward item; the Option and Value fields are paired by number.
/// </summary>
public class RewardItemDTO
{
	public int ItemIndex { get; set; }
	public int ItemType { get; set; }
	public int ItemAtlas { get; set; }
	public string ItemIcon { get; set; }
	public string ItemName { get; set; }
	public int Count { get; set; }
	public int Option1 { get; set; }
	public int Option2 { get; set; }
	public int Option3 { get; set; }
	public float Value1 { get; set; }
	public float Value2 { get; set; }
	public float Value3 { get; set; }	
	public int Skill_Idx { get; set; }
	public int HandType { get; set; }
	public string LPrefab { get; set; }
}

/// <summary>
/// OptionType and OptionValue are parallel arrays, so entries at the same index describe one
/// option.
/// </summary>
public class EquipOptionSet
{
	public int[] OptionType { get; set; }
	public float[] OptionValue { get; set; }
}

public class SubWeaponSet
{
	public int SubType { get; set; }
	public int HandType { get; set; }
	public string SubWeapon { get; set; }
}
