/*
 * Applies rewards and purchases to the saved player inventory. Each method that changes currency
 * fetches the profile at key 0 from InvenProfileManager, checks or adjusts Gold, Key or ChestOpen,
 * saves it with SaveLoader._saveInvenProfile, then puts the updated profile back at key 0 of the
 * cached list. Chest and shop handlers also dispatch on an item type to per-slot builders. Each
 * builder mints a random numeric uno, copies the rolled options from the reward or shop entry,
 * fills display fields from the matching table row, adds the item to that slot's dictionary and
 * saves the whole dictionary. _getRewardValue computes the same gold formulas that the ad and
 * in-app handlers credit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ServiceRewardManager
{
	public ServiceRewardManager ()
	{
	}

	#region SystemMethod
		
	/// <summary>
	/// Computes display amounts without changing any state: gold scales with StageLevel and keys
	/// with ChestOpen. With StageLevel 3 and ChestOpen 4, gold by ad is 350, gold by in-app is
	/// 3100, keys by ad are 5 and keys by in-app are 15. Each _Text field holds the same number as
	/// a string.
	/// </summary>
	public static RewardValueDTO _getRewardValue()  
	{
		RewardValueDTO tmpMRewardValueDTO = new RewardValueDTO();
		
		Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);

		// Must match the amount _ADRewardCheck credits, because the shown value and the granted
		// gold are computed separately.
		tmpMRewardValueDTO.GoldToAD_Value = 50 + ( 100 * tmpProfileInfo.StageLevel );
		tmpMRewardValueDTO.GoldToAD_Text = ((100 * tmpProfileInfo.StageLevel) + 50).ToString();
		// Must match the gold formula in _InAppRewardCheck for the same reason.
		tmpMRewardValueDTO.GoldToInApp_Value = 100 + (1000 * tmpProfileInfo.StageLevel );
		tmpMRewardValueDTO.GoldToInApp_Text = ((1000 * tmpProfileInfo.StageLevel) + 100).ToString();
		// Key amounts rise by one for each chest opened, because _getChestReward increments
		// ChestOpen.
		tmpMRewardValueDTO.KeyToAD_Value = tmpProfileInfo.ChestOpen + 1;
		tmpMRewardValueDTO.KeyToAD_Text = "" + (tmpProfileInfo.ChestOpen + 1);
		tmpMRewardValueDTO.KeyToInApp_Value = (tmpProfileInfo.ChestOpen +1 ) *3;
		tmpMRewardValueDTO.KeyToInApp_Text = "" + ((tmpProfileInfo.ChestOpen + 1)*3);

		return tmpMRewardValueDTO;
	}


	/// <summary>
	/// Credits an ad reward and always returns true. Gold is recomputed from StageLevel here. Any
	/// other RewardType adds the caller-supplied _tmpCostKey to Key, so the caller decides the key
	/// amount.
	/// </summary>
	public static bool _ADRewardCheck(int RewardType, int _tmpCostKey)  
	{
		bool tmpMReturn = true;
		
		Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);

		if (RewardType == (int)Gloval.Reward_Type.Gold) 
		{
			tmpProfileInfo.Gold += ( 50 + ( 100 * tmpProfileInfo.StageLevel ) );
		}
		else 
		{
			tmpProfileInfo.Key += _tmpCostKey;
        }

		// The profile is saved first, then key 0 of the cached list is replaced. Remove must come
		// before Add, because Dictionary.Add throws when the key already exists.
		SaveLoader._saveInvenProfile(tmpProfileInfo);		
		tmpProfileList.Remove(0);
		tmpProfileList.Add(0, tmpProfileInfo);

		return tmpMReturn;
	}




	/// <summary>
	/// Same flow as _ADRewardCheck with the in-app gold formula: StageLevel 2 credits 100 + 2000 =
	/// 2100 gold.
	/// </summary>
	public static bool _InAppRewardCheck(int RewardType, int _tmpCostKey)  
	{
		bool tmpMReturn = true;
		
		Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);

		if (RewardType == (int)Gloval.Reward_Type.Gold) 
		{
			tmpProfileInfo.Gold += ( 100 + ( 1000 * tmpProfileInfo.StageLevel ) );
		}
		else 
		{
			tmpProfileInfo.Key += _tmpCostKey;
        }

		SaveLoader._saveInvenProfile(tmpProfileInfo);		
		tmpProfileList.Remove(0);
		tmpProfileList.Add(0, tmpProfileInfo);

		return tmpMReturn;
	}






	/// <summary>
	/// Opens a chest only if the profile holds at least ChestKey keys; otherwise nothing is changed
	/// or saved. Returns true in both cases, so the result does not show whether the chest opened.
	/// </summary>
	public static bool _getChestReward(ChestDTO ChestInfo)  
	{
    	Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);
        // Statistics are loaded before the key check but saved only when the chest opens.
        DStatstics tmpMDStatstics = DiaryStaticsManager._GetStastics();

		if(tmpProfileInfo.Key >= ChestInfo.ChestKey) 
		{
			// Gold and key rewards credit both the profile and the statistics. Equipment types go
			// through the _AddReward* builders, which save their own inventory, and count one
			// GetItem. A type not listed in the switch grants nothing but still costs keys and
			// counts as an opened chest.
			switch((e_ChestItemType)ChestInfo.RewardItemDTO.ItemType) 
			{
			case e_ChestItemType.E_CHEST_ITEM_GOLD:
				tmpProfileInfo.Gold += ChestInfo.RewardItemDTO.Count;
                tmpMDStatstics.GetGold += ChestInfo.RewardItemDTO.Count;
				break;
			case e_ChestItemType.E_CHEST_ITEM_KEY:
				tmpProfileInfo.Key += ChestInfo.RewardItemDTO.Count;
                tmpMDStatstics.GetKey += ChestInfo.RewardItemDTO.Count;
				break;
			case e_ChestItemType.E_CHEST_ITEM_WEAPON:
				_AddRewardWeapon(ChestInfo.RewardItemDTO);
                tmpMDStatstics.GetItem++;
				break;
			case e_ChestItemType.E_CHEST_ITEM_ARMOR:
				_AddRewardArmor(ChestInfo.RewardItemDTO);
                tmpMDStatstics.GetItem++;
				break;
			case e_ChestItemType.E_CHEST_ITEM_AMULET:
				_AddRewardAmulet(ChestInfo.RewardItemDTO);
                tmpMDStatstics.GetItem++;
				break;
			case e_ChestItemType.E_CHEST_ITEM_RING:
				_AddRewardRing(ChestInfo.RewardItemDTO);
                tmpMDStatstics.GetItem++;
				break;
			case e_ChestItemType.E_CHEST_ITEM_FACE:
				_AddRewardFace(ChestInfo.RewardItemDTO);
                tmpMDStatstics.GetItem++;
				break;
			case e_ChestItemType.E_CHEST_ITEM_STATS:
				_AddRewardStats(ChestInfo.RewardItemDTO);
				break;
			case e_ChestItemType.E_CHEST_ITEM_ABILITY:
				_AddRewardAbility(ChestInfo.RewardItemDTO);
				break;
			}
            // OpenChest is counted for every opened chest, whatever the reward type.
            tmpMDStatstics.OpenChest++;
            SaveLoader._saveDiaryStastics(tmpMDStatstics);

			// Keys are deducted after the reward is granted: holding 3 keys, with ChestKey 3 and a
			// 5-key reward, leaves 3 + 5 - 3 = 5. The ChestOpen increment raises later key amounts
			// from _getRewardValue.
			tmpProfileInfo.Key -= ChestInfo.ChestKey;
			tmpProfileInfo.ChestOpen++;
			SaveLoader._saveInvenProfile(tmpProfileInfo);
				
			tmpProfileList.Remove(0);
			tmpProfileList.Add(0, tmpProfileInfo);
		}				
		
		return true;
	}


	/// <summary>
	/// Builds a weapon from a chest reward. Rolled values (options, values, skill index, hand type,
	/// left prefab) come from the reward. Type, right prefab, attack animations and effects, atlas,
	/// icon and name come from the weapon table row for Index. All Skill_* fields come from the
	/// skill table row for Skill_Index.
	/// </summary>
	public static void _AddRewardWeapon(RewardItemDTO _RewardItemDTO)
	{
    	Dictionary<long, IWeaponDTO> tmpInvenDic = InvenWeaponManager._getList();
		IWeaponDTO tmpIWeaponInfo = new IWeaponDTO ();
		DataWeapon_base tmpDataWeapon_base = new DataWeapon_base ();
		DataWeapon_skill tmpDataWeapon_skill = new DataWeapon_skill ();

		// uno is the parsed 13-digit string from _ranKey and serves as the inventory dictionary
		// key.
		tmpIWeaponInfo.uno = long.Parse(_ranKey());
		tmpIWeaponInfo.Index = _RewardItemDTO.ItemIndex;
		tmpIWeaponInfo.Option1 = _RewardItemDTO.Option1;
		tmpIWeaponInfo.Option2 = _RewardItemDTO.Option2;
		tmpIWeaponInfo.Option3 = _RewardItemDTO.Option3;
        tmpIWeaponInfo.Value1 = _RewardItemDTO.Value1;
        tmpIWeaponInfo.Value2 = _RewardItemDTO.Value2;
        tmpIWeaponInfo.Value3 = _RewardItemDTO.Value3;
		tmpIWeaponInfo.Skill_Index = _RewardItemDTO.Skill_Idx;
		tmpIWeaponInfo.HandType = _RewardItemDTO.HandType;
		tmpIWeaponInfo.Prefab_L = _RewardItemDTO.LPrefab;			

		// Index is assigned first because it is the argument to this lookup, whose fields are read
		// right after.
		tmpDataWeapon_base._set(tmpIWeaponInfo.Index);
		tmpIWeaponInfo.Type = tmpDataWeapon_base.Type;
		tmpIWeaponInfo.Prefab_R = tmpDataWeapon_base.Prefab_R;
		tmpIWeaponInfo.Ani_Atk1 = tmpDataWeapon_base.Ani_Attack_1;
		tmpIWeaponInfo.Ani_Atk2 = tmpDataWeapon_base.Ani_Attack_2;
		tmpIWeaponInfo.Eff_Atk1 = tmpDataWeapon_base.Eff_Attack_1;
		tmpIWeaponInfo.Eff_Atk2 = tmpDataWeapon_base.Eff_Attack_2;
		tmpIWeaponInfo.Atlas = tmpDataWeapon_base.Atlas;
		tmpIWeaponInfo.Icon = tmpDataWeapon_base.Icon;
		tmpIWeaponInfo.Name = tmpDataWeapon_base.Name;
		
		
		// The skill index is used as the reward gives it, whereas _AddBuyWeapon first remaps it
		// through _getSkillMasteryToIndex.
		tmpDataWeapon_skill._set(tmpIWeaponInfo.Skill_Index);
		tmpIWeaponInfo.Skill_AbilityType = tmpDataWeapon_skill.AbilityType;
		tmpIWeaponInfo.Skill_Style = tmpDataWeapon_skill.Style;
		tmpIWeaponInfo.Skill_Grade = tmpDataWeapon_skill.Grade;
		tmpIWeaponInfo.Skill_Ani = tmpDataWeapon_skill.Ani_Skill;
		tmpIWeaponInfo.Skill_Ani_Loop = tmpDataWeapon_skill.Ani_Loop;
		tmpIWeaponInfo.Skill_Eff = tmpDataWeapon_skill.Eff_Skill;
		tmpIWeaponInfo.Skill_Eff_Onhit = tmpDataWeapon_skill.Eff_Onhit;
		tmpIWeaponInfo.Skill_Eff_Size = tmpDataWeapon_skill.Eff_Size;
		tmpIWeaponInfo.Skill_Eff_Count = tmpDataWeapon_skill.Eff_Count;
		tmpIWeaponInfo.Skill_Cond_Type = tmpDataWeapon_skill.Cond_Type;
		tmpIWeaponInfo.Skill_Atlas = tmpDataWeapon_skill.Atlas;
		tmpIWeaponInfo.Skill_Icon = tmpDataWeapon_skill.Icon;
		tmpIWeaponInfo.Skill_Name = tmpDataWeapon_skill.Name;


		// Dictionary.Add throws if the generated uno is already a key in the weapon inventory. The
		// whole dictionary is then saved.
		tmpInvenDic.Add(tmpIWeaponInfo.uno, tmpIWeaponInfo);
		SaveLoader._saveInvenWeapon(tmpInvenDic);
	}


	/// <summary>
	/// Same build-and-save flow as weapons, for armor, with a single Prefab and no skill lookup.
	/// </summary>
	public static void _AddRewardArmor(RewardItemDTO _RewardItemDTO)
	{
    	Dictionary<long, IArmorDTO> tmpInvenDic = InvenArmorManager._getList();
		IArmorDTO tmpIArmorInfo = new IArmorDTO ();
		DataArmor_base tmpDataArmor_base = new DataArmor_base ();

		tmpIArmorInfo.uno = long.Parse(_ranKey());
		tmpIArmorInfo.Index = _RewardItemDTO.ItemIndex;
		tmpIArmorInfo.Option1 = _RewardItemDTO.Option1;
		tmpIArmorInfo.Option2 = _RewardItemDTO.Option2;
		tmpIArmorInfo.Option3 = _RewardItemDTO.Option3;
		tmpIArmorInfo.Value1 = _RewardItemDTO.Value1;
		tmpIArmorInfo.Value2 = _RewardItemDTO.Value2;
		tmpIArmorInfo.Value3 = _RewardItemDTO.Value3;	

		tmpDataArmor_base._set(tmpIArmorInfo.Index);
		tmpIArmorInfo.Type = tmpDataArmor_base.Type;
		tmpIArmorInfo.Prefab = tmpDataArmor_base.Prefab;
		tmpIArmorInfo.Atlas = tmpDataArmor_base.Atlas;
		tmpIArmorInfo.Icon = tmpDataArmor_base.Icon;
		tmpIArmorInfo.Name = tmpDataArmor_base.Name;
		tmpInvenDic.Add(tmpIArmorInfo.uno, tmpIArmorInfo);
		SaveLoader._saveInvenArmor(tmpInvenDic);
	}


	/// <summary>
	/// Same flow as _AddRewardArmor, writing to the amulet inventory and table.
	/// </summary>
	public static void _AddRewardAmulet(RewardItemDTO _RewardItemDTO)
	{
    	Dictionary<long, IAmuletDTO> tmpInvenDic = InvenAmuletManager._getList();
		IAmuletDTO tmpIAmuletInfo = new IAmuletDTO ();
		DataAmulet_base tmpDataAmulet_base = new DataAmulet_base ();

		tmpIAmuletInfo.uno = long.Parse(_ranKey());
		tmpIAmuletInfo.Index = _RewardItemDTO.ItemIndex;
		tmpIAmuletInfo.Option1 = _RewardItemDTO.Option1;
		tmpIAmuletInfo.Option2 = _RewardItemDTO.Option2;
		tmpIAmuletInfo.Option3 = _RewardItemDTO.Option3;
		tmpIAmuletInfo.Value1 = _RewardItemDTO.Value1;
		tmpIAmuletInfo.Value2 = _RewardItemDTO.Value2;
		tmpIAmuletInfo.Value3 = _RewardItemDTO.Value3;	

		tmpDataAmulet_base._set(tmpIAmuletInfo.Index);
		tmpIAmuletInfo.Type = tmpDataAmulet_base.Type;
		tmpIAmuletInfo.Prefab = tmpDataAmulet_base.Prefab;
		tmpIAmuletInfo.Atlas = tmpDataAmulet_base.Atlas;
		tmpIAmuletInfo.Icon = tmpDataAmulet_base.Icon;
		tmpIAmuletInfo.Name = tmpDataAmulet_base.Name;
		tmpInvenDic.Add(tmpIAmuletInfo.uno, tmpIAmuletInfo);
		SaveLoader._saveInvenAmulet(tmpInvenDic);
	}
	
	
	/// <summary>
	/// Same flow as _AddRewardArmor, writing to the ring inventory and table.
	/// </summary>
	public static void _AddRewardRing(RewardItemDTO _RewardItemDTO)
	{
    	Dictionary<long, IRingDTO> tmpInvenDic = InvenRingManager._getList();
		IRingDTO tmpIRingInfo = new IRingDTO ();
		DataRing_base tmpDataRing_base = new DataRing_base ();

		tmpIRingInfo.uno = long.Parse(_ranKey());
		tmpIRingInfo.Index = _RewardItemDTO.ItemIndex;
		tmpIRingInfo.Option1 = _RewardItemDTO.Option1;
		tmpIRingInfo.Option2 = _RewardItemDTO.Option2;
		tmpIRingInfo.Option3 = _RewardItemDTO.Option3;
		tmpIRingInfo.Value1 = _RewardItemDTO.Value1;
		tmpIRingInfo.Value2 = _RewardItemDTO.Value2;
		tmpIRingInfo.Value3 = _RewardItemDTO.Value3;	

		tmpDataRing_base._set(tmpIRingInfo.Index);
		tmpIRingInfo.Type = tmpDataRing_base.Type;
		tmpIRingInfo.Prefab = tmpDataRing_base.Prefab;
		tmpIRingInfo.Atlas = tmpDataRing_base.Atlas;
		tmpIRingInfo.Icon = tmpDataRing_base.Icon;
		tmpIRingInfo.Name = tmpDataRing_base.Name;
		tmpInvenDic.Add(tmpIRingInfo.uno, tmpIRingInfo);
		SaveLoader._saveInvenRing(tmpInvenDic);
	}


	/// <summary>
	/// Same flow as _AddRewardArmor, writing to the face inventory and table.
	/// </summary>
	public static void _AddRewardFace(RewardItemDTO _RewardItemDTO)
	{
    	Dictionary<long, IFaceDTO> tmpInvenDic = InvenFaceManager._getList();
		IFaceDTO tmpIFaceInfo = new IFaceDTO ();
		DataFace_base tmpDataFace_base = new DataFace_base ();

		tmpIFaceInfo.uno = long.Parse(_ranKey());
		tmpIFaceInfo.Index = _RewardItemDTO.ItemIndex;
		tmpIFaceInfo.Option1 = _RewardItemDTO.Option1;
		tmpIFaceInfo.Option2 = _RewardItemDTO.Option2;
		tmpIFaceInfo.Option3 = _RewardItemDTO.Option3;
		tmpIFaceInfo.Value1 = _RewardItemDTO.Value1;
		tmpIFaceInfo.Value2 = _RewardItemDTO.Value2;
		tmpIFaceInfo.Value3 = _RewardItemDTO.Value3;	

		tmpDataFace_base._set(tmpIFaceInfo.Index);
		tmpIFaceInfo.Type = tmpDataFace_base.Type;
		tmpIFaceInfo.Prefab = tmpDataFace_base.Prefab;
		tmpIFaceInfo.Atlas = tmpDataFace_base.Atlas;
		tmpIFaceInfo.Icon = tmpDataFace_base.Icon;
		tmpIFaceInfo.Name = tmpDataFace_base.Name;
		tmpInvenDic.Add(tmpIFaceInfo.uno, tmpIFaceInfo);
		SaveLoader._saveInvenFace(tmpInvenDic);
	}


	public static void _AddRewardStats(RewardItemDTO _RewardItemDTO)
	{
	}


	public static void _AddRewardAbility(RewardItemDTO _RewardItemDTO)
	{
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Buys a shop item when Gold covers Cost_Value, adding it through the matching _AddBuy*
	/// builder. With too little gold nothing changes. Returns true either way.
	/// </summary>
	public static bool _getShopItem(ShopItemDTO _ShopItemInfo)  
	{
    	Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);
        DStatstics tmpMDStatstics = DiaryStaticsManager._GetStastics();
		
		// The check is inclusive: Gold 500 against Cost_Value 500 buys the item and leaves 0,
		// while Gold 499 buys nothing.
		if(tmpProfileInfo.Gold >= _ShopItemInfo.Cost_Value) 
		{
			switch((e_ShopItemType)_ShopItemInfo.ItemType) 
			{
				case e_ShopItemType.E_SHOP_WEAPON:
					_AddBuyWeapon(_ShopItemInfo);
					break;
				case e_ShopItemType.E_SHOP_AMULET:
					_AddBuyAmulet(_ShopItemInfo);
					break;
				case e_ShopItemType.E_SHOP_FACE:
					_AddBuyFace(_ShopItemInfo);
					break;
				case e_ShopItemType.E_SHOP_RING:
					_AddBuyRing(_ShopItemInfo);
					break;
				case e_ShopItemType.E_SHOP_ARMOR:
					_AddBuyArmor(_ShopItemInfo);
					break;
			}
            // GetItem is counted for every purchase, including an ItemType the switch does not
            // handle, which still charges gold.
            tmpMDStatstics.GetItem++;
            SaveLoader._saveDiaryStastics(tmpMDStatstics);

			// Gold is deducted only after the item is stored and the statistics are saved.
			tmpProfileInfo.Gold -= _ShopItemInfo.Cost_Value;
			SaveLoader._saveInvenProfile(tmpProfileInfo);
			
			tmpProfileList.Remove(0);
			tmpProfileList.Add(0, tmpProfileInfo);
		}				
		
		return true;
	}


	/// <summary>
	/// Shop counterpart of _AddRewardWeapon, reading the same fields from ShopItemDTO.
	/// </summary>
	public static void _AddBuyWeapon(ShopItemDTO _ShopItemInfo)
	{
    	Dictionary<long, IWeaponDTO> tmpInvenDic = InvenWeaponManager._getList();
		IWeaponDTO tmpIWeaponInfo = new IWeaponDTO ();
		DataWeapon_base tmpDataWeapon_base = new DataWeapon_base ();
		DataWeapon_skill tmpDataWeapon_skill = new DataWeapon_skill ();
		
		tmpIWeaponInfo.uno = long.Parse(_ranKey());
		tmpIWeaponInfo.Index = _ShopItemInfo.ItemIndex;
		tmpIWeaponInfo.Option1 = _ShopItemInfo.Option1;
		tmpIWeaponInfo.Option2 = _ShopItemInfo.Option2;
		tmpIWeaponInfo.Option3 = _ShopItemInfo.Option3;
        tmpIWeaponInfo.Value1 = _ShopItemInfo.Value1;
        tmpIWeaponInfo.Value2 = _ShopItemInfo.Value2;
        tmpIWeaponInfo.Value3 = _ShopItemInfo.Value3;
		tmpIWeaponInfo.Skill_Index = _ShopItemInfo.Skill_Idx;
		tmpIWeaponInfo.HandType = _ShopItemInfo.HandType;
		tmpIWeaponInfo.Prefab_L = _ShopItemInfo.LPrefab;			
		
		tmpDataWeapon_base._set(tmpIWeaponInfo.Index);
		tmpIWeaponInfo.Type = tmpDataWeapon_base.Type;
		tmpIWeaponInfo.Prefab_R = tmpDataWeapon_base.Prefab_R;
		tmpIWeaponInfo.Ani_Atk1 = tmpDataWeapon_base.Ani_Attack_1;
		tmpIWeaponInfo.Ani_Atk2 = tmpDataWeapon_base.Ani_Attack_2;
		tmpIWeaponInfo.Eff_Atk1 = tmpDataWeapon_base.Eff_Attack_1;
		tmpIWeaponInfo.Eff_Atk2 = tmpDataWeapon_base.Eff_Attack_2;
		tmpIWeaponInfo.Atlas = tmpDataWeapon_base.Atlas;
		tmpIWeaponInfo.Icon = tmpDataWeapon_base.Icon;
		tmpIWeaponInfo.Name = tmpDataWeapon_base.Name;
		
		// Replaces the shop's skill index with the result of _getSkillMasteryToIndex before the
		// skill lookup, so the stored Skill_Index and all Skill_* fields use the remapped index.
		tmpIWeaponInfo.Skill_Index = InvenWeaponManager._getSkillMasteryToIndex(tmpIWeaponInfo.Skill_Index);
		
		tmpDataWeapon_skill._set(tmpIWeaponInfo.Skill_Index);
		tmpIWeaponInfo.Skill_AbilityType = tmpDataWeapon_skill.AbilityType;
		tmpIWeaponInfo.Skill_Style = tmpDataWeapon_skill.Style;
		tmpIWeaponInfo.Skill_Grade = tmpDataWeapon_skill.Grade;
		tmpIWeaponInfo.Skill_Ani = tmpDataWeapon_skill.Ani_Skill;
		tmpIWeaponInfo.Skill_Ani_Loop = tmpDataWeapon_skill.Ani_Loop;
		tmpIWeaponInfo.Skill_Eff = tmpDataWeapon_skill.Eff_Skill;
		tmpIWeaponInfo.Skill_Eff_Onhit = tmpDataWeapon_skill.Eff_Onhit;
		tmpIWeaponInfo.Skill_Eff_Size = tmpDataWeapon_skill.Eff_Size;
		tmpIWeaponInfo.Skill_Eff_Count = tmpDataWeapon_skill.Eff_Count;
		tmpIWeaponInfo.Skill_Cond_Type = tmpDataWeapon_skill.Cond_Type;
		tmpIWeaponInfo.Skill_Atlas = tmpDataWeapon_skill.Atlas;
		tmpIWeaponInfo.Skill_Icon = tmpDataWeapon_skill.Icon;
		tmpIWeaponInfo.Skill_Name = tmpDataWeapon_skill.Name;


		tmpInvenDic.Add(tmpIWeaponInfo.uno, tmpIWeaponInfo);
		SaveLoader._saveInvenWeapon(tmpInvenDic);
	}


	/// <summary>
	/// Shop counterpart of _AddRewardArmor.
	/// </summary>
	public static void _AddBuyArmor(ShopItemDTO _ShopItemInfo)
	{
    	Dictionary<long, IArmorDTO> tmpInvenDic = InvenArmorManager._getList();
		IArmorDTO tmpIArmorInfo = new IArmorDTO ();
		DataArmor_base tmpDataArmor_base = new DataArmor_base ();
		
		tmpIArmorInfo.uno = long.Parse(_ranKey());
		tmpIArmorInfo.Index = _ShopItemInfo.ItemIndex;
		tmpIArmorInfo.Option1 = _ShopItemInfo.Option1;
		tmpIArmorInfo.Option2 = _ShopItemInfo.Option2;
		tmpIArmorInfo.Option3 = _ShopItemInfo.Option3;
		tmpIArmorInfo.Value1 = _ShopItemInfo.Value1;
		tmpIArmorInfo.Value2 = _ShopItemInfo.Value2;
		tmpIArmorInfo.Value3 = _ShopItemInfo.Value3;	
		
		tmpDataArmor_base._set(tmpIArmorInfo.Index);
		tmpIArmorInfo.Type = tmpDataArmor_base.Type;
		tmpIArmorInfo.Prefab = tmpDataArmor_base.Prefab;
		tmpIArmorInfo.Atlas = tmpDataArmor_base.Atlas;
		tmpIArmorInfo.Icon = tmpDataArmor_base.Icon;
		tmpIArmorInfo.Name = tmpDataArmor_base.Name;
		tmpInvenDic.Add(tmpIArmorInfo.uno, tmpIArmorInfo);
		SaveLoader._saveInvenArmor(tmpInvenDic);
	}


	/// <summary>
	/// Shop counterpart of _AddRewardAmulet.
	/// </summary>
	public static void _AddBuyAmulet(ShopItemDTO _ShopItemInfo)
	{
    	Dictionary<long, IAmuletDTO> tmpInvenDic = InvenAmuletManager._getList();
		IAmuletDTO tmpIAmuletInfo = new IAmuletDTO ();
		DataAmulet_base tmpDataAmulet_base = new DataAmulet_base ();
		
		tmpIAmuletInfo.uno = long.Parse(_ranKey());
		tmpIAmuletInfo.Index = _ShopItemInfo.ItemIndex;
		tmpIAmuletInfo.Option1 = _ShopItemInfo.Option1;
		tmpIAmuletInfo.Option2 = _ShopItemInfo.Option2;
		tmpIAmuletInfo.Option3 = _ShopItemInfo.Option3;
		tmpIAmuletInfo.Value1 = _ShopItemInfo.Value1;
		tmpIAmuletInfo.Value2 = _ShopItemInfo.Value2;
		tmpIAmuletInfo.Value3 = _ShopItemInfo.Value3;	
		
		tmpDataAmulet_base._set(tmpIAmuletInfo.Index);
		tmpIAmuletInfo.Type = tmpDataAmulet_base.Type;
		tmpIAmuletInfo.Prefab = tmpDataAmulet_base.Prefab;
		tmpIAmuletInfo.Atlas = tmpDataAmulet_base.Atlas;
		tmpIAmuletInfo.Icon = tmpDataAmulet_base.Icon;
		tmpIAmuletInfo.Name = tmpDataAmulet_base.Name;
		tmpInvenDic.Add(tmpIAmuletInfo.uno, tmpIAmuletInfo);
		SaveLoader._saveInvenAmulet(tmpInvenDic);
	}
	
	
	/// <summary>
	/// Shop counterpart of _AddRewardRing.
	/// </summary>
	public static void _AddBuyRing(ShopItemDTO _ShopItemInfo)
	{
    	Dictionary<long, IRingDTO> tmpInvenDic = InvenRingManager._getList();
		IRingDTO tmpIRingInfo = new IRingDTO ();
		DataRing_base tmpDataRing_base = new DataRing_base ();
		
		tmpIRingInfo.uno = long.Parse(_ranKey());
		tmpIRingInfo.Index = _ShopItemInfo.ItemIndex;
		tmpIRingInfo.Option1 = _ShopItemInfo.Option1;
		tmpIRingInfo.Option2 = _ShopItemInfo.Option2;
		tmpIRingInfo.Option3 = _ShopItemInfo.Option3;
		tmpIRingInfo.Value1 = _ShopItemInfo.Value1;
		tmpIRingInfo.Value2 = _ShopItemInfo.Value2;
		tmpIRingInfo.Value3 = _ShopItemInfo.Value3;	
		
		tmpDataRing_base._set(tmpIRingInfo.Index);
		tmpIRingInfo.Type = tmpDataRing_base.Type;
		tmpIRingInfo.Prefab = tmpDataRing_base.Prefab;
		tmpIRingInfo.Atlas = tmpDataRing_base.Atlas;
		tmpIRingInfo.Icon = tmpDataRing_base.Icon;
		tmpIRingInfo.Name = tmpDataRing_base.Name;
		tmpInvenDic.Add(tmpIRingInfo.uno, tmpIRingInfo);
		SaveLoader._saveInvenRing(tmpInvenDic);
	}	


	/// <summary>
	/// Shop counterpart of _AddRewardFace.
	/// </summary>
	public static void _AddBuyFace(ShopItemDTO _ShopItemInfo)
	{
    	Dictionary<long, IFaceDTO> tmpInvenDic = InvenFaceManager._getList();
		IFaceDTO tmpIFaceInfo = new IFaceDTO ();
		DataFace_base tmpDataFace_base = new DataFace_base ();
		
		tmpIFaceInfo.uno = long.Parse(_ranKey());
		tmpIFaceInfo.Index = _ShopItemInfo.ItemIndex;
		tmpIFaceInfo.Option1 = _ShopItemInfo.Option1;
		tmpIFaceInfo.Option2 = _ShopItemInfo.Option2;
		tmpIFaceInfo.Option3 = _ShopItemInfo.Option3;
		tmpIFaceInfo.Value1 = _ShopItemInfo.Value1;
		tmpIFaceInfo.Value2 = _ShopItemInfo.Value2;
		tmpIFaceInfo.Value3 = _ShopItemInfo.Value3;	
		
		tmpDataFace_base._set(tmpIFaceInfo.Index);
		tmpIFaceInfo.Type = tmpDataFace_base.Type;
		tmpIFaceInfo.Prefab = tmpDataFace_base.Prefab;
		tmpIFaceInfo.Atlas = tmpDataFace_base.Atlas;
		tmpIFaceInfo.Icon = tmpDataFace_base.Icon;
		tmpIFaceInfo.Name = tmpDataFace_base.Name;
		tmpInvenDic.Add(tmpIFaceInfo.uno, tmpIFaceInfo);
		SaveLoader._saveInvenFace(tmpInvenDic);
	}

	#endregion



	#region UtilMethod
		
	/// <summary>
	/// Builds a 13-character string of random digits for item uno values. Unity's int Random.Range
	/// excludes its upper bound, so each digit is 1 through 8. The string therefore has no zeros,
	/// long.Parse accepts it, and the result lies between 1111111111111 and 8888888888888.
	/// </summary>
	static private string _ranKey()  
	{
		string tmpMReturn = string.Empty;
		
		for(int l = 0; l < 13; l++)
		{
			tmpMReturn += UnityEngine.Random.Range(1, 9).ToString();

		}
		
		return tmpMReturn;
	}

	/// <summary>
	/// Shortens a number for display. 25000000 gives "25M", 2500000 gives "2.5M", 250000 gives
	/// "250K" and 2500 gives "2.5K". Anything under 1000, negatives included, stays as plain
	/// digits. Formatting uses the current culture, so the decimal separator can vary.
	/// </summary>
	public static string _StringForValue(int Cost_Value)  
	{
		string tmpMReturn = string.Empty;
		
		tmpMReturn = Cost_Value.ToString();
		// Tiers are tested from largest to smallest, so each value takes the first one it reaches.
		// Dividing by a float keeps the fraction that F1 shows.
		if(Cost_Value >= 10000000) 		tmpMReturn = (Cost_Value/1000000f).ToString("F0")+"M";
		else if(Cost_Value >= 1000000) 	tmpMReturn = (Cost_Value/1000000f).ToString("F1")+"M";
		else if(Cost_Value >= 100000) 	tmpMReturn = (Cost_Value/1000f).ToString("F0")+"K";
		else if(Cost_Value >= 1000) 	tmpMReturn = (Cost_Value/1000f).ToString("F1")+"K";

		return tmpMReturn;
	}		
		
	#endregion



}
