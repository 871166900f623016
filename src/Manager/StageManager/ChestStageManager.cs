/*
 * Builds the chest stage from profile entry 0: it loads the stage table row for the current theme
 * and creates Spawn_Idx chests. Each chest gets a key cost and a randomly typed reward. Item
 * rewards pick an index at random from a '/'-separated list in a DataDrop_Table row, then roll
 * option types and values from the profile's theme or stage, Recycle and ChestOpen counters. All
 * randomness comes from UnityEngine.Random: its int overload excludes the upper bound and its
 * float overload includes it. The finished DTO is kept in a static field and also returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChestStageManager {

	/// <summary>
	/// Holds the most recently built chest stage; each _Init call replaces it with a new object.
	/// </summary>
	public static ChestStageDTO stageDTO;

	public ChestStageManager()
	{
	}


	// Use this for initialization
	public static ChestStageDTO _Init () {
		
		// The profile stored under key 0 drives every value below; CurTheme picks the stage row
		// and the counters feed the reward formulas.
		Dictionary<int, IProfileDTO> IProfileDictionary = InvenProfileManager._getList();
		IProfileDTO _IProfileDTO = InvenProfileManager._getOne (IProfileDictionary, 0);

		int CurTheme = _IProfileDTO.CurTheme;
		int StageLevel = (int)_IProfileDTO.StageLevel;
		int Stage_Index = 37030000;	//Chest
		// The chest stage row is found from the theme, e.g. CurTheme 3 gives 37030000 + 300 =
		// 37030300.
		Stage_Index += CurTheme * 100;



		// Stage Data
		DataStage_base _DataStage_base = new DataStage_base ();
		_DataStage_base._set (Stage_Index);
	
		List<ChestDTO> _ChestList = new List<ChestDTO>();
		stageDTO = new ChestStageDTO();
		stageDTO.StageIndex = _DataStage_base.Index;
		stageDTO.StageAtlas = _DataStage_base.Atlas;
		stageDTO.StageIcon = _DataStage_base.Icon;
		stageDTO.StageName = _DataStage_base.Name;
		stageDTO.Prefab_Theme = _DataStage_base.Prefab_Theme;

		// One chest per spawn slot of the stage row; a Spawn_Idx of zero or less produces an empty
		// ChestList.
		for (int i=0; i<_DataStage_base.Spawn_Idx; i++) {
			// getDropChoice returns 1 to 9, which is cast to e_ChestItemType below.
			int _item_type = getDropChoice(); 
			ChestDTO _each_ChestDTO = new ChestDTO();
			
			// There is no default case, so a value matching none of these cases still adds a
			// chest, with ChestKey, Cost_Text and RewardItemDTO left at their defaults.
			switch((e_ChestItemType)_item_type)
			{
			case e_ChestItemType.E_CHEST_ITEM_GOLD:
				// getChestKeyCost depends only on ChestOpen, so both calls return the same number
				// and every chest in one _Init gets the same key cost.
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardRes(_IProfileDTO);
				break;

			case e_ChestItemType.E_CHEST_ITEM_KEY:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardRes(_IProfileDTO);
				break;

			case e_ChestItemType.E_CHEST_ITEM_WEAPON:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardWeapon(_IProfileDTO, StageLevel);
				break;

			case e_ChestItemType.E_CHEST_ITEM_ARMOR:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardArmor(_IProfileDTO, StageLevel);
				break;

			case e_ChestItemType.E_CHEST_ITEM_AMULET:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardAmulet(_IProfileDTO, StageLevel);
				break;

			case e_ChestItemType.E_CHEST_ITEM_RING:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardRing(_IProfileDTO, StageLevel);
				break;

			case e_ChestItemType.E_CHEST_ITEM_FACE:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				_each_ChestDTO.RewardItemDTO = _setRewardFace(_IProfileDTO, StageLevel);
				break;

			case e_ChestItemType.E_CHEST_ITEM_STATS:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				// The STATS case builds its reward with the weapon builder, the same as the WEAPON
				// case.
				_each_ChestDTO.RewardItemDTO = _setRewardWeapon(_IProfileDTO, StageLevel);
				break;

			case e_ChestItemType.E_CHEST_ITEM_ABILITY:
				_each_ChestDTO.ChestKey = getChestKeyCost (_IProfileDTO);
				_each_ChestDTO.Cost_Text = getChestKeyCost (_IProfileDTO).ToString ();
				// The ABILITY case also builds its reward with the weapon builder.
				_each_ChestDTO.RewardItemDTO = _setRewardWeapon(_IProfileDTO, StageLevel);
				break;
			}
			_ChestList.Add (_each_ChestDTO);
		}

		// The list is attached only after all chests are built.
		stageDTO.ChestList = _ChestList;

		//--------*
		//Background Audio Info
		stageDTO.AudioType = 0;
		// The audio type and the 10-second delay are fixed here; only the BGM and FX names come
		// from the stage row.
		stageDTO.AudioDelay = 10.0f;
		stageDTO.StageBGM = _DataStage_base.BGM;
		stageDTO.StageFX = _DataStage_base.FX;
		
		return stageDTO;
	}

	/// <summary>
	/// Key cost is one more than the number of chests already opened, e.g. ChestOpen 4 gives 5; a
	/// result of zero or less is raised to 1.
	/// </summary>
	public static int getChestKeyCost(IProfileDTO _IProfileDTO)
	{
		int result = _IProfileDTO.ChestOpen + 1;
		if (result<=0) 
		{
			//Maximum open - Error
			result = 1;
		}
		
		return result;
	}
	
	public static int getDropChoice()
	{
		int _choice = 0;
		int _choice_s = 1;
		int _choice_e = 10;
		// Random.Range with int bounds excludes the maximum, so the choice is 1 to 9.
		_choice = Random.Range (_choice_s, _choice_e);

		return _choice;
	}

	/// <summary>
	/// Builds a gold reward whose amount grows with stage level and chests opened.
	/// </summary>
	public static RewardItemDTO _setRewardRes(IProfileDTO IProfileDTO)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
				
		//--------
		_RewardItemDTO.ItemType = (int)e_ChestItemType.E_CHEST_ITEM_GOLD;
		_RewardItemDTO.ItemAtlas = 1;
		_RewardItemDTO.ItemIcon = "icon_gold";
		_RewardItemDTO.ItemName = "Gold Mine";
		// For example, StageLevel 10 and ChestOpen 2 give 100 + 50 + 40 = 190.
		_RewardItemDTO.Count = 100 
								+ IProfileDTO.StageLevel * 5
								+ IProfileDTO.ChestOpen * 20;

		return _RewardItemDTO;
	}

	/// <summary>
	/// Builds a weapon reward in this order: pick the weapon from the theme's drop row, pick a
	/// skill from the weapon type's skill drop row, grade the skill by the player's owned ability
	/// level, derive an off-hand from the skill type, then roll all three options.
	/// </summary>
	public static RewardItemDTO _setRewardWeapon(IProfileDTO _IProfileDTO, int StageLevel)
	{
		Dictionary<long, AWeaponDTO> AWeaponDictionary = AbilityWeaponManager._getList ();
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();

		int CurTheme = _IProfileDTO.CurTheme;
		int Recycle = _IProfileDTO.Recycle;
		int ChestOpen = _IProfileDTO.ChestOpen;

		//Get Weapon Item
		int Drop_Idx = 13000;
		int Drop_Stage = CurTheme;
		// Themes above 14 share the theme-14 drop row, e.g. CurTheme 20 reads row 13014.
		if(Drop_Stage > 14)
		{
			Drop_Stage = 14;
		}
		int DropIndex = Drop_Idx + Drop_Stage;
		DataDrop_Table _DataDrop_Table = new DataDrop_Table ();
		_DataDrop_Table._set (DropIndex);

		// The drop row holds '/'-separated item indices, and one is chosen uniformly at random
		// (the upper bound Length is excluded).
		string[] Refs_string_array = _DataDrop_Table.DropIndex.Split('/');
		int Ref_Start = 0;
		int Ref_End = Refs_string_array.Length;
		int Ref_Index = Random.Range(Ref_Start, Ref_End);
		int Ref_Highest = int.Parse(Refs_string_array[Ref_Index]);

		int WeaponIndex = Ref_Highest;
		DataWeapon_base _DataWeapon_base = new DataWeapon_base ();
		_DataWeapon_base._set(WeaponIndex);

		//Get Ability
		DataDrop_skill _DataDrop_skill = new DataDrop_skill ();
		// The skill drop row is chosen by the weapon's Type, offset by 100000.
		int AbilityIndex = 100000 + _DataWeapon_base.Type;
		_DataDrop_skill._set (AbilityIndex);
		
		Refs_string_array = _DataDrop_skill.DropIndex.Split('/');
		Ref_Start = 0;
		Ref_End = Refs_string_array.Length;
		Ref_Index = Random.Range(Ref_Start, Ref_End);
		int ability_line = 100000;
		long ability_Ref_Highest = long.Parse(Refs_string_array[Ref_Index]);//-------
		int ability_class = 1;
		// The drawn skill entry is looked up as a key in the player's AbilityWeaponManager list.
		AWeaponDTO _AWeaponDTO = AbilityWeaponManager._getOne(AWeaponDictionary, ability_Ref_Highest);
		// Integer division turns the owned level into a class of 1 to 5: levels 0 to 5 give 1, 6
		// to 8 give 2, 9 to 11 give 3, 12 to 14 give 4, and 15 and above give 5 (e.g. Level 14
		// gives 14 / 3 = 4).
		int ability_lv = _AWeaponDTO.Level / 3;//-------
		if(ability_lv >= 5)
		{
			ability_class = 5;
		}
		else if(ability_lv >= 4)
		{
			ability_class = 4;
		}
		else if(ability_lv >= 3)
		{
			ability_class = 3;
		}
		else if(ability_lv >= 2)
		{
			ability_class = 2;
		}

		// 보유중인 Ability Info의 Level 체크
		int Ability_Idx = ability_line * int.Parse (Refs_string_array[Ref_Index]) + ability_class;//-------

		//--------
		_RewardItemDTO.ItemIndex = WeaponIndex;
		_RewardItemDTO.ItemType = (int)e_ChestItemType.E_CHEST_ITEM_WEAPON;
		_RewardItemDTO.ItemAtlas = int.Parse (_DataWeapon_base.Atlas);
		_RewardItemDTO.ItemIcon = _DataWeapon_base.Icon;
		_RewardItemDTO.ItemName = "Hidden Weapon";
		
		//--------
		DataWeapon_skill _DataWeapon_skill = new DataWeapon_skill ();
		// Ability_Idx is 100000 times the drawn skill entry plus the class, e.g. entry 12 with
		// class 4 gives 1200004; this selects the skill row whose AbilityType decides the
		// off-hand.
		_DataWeapon_skill._set (Ability_Idx);

		//--------
		SubWeaponSet _SubWeaponSet = _getSubWeapon (_DataWeapon_skill.AbilityType, CurTheme);
		// CurTheme is passed as the level that picks the shield or book prefab tier.
		_RewardItemDTO.HandType = _SubWeaponSet.HandType;
		_RewardItemDTO.LPrefab = _SubWeaponSet.SubWeapon;
		
		//--------
		EquipOptionSet _EquipOptionSet = _getFullEquipOptionSet (CurTheme, _DataWeapon_base.Type, _SubWeaponSet.SubType, StageLevel, Recycle, ChestOpen);
		// Weapons get all three options, with CurTheme as the drop balance that scales the values.
		_RewardItemDTO.Option1 = _EquipOptionSet.OptionType [0];
		_RewardItemDTO.Option2 = _EquipOptionSet.OptionType [1];
		_RewardItemDTO.Option3 = _EquipOptionSet.OptionType [2];
		_RewardItemDTO.Value1 = _EquipOptionSet.OptionValue [0];
		_RewardItemDTO.Value2 = _EquipOptionSet.OptionValue [1];
		_RewardItemDTO.Value3 = _EquipOptionSet.OptionValue [2];
		
		//--------
		_RewardItemDTO.Skill_Idx = Ability_Idx;
		return _RewardItemDTO;
	}

	/// <summary>
	/// Builds an armor reward from the theme's armor drop row; it has two options and no skill or
	/// off-hand.
	/// </summary>
	public static RewardItemDTO _setRewardArmor(IProfileDTO _IProfileDTO, int StageLevel)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
		
		int CurTheme = _IProfileDTO.CurTheme;
		int Recycle = _IProfileDTO.Recycle;
		int ChestOpen = _IProfileDTO.ChestOpen;

		//Get Armor Item
		int Drop_Idx = 14000;
		int Drop_Stage = CurTheme;
		// Themes above 10 share the theme-10 armor drop row.
		if(Drop_Stage > 10)
		{
			Drop_Stage = 10;
		}
		int DropIndex = Drop_Idx + Drop_Stage;
		DataDrop_Table _DataDrop_Table = new DataDrop_Table ();
		_DataDrop_Table._set (DropIndex);
		
		string[] Refs_string_array = _DataDrop_Table.DropIndex.Split('/');
		int Ref_Start = 0;
		int Ref_End = Refs_string_array.Length;
		int Ref_Index = Random.Range(Ref_Start, Ref_End);
		int Ref_Highest = int.Parse(Refs_string_array[Ref_Index]);
		
		int ArmorIndex = Ref_Highest;
		DataArmor_base _DataArmor_base = new DataArmor_base ();
		_DataArmor_base._set(ArmorIndex);
		
		//--------
		_RewardItemDTO.ItemIndex = ArmorIndex;
		_RewardItemDTO.ItemType = (int)e_ChestItemType.E_CHEST_ITEM_ARMOR;
		_RewardItemDTO.ItemAtlas = int.Parse (_DataArmor_base.Atlas);
		_RewardItemDTO.ItemIcon = _DataArmor_base.Icon;
		_RewardItemDTO.ItemName = "Hidden Armor";
		
		//--------
		int _keyPoint = _getCommonSubDice(6);

		//--------
		EquipOptionSet _EquipOptionSet = _getEquipOptionSet (CurTheme, _DataArmor_base.Type, _keyPoint, StageLevel, Recycle, ChestOpen);
		// _keyPoint comes from _getCommonSubDice(6), so it is one of 1, 2, 3, 4 or 8 and is passed
		// as the sub type. Only slots 0 and 1 are rolled; slot 2 keeps type 0 and value 0.
		_RewardItemDTO.Option1 = _EquipOptionSet.OptionType [0];
		_RewardItemDTO.Option2 = _EquipOptionSet.OptionType [1];
		_RewardItemDTO.Option3 = _EquipOptionSet.OptionType [2];
		_RewardItemDTO.Value1 = _EquipOptionSet.OptionValue [0];
		_RewardItemDTO.Value2 = _EquipOptionSet.OptionValue [1];
		_RewardItemDTO.Value3 = _EquipOptionSet.OptionValue [2];
		
		//--------
		_RewardItemDTO.Skill_Idx = -1;		
		// Non-weapon rewards fill the weapon-only fields with fixed values: Skill_Idx -1, HandType
		// 0 and LPrefab "-1".
		_RewardItemDTO.HandType = 0;
		_RewardItemDTO.LPrefab = "-1";

		return _RewardItemDTO;
	}

	/// <summary>
	/// Builds an amulet reward; unlike weapons and armor, it keys the drop row and the option
	/// scaling on CurStage rather than CurTheme.
	/// </summary>
	public static RewardItemDTO _setRewardAmulet(IProfileDTO _IProfileDTO, int StageLevel)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
		
		int CurStage = _IProfileDTO.CurStage;
		int Recycle = _IProfileDTO.Recycle;
		int ChestOpen = _IProfileDTO.ChestOpen;

		//Get Amulet Item
		int Drop_Idx = 15000;
		int Drop_Stage = CurStage;
		// Stages above 6 share the stage-6 amulet drop row.
		if(Drop_Stage > 6)
		{
			Drop_Stage = 6;
		}
		int DropIndex = Drop_Idx + Drop_Stage;
		DataDrop_Table _DataDrop_Table = new DataDrop_Table ();
		_DataDrop_Table._set (DropIndex);
		
		string[] Refs_string_array = _DataDrop_Table.DropIndex.Split('/');
		int Ref_Start = 0;
		int Ref_End = Refs_string_array.Length;
		int Ref_Index = Random.Range(Ref_Start, Ref_End);
		int Ref_Highest = int.Parse(Refs_string_array[Ref_Index]);
		
		int AmuletIndex = Ref_Highest;
		DataAmulet_base _DataAmulet_base = new DataAmulet_base ();
		_DataAmulet_base._set(AmuletIndex);

		//--------
		_RewardItemDTO.ItemIndex = AmuletIndex;
		_RewardItemDTO.ItemType = (int)e_ChestItemType.E_CHEST_ITEM_AMULET;
		_RewardItemDTO.ItemAtlas = int.Parse (_DataAmulet_base.Atlas);
		_RewardItemDTO.ItemIcon = _DataAmulet_base.Icon;
		_RewardItemDTO.ItemName = "Hidden Amulet";
		
		//--------
		int _keyPoint = _getCommonSubDice(3);

		//--------
		EquipOptionSet _EquipOptionSet = _getEquipOptionSet (CurStage, _DataAmulet_base.Type, _keyPoint, StageLevel, Recycle, ChestOpen);
		// _keyPoint is drawn from _getCommonSubDice(3) and can be 1, 2, 4, 6 or 8.
		_RewardItemDTO.Option1 = _EquipOptionSet.OptionType [0];
		_RewardItemDTO.Option2 = _EquipOptionSet.OptionType [1];
		_RewardItemDTO.Option3 = _EquipOptionSet.OptionType [2];
		_RewardItemDTO.Value1 = _EquipOptionSet.OptionValue [0];
		_RewardItemDTO.Value2 = _EquipOptionSet.OptionValue [1];
		_RewardItemDTO.Value3 = _EquipOptionSet.OptionValue [2];
		
		//--------
		_RewardItemDTO.Skill_Idx = -1;		
		_RewardItemDTO.HandType = 0;
		_RewardItemDTO.LPrefab = "-1";
		
		return _RewardItemDTO;
	}

	/// <summary>
	/// Builds a ring reward in the same way as amulets, using drop rows 16000 + min(CurStage, 6).
	/// </summary>
	public static RewardItemDTO _setRewardRing(IProfileDTO _IProfileDTO, int StageLevel)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
		
		int CurStage = _IProfileDTO.CurStage;
		int Recycle = _IProfileDTO.Recycle;
		int ChestOpen = _IProfileDTO.ChestOpen;

		//Get Ring Item
		int Drop_Idx = 16000;
		int Drop_Stage = CurStage;
		if(Drop_Stage > 6)
		{
			Drop_Stage = 6;
		}
		int DropIndex = Drop_Idx + Drop_Stage;
		DataDrop_Table _DataDrop_Table = new DataDrop_Table ();
		_DataDrop_Table._set (DropIndex);
		
		string[] Refs_string_array = _DataDrop_Table.DropIndex.Split('/');
		int Ref_Start = 0;
		int Ref_End = Refs_string_array.Length;
		int Ref_Index = Random.Range(Ref_Start, Ref_End);
		int Ref_Highest = int.Parse(Refs_string_array[Ref_Index]);
		
		int RingIndex = Ref_Highest;
		DataRing_base _DataRing_base = new DataRing_base ();
		_DataRing_base._set(RingIndex);
		
		//--------
		_RewardItemDTO.ItemIndex = RingIndex;
		_RewardItemDTO.ItemType = (int)e_ChestItemType.E_CHEST_ITEM_RING;
		_RewardItemDTO.ItemAtlas = int.Parse (_DataRing_base.Atlas);
		_RewardItemDTO.ItemIcon = _DataRing_base.Icon;
		_RewardItemDTO.ItemName = "Hidden Ring";
		
		//--------
		int _keyPoint = _getCommonSubDice(4);

		//--------
		EquipOptionSet _EquipOptionSet = _getEquipOptionSet (CurStage, _DataRing_base.Type, _keyPoint, StageLevel, Recycle, ChestOpen);
		// The ring _keyPoint is drawn from _getCommonSubDice(4) and can be 1, 2, 3, 6 or 8.
		_RewardItemDTO.Option1 = _EquipOptionSet.OptionType [0];
		_RewardItemDTO.Option2 = _EquipOptionSet.OptionType [1];
		_RewardItemDTO.Option3 = _EquipOptionSet.OptionType [2];
		_RewardItemDTO.Value1 = _EquipOptionSet.OptionValue [0];
		_RewardItemDTO.Value2 = _EquipOptionSet.OptionValue [1];
		_RewardItemDTO.Value3 = _EquipOptionSet.OptionValue [2];
		
		//--------
		_RewardItemDTO.Skill_Idx = -1;		
		_RewardItemDTO.HandType = 0;
		_RewardItemDTO.LPrefab = "-1";
		
		return _RewardItemDTO;
	}

	/// <summary>
	/// Builds a face reward in the same way as amulets, using drop rows 17000 + min(CurStage, 6).
	/// </summary>
	public static RewardItemDTO _setRewardFace(IProfileDTO _IProfileDTO, int StageLevel)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
		
		int CurStage = _IProfileDTO.CurStage;
		int Recycle = _IProfileDTO.Recycle;
		int ChestOpen = _IProfileDTO.ChestOpen;

		//Get Face Item
		int Drop_Idx = 17000;
		int Drop_Stage = CurStage;
		if(Drop_Stage > 6)
		{
			Drop_Stage = 6;
		}
		int DropIndex = Drop_Idx + Drop_Stage;
		DataDrop_Table _DataDrop_Table = new DataDrop_Table ();
		_DataDrop_Table._set (DropIndex);
		
		string[] Refs_string_array = _DataDrop_Table.DropIndex.Split('/');
		int Ref_Start = 0;
		int Ref_End = Refs_string_array.Length;
		int Ref_Index = Random.Range(Ref_Start, Ref_End);
		int Ref_Highest = int.Parse(Refs_string_array[Ref_Index]);
		
		int FaceIndex = Ref_Highest;
		DataFace_base _DataFace_base = new DataFace_base ();
		_DataFace_base._set(FaceIndex);
		
		//--------
		_RewardItemDTO.ItemIndex = FaceIndex;
		_RewardItemDTO.ItemType = (int)e_ChestItemType.E_CHEST_ITEM_FACE;
		_RewardItemDTO.ItemAtlas = int.Parse (_DataFace_base.Atlas);
		_RewardItemDTO.ItemIcon = _DataFace_base.Icon;
		_RewardItemDTO.ItemName = "Hidden Face";
		
		//--------
		int _keyPoint = _getCommonSubDice(1);

		//--------
		EquipOptionSet _EquipOptionSet = _getEquipOptionSet (CurStage, _DataFace_base.Type, _keyPoint, StageLevel, Recycle, ChestOpen);
		// The face _keyPoint is drawn from _getCommonSubDice(1) and can be 2, 3, 4, 6 or 8.
		_RewardItemDTO.Option1 = _EquipOptionSet.OptionType [0];
		_RewardItemDTO.Option2 = _EquipOptionSet.OptionType [1];
		_RewardItemDTO.Option3 = _EquipOptionSet.OptionType [2];
		_RewardItemDTO.Value1 = _EquipOptionSet.OptionValue [0];
		_RewardItemDTO.Value2 = _EquipOptionSet.OptionValue [1];
		_RewardItemDTO.Value3 = _EquipOptionSet.OptionValue [2];
		
		//--------
		_RewardItemDTO.Skill_Idx = -1;		
		_RewardItemDTO.HandType = 0;
		_RewardItemDTO.LPrefab = "-1";
		
		return _RewardItemDTO;
	}

	public static RewardItemDTO _setRewardStats(IProfileDTO _IProfileDTO)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
		return _RewardItemDTO;
	}

	public static RewardItemDTO _setRewardAbility(IProfileDTO _IProfileDTO)
	{
		RewardItemDTO _RewardItemDTO = new RewardItemDTO ();
		return _RewardItemDTO;
	}


	/// <summary>
	/// Rolls a two-option set. The first option is fixed by equipment type and the second is a
	/// random different type; both values are scaled by _DropBalance, Recycle and the chest-open
	/// count.
	/// </summary>
	public static EquipOptionSet _getEquipOptionSet(int _DropBalance, int _equipType, int _subType, int StageLevel, int Recycle, int ChectOpen)
	{
		EquipOptionSet _EquipOptionSet = new EquipOptionSet ();
		// Both arrays have three slots so callers can always read index 2; here that slot stays at
		// type 0 and value 0.
		int[] OptionType_Array = new int[3];
		float[] OptionValue_Array = new float[3];

		//Defalt 1st Option
		OptionType_Array[0] = _getDefaultOptionType (_equipType);
		OptionValue_Array [0] = _getOptionValue (OptionType_Array[0], _DropBalance, _equipType, StageLevel, Recycle, ChectOpen);

		//Defalt 2rd Option
		OptionType_Array[1] = _getCommonSubDice(OptionType_Array[0]);
		// The second type never equals the first and is never 5 or 7.
		OptionValue_Array [1] = _getOptionValue (OptionType_Array[1], _DropBalance, _equipType, StageLevel, Recycle, ChectOpen);

		// ---------------------------
		_EquipOptionSet.OptionType = OptionType_Array;
		_EquipOptionSet.OptionValue = OptionValue_Array;

		return _EquipOptionSet;
	}

	/// <summary>
	/// Rolls the same as _getEquipOptionSet but also fills the third slot, with a type distinct
	/// from the first two.
	/// </summary>
	public static EquipOptionSet _getFullEquipOptionSet(int _DropBalance, int _equipType, int _subType, int StageLevel, int Recycle, int ChectOpen)
	{
		EquipOptionSet _EquipOptionSet = new EquipOptionSet ();
		int[] OptionType_Array = new int[3];
		float[] OptionValue_Array = new float[3];
		
		//Defalt 1st Option
		OptionType_Array[0] = _getDefaultOptionType (_equipType);
		OptionValue_Array [0] = _getOptionValue (OptionType_Array[0], _DropBalance, _equipType, StageLevel, Recycle, ChectOpen);
		
		//Defalt 2rd Option
		OptionType_Array[1] = _getCommonSubDice(OptionType_Array[0]);
		OptionValue_Array [1] = _getOptionValue (OptionType_Array[1], _DropBalance, _equipType, StageLevel, Recycle, ChectOpen);

		//Defalt 3rd Option
		OptionType_Array[2] = _getThirdSubDice(OptionType_Array[0], OptionType_Array[1]);
		// The third type is drawn from the set 1, 2, 3, 4, 6, 8, excluding both earlier types.
		OptionValue_Array [2] = _getOptionValue (OptionType_Array[2], _DropBalance, _equipType, StageLevel, Recycle, ChectOpen);
		
		// ---------------------------
		_EquipOptionSet.OptionType = OptionType_Array;
		_EquipOptionSet.OptionValue = OptionValue_Array;
		
		return _EquipOptionSet;
	}
	
	
	/// <summary>
	/// Maps an equipment type to its fixed first option code: armor 6, face 1, the four weapon
	/// kinds 5, amulet 3 and ring 4.
	/// </summary>
	public static int _getDefaultOptionType(int ItemType)
	{
		int OptionType = -1;
		
		switch((e_EquipType)ItemType)
		{
		case e_EquipType.E_EQUIP_ARMOR:
			OptionType = 6;
			break;
			
		case e_EquipType.E_EQUIP_FACE:
			OptionType = 1;
			break;
			
		case e_EquipType.E_EQUIP_SWORD:
			OptionType = 5;
			break;
		case e_EquipType.E_EQUIP_AXE:
			OptionType = 5;
			break;
		case e_EquipType.E_EQUIP_BLUNT:
			OptionType = 5;
			break;
		case e_EquipType.E_EQUIP_STAFF:
			OptionType = 5;
			break;
			
		case e_EquipType.E_EQUIP_AMULET:
			OptionType = 3;
			break;
		case e_EquipType.E_EQUIP_RING:
			OptionType = 4;
			break;
		}		
		// Any other type returns -1; _getOptionValue turns -1 into a value of 0.1.
		return OptionType;
	}

	/// <summary>
	/// Maps an off-hand type to an option code (shield 6, book 4, move 8); E_SUB_NONE and unlisted
	/// types give -1.
	/// </summary>
	public static int _getSubOptionType(int _subType)
	{
		int OptionType = -1;
		
		switch((e_SubWeaponType)_subType)
		{
		case e_SubWeaponType.E_SUB_NONE:
			OptionType = -1;
			break;
		case e_SubWeaponType.E_SUB_SHIELD:
			OptionType = 6;
			break;
		case e_SubWeaponType.E_SUB_BOOK:
			OptionType = 4;
			break;
		case e_SubWeaponType.E_SUB_MOVE:
			OptionType = 8;
			break;
		}
		return OptionType;
	}

	public static int _getOptionType()
	{
		int OptionType;
		int[] OptionType_Array = new int[7];
		OptionType_Array [0] = -1;//"byUser"
		OptionType_Array [1] = 1;
		OptionType_Array [2] = 2;
		OptionType_Array [3] = 3;
		OptionType_Array [4] = 4;
		OptionType_Array [5] = 5;
		OptionType_Array [6] = 6;

		// Picks one of seven entries with equal chance: -1 or 1 to 6.
		OptionType = OptionType_Array [Random.Range (0, OptionType_Array.Length)];
		return OptionType;
	}

	/// <summary>
	/// Rolls a random value between a lower and upper bound that both grow with _DropBalance,
	/// Recycle and chest opens. Integer-style types are truncated, and any result of zero or less
	/// becomes 0.1. _DropLevel and _equipType do not enter the formulas.
	/// </summary>
	public static float _getOptionValue(int _OptionType, int _DropBalance, int _equipType, int _DropLevel, int _DropRecycle, int _ChestOpen)
	{
		float value = -1.0f;
		float value_s = 0.0f;
		float value_e = 0.0f;

		// For example, _DropBalance 4, Recycle 1 and ChestOpen 10 give a range of 4+12+3 = 19 to
		// 6+15+3 = 24.
		if (_OptionType== 1 ||_OptionType == 3)
		{
			value_s = _DropBalance * 1.0f + _DropRecycle * 12.0f + _ChestOpen * 0.3f;
			value_e = _DropBalance * 1.5f + _DropRecycle * 15.0f + _ChestOpen * 0.3f;
		}
		else if (_OptionType== 2 ||_OptionType == 4)
		{
			// Types 2 and 4 scale on a fractional scale; with the same inputs (4, 1, 10) the range
			// is 0.08+1.2+0.6 = 1.88 to 0.1+1.6+0.6 = 2.3.
			value_s = _DropBalance * 0.02f + _DropRecycle * 1.2f + _ChestOpen * 0.06f;
			value_e = _DropBalance * 0.025f + _DropRecycle * 1.6f + _ChestOpen * 0.06f;
		}
		else if (_OptionType == 5) 
		{
			value_s = _DropBalance * 1.0f + _DropRecycle * 12.0f + _ChestOpen * 0.3f;
			value_e = _DropBalance * 1.5f + _DropRecycle * 15.0f + _ChestOpen * 0.3f;
		}
		else if (_OptionType == 6) 
		{
			value_s = _DropBalance * 1.0f + _DropRecycle * 12.0f + _ChestOpen * 0.3f;
			value_e = _DropBalance * 1.5f + _DropRecycle * 15.0f + _ChestOpen * 0.3f;
		}
		else if (_OptionType == 8) 
		{
			// Types 8 and 19 use still smaller factors; with inputs 4, 1, 10 the range is
			// 0.08+0.24+0.06 = 0.38 to 0.1+0.3+0.06 = 0.46.
			value_s = _DropBalance * 0.02f + _DropRecycle * 0.24f + _ChestOpen * 0.006f;
			value_e = _DropBalance * 0.025f + _DropRecycle * 0.3f + _ChestOpen * 0.006f;
		}
		else if (_OptionType == 19) 
		{
			value_s = _DropBalance * 0.02f + _DropRecycle * 0.24f + _ChestOpen * 0.006f;
			value_e = _DropBalance * 0.025f + _DropRecycle * 0.3f + _ChestOpen * 0.006f;
		}
		else
		{
			// Unknown types, including -1 and 7, get a zero-width range at -1, which the floor
			// below turns into 0.1.
			value_s = -1.0f;
			value_e = -1.0f;
		}

		// Random.Range with float bounds can return either bound.
		value = Random.Range (value_s, value_e);
		if (_OptionType == 1 || _OptionType == 3 || _OptionType == 5 || _OptionType == 6)
		{
			// The cast truncates toward zero, e.g. 21.7 becomes 21; a roll below 1 becomes 0 and
			// then 0.1.
			value = (int)value;
		}
		
		if (value <= 0) 
		{
			//수치 값은 0이 되어서는 안됨.
			value = 0.1f;
		}
		
		return value;
	}


	/// <summary>
	/// Melee skill types get a shield off-hand and magic skill types get a book; StageLevel only
	/// chooses the prefab tier.
	/// </summary>
	public static SubWeaponSet _getSubWeapon(int SkillType, int StageLevel)
	{
		SubWeaponSet _SubWeaponSet = new SubWeaponSet ();

		switch (SkillType) {
		case (int)e_WeaponSkillType.E_MELEE_SLASH:
			_SubWeaponSet = _getMeleeSubDice (_SubWeaponSet, StageLevel);
			break;
		case (int)e_WeaponSkillType.E_MELEE_THRUST:
			_SubWeaponSet = _getMeleeSubDice (_SubWeaponSet, StageLevel);
			break;
		case (int)e_WeaponSkillType.E_MELEE_BASH:
			_SubWeaponSet = _getMeleeSubDice (_SubWeaponSet, StageLevel);
			break;
		case (int)e_WeaponSkillType.E_MELEE_SWING:
			_SubWeaponSet = _getMeleeSubDice (_SubWeaponSet, StageLevel);
			break;

		case (int)e_WeaponSkillType.E_FIRE_FIREBALL:
			_SubWeaponSet = _getMagicSubDice (_SubWeaponSet, StageLevel);
			break;
		case (int)e_WeaponSkillType.E_FIRE_METEOR:
			_SubWeaponSet = _getMagicSubDice (_SubWeaponSet, StageLevel);
			break;

		case (int)e_WeaponSkillType.E_WIND_LIGHTNING:
			_SubWeaponSet = _getMagicSubDice (_SubWeaponSet, StageLevel);
			break;
		case (int)e_WeaponSkillType.E_WIND_TORNADO:
			_SubWeaponSet = _getMagicSubDice (_SubWeaponSet, StageLevel);
			break;

		case (int)e_WeaponSkillType.E_ARCANE_MAGICBOLT:
			_SubWeaponSet = _getMagicSubDice (_SubWeaponSet, StageLevel);
			break;
		case (int)e_WeaponSkillType.E_ARCANE_DISRUPTION:
			_SubWeaponSet = _getMagicSubDice (_SubWeaponSet, StageLevel);
			break;
		}

		// An unlisted skill type returns the SubWeaponSet as constructed, with none of its fields
		// set here.
		return _SubWeaponSet;
	}

	// Melee Weapon :  Shield, Book, Step, None
	public static SubWeaponSet _getMeleeSubDice(SubWeaponSet _subWeaponSet, int StageLevel)
	{
		// The dice is 1 to 4, and SubType equals the dice value; every outcome is two-handed with
		// a shield prefab.
		int _Dice = Random.Range (1, 5);

		switch (_Dice) {
		case 1:
			_subWeaponSet.SubType = 1;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubShield (StageLevel);
			break;
		case 2:
			_subWeaponSet.SubType = 2;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubShield (StageLevel);
			break;
		case 3:
			_subWeaponSet.SubType = 3;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubShield (StageLevel);
			break;
		case 4:
			_subWeaponSet.SubType = 4;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubShield (StageLevel);
			break;
		}
		return _subWeaponSet;
	}

	public static SubWeaponSet _getMagicSubDice(SubWeaponSet _subWeaponSet, int StageLevel)
	{
		// The dice is 1 to 4 as in the melee case, except that dice 2 gives SubType 5; every
		// outcome uses a book prefab.
		int _Dice = Random.Range (1, 5);
		
		switch (_Dice) {
		case 1:
			_subWeaponSet.SubType = 1;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubBook (StageLevel);
			break;
		case 2:
			_subWeaponSet.SubType = 5;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubBook (StageLevel);
			break;
		case 3:
			_subWeaponSet.SubType = 3;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubBook (StageLevel);
			break;
		case 4:
			_subWeaponSet.SubType = 4;
			_subWeaponSet.HandType = 2;
			_subWeaponSet.SubWeapon = _getSubBook (StageLevel);
			break;
		}
		return _subWeaponSet;
	}
	
	// ---------------------------
	public static int _getCommonSubDice(int MainOptionType)
	{
		int _SubOptionType = MainOptionType;

		// Draws 1 to 8 until the value is not the main type, 5 or 7. At least five candidates
		// always remain, so the loop ends.
		do{_SubOptionType = Random.Range (1, 9);}
		while(_SubOptionType == MainOptionType || _SubOptionType == 5 || _SubOptionType == 7);
		
		return _SubOptionType;
	}

	public static int _getThirdSubDice(int MainOptionType, int SubOptionType)
	{
		int _ThirdOptionType = MainOptionType;		
		// The same draw also rejects the second type, which still leaves at least four candidates.
		do{_ThirdOptionType = Random.Range (1, 9);}
		while(_ThirdOptionType == MainOptionType || _ThirdOptionType == SubOptionType || _ThirdOptionType == 5 || _ThirdOptionType == 7);
		
		return _ThirdOptionType;
	}


	public static string _getSubShield(int StageLevel)
	{
		string _SubShield = string.Empty;
		string[] my_array = { "shield_b0/shield_b1", "shield_b0/shield_b1",
			"shield_c0/shield_d0", "shield_e0/shield_c1", "shield_c1/shield_d1", "shield_d1/shield_e1" };

		string[] shield_sArray;
		// Tier bands are ≤2, 3–4, 5–6, 7–8, 9–10 and above 10; values of zero or less fall into
		// the first band, and the first two bands share the same pair.
		if(StageLevel <= 2)//Drop theme 1,2
		{
			shield_sArray = my_array[0].Split('/');
		}
		else if(StageLevel > 2 && StageLevel <= 4)//Drop theme 3,4
		{
			shield_sArray = my_array[1].Split('/');
		}
		else if(StageLevel > 4 && StageLevel <= 6)//Drop theme 5,6
		{
			shield_sArray = my_array[2].Split('/');
		}
		else if(StageLevel > 6 && StageLevel <= 8)//Drop theme 7,8
		{
			shield_sArray = my_array[3].Split('/');
		}
		else if(StageLevel > 8 && StageLevel <= 10)//Drop theme 9,10
		{
			shield_sArray = my_array[4].Split('/');
		}
		else//Drop theme 11,12,13,14
		{
			shield_sArray = my_array[5].Split('/');
		}

		// Random.Range(0, 2) returns 0 or 1, so one of the two names in the band is chosen evenly.
		_SubShield = shield_sArray[Random.Range (0, 2)];

		return _SubShield;
	}

	public static string _getSubBook(int StageLevel)
	{
		string _SubBook = string.Empty;
		string[] my_array = {"book_a0", "book_b0", "book_c0", "book_d0"};
		
		// Book tiers are ≤2, 3–5, 6–10 and above 10, with one fixed prefab name each.
		if(StageLevel <= 2)//Drop theme 1,2
			_SubBook = my_array[0];
		else if(StageLevel > 2 && StageLevel <= 5)//Drop theme 3,4,5
			_SubBook = my_array[1];
		else if(StageLevel > 5 && StageLevel <= 10)//Drop theme 6,,,10
			_SubBook = my_array[2];
		else//Drop theme 11,12,13,14
			_SubBook = my_array[3];
		
		return _SubBook;
	}
}
