/*
 * Builds the shop screen data for the player's current theme. _init reads the first inventory
 * profile, loads the stage's display and audio data, and asks _getShopItemList for five categories
 * of three randomly rolled items each. Each item is drawn from a '/'-separated drop table keyed by
 * a category base plus a capped theme number. _getEquipOptionSet and _getOptionValue then give it
 * option types and values that scale with theme and recycle count, and weapons also roll a skill
 * and an off-hand shield or book. Every roll uses UnityEngine.Random, so repeated calls give
 * different stock, and the finished DTO is kept in the static _ShopStageDTO.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopStageManager
{
    /// <summary>
    /// Holds the result of the latest _init call. Each call replaces it with a new object, so code
    /// still holding the old reference keeps the previous stock.
    /// </summary>
    public static ShopStageDTO _ShopStageDTO;
    public ShopStageManager() { }


    public static ShopStageDTO _init()
    {
        // The field is replaced before any lookup runs, so if a later step throws, it is left
        // pointing at a partly filled DTO rather than the previous one.
        _ShopStageDTO = new ShopStageDTO();

        Dictionary<int, IProfileDTO> ProfileList = InvenProfileManager._getList();
        // Only the profile stored under key 0 is read; its theme, recycle count and stage level
        // drive every roll below.
        IProfileDTO IPdto = InvenProfileManager._getOne(ProfileList, 0);

        DataStage_base DSBdto = new DataStage_base();

        int StageIndex = IPdto.CurTheme;
        int Recycle = IPdto.Recycle;
        int StageLevel = IPdto.StageLevel;

        // The stage data key is this base plus the theme times 100, so theme 3 gives 37040300.
        int sum = 37040000;
        sum += (StageIndex * 100);

        DSBdto._set(sum);

        _ShopStageDTO.StageIndex = DSBdto.Index;
        _ShopStageDTO.StageName = DSBdto.Name;
        _ShopStageDTO.StageAtlas = DSBdto.Atlas;
        _ShopStageDTO.StageIcon = DSBdto.Icon;
        _ShopStageDTO.Prefab_Theme = DSBdto.Prefab_Theme;
        // The profile's theme number, not the stage data's Index, is passed on as ThemeNo; it also
        // sets the prices and option ranges of every item.
        _ShopStageDTO.ShopItemList = _getShopItemList(StageIndex, StageLevel, Recycle);

        // These audio settings are fixed here rather than read from the stage data; only the BGM
        // and FX names come from DSBdto.
        _ShopStageDTO.AudioType = 0;
        _ShopStageDTO.AudioDelay = 10.0f;
        _ShopStageDTO.StageBGM = DSBdto.BGM;
        _ShopStageDTO.StageFX = DSBdto.FX;

        return _ShopStageDTO;
    }

    /// <summary>
    /// Returns exactly five category entries in the order weapon, amulet, face, ring, armor. Each
    /// is tagged with its e_ShopItemType and holds the list its builder returns, and all five
    /// builders get the same theme, level and recycle values.
    /// </summary>
    public static List<ShopItemList> _getShopItemList(int ThemeNo, int StageLevel, int Recycle)
    {
        List<ShopItemList> _ShopItemList = new List<ShopItemList>();

        ShopItemList _Weapon = new ShopItemList();
        ShopItemList _Amulet = new ShopItemList();
        ShopItemList _Face = new ShopItemList();
        ShopItemList _Ring = new ShopItemList();
        ShopItemList _Armor = new ShopItemList();

        _Weapon.ShopType = (int)e_ShopItemType.E_SHOP_WEAPON;
        _Weapon.ItemList = _getShopWeaponList(ThemeNo, StageLevel, Recycle);
        _ShopItemList.Add(_Weapon);

        _Amulet.ShopType = (int)e_ShopItemType.E_SHOP_AMULET;
        _Amulet.ItemList = _getShopAmuletList(ThemeNo, StageLevel, Recycle);
        _ShopItemList.Add(_Amulet);

        _Face.ShopType = (int)e_ShopItemType.E_SHOP_FACE;
        _Face.ItemList = _getShopFaceList(ThemeNo, StageLevel, Recycle);
        _ShopItemList.Add(_Face);

        _Ring.ShopType = (int)e_ShopItemType.E_SHOP_RING;
        _Ring.ItemList = _getShopRingList(ThemeNo, StageLevel, Recycle);
        _ShopItemList.Add(_Ring);

        _Armor.ShopType = (int)e_ShopItemType.E_SHOP_ARMOR;
        _Armor.ItemList = _getShopArmorList(ThemeNo, StageLevel, Recycle);
        _ShopItemList.Add(_Armor);

        return _ShopItemList;
    }

    //무기 아이템 세팅

    //return = ShopItemDTO
    public static List<ShopItemDTO> _getShopWeaponList(int ThemeNo, int StageLevel, int Recycle)
    {

        // Each pass of the loop below rolls one weapon on its own, so the shop gets three. The
        // same table entry can come up more than once, because no drawn entry is removed.
        List<ShopItemDTO> _ShopItemList = new List<ShopItemDTO>();
        // Loaded once before the loop so all three skill lookups share the same dictionary.
        Dictionary<long, AWeaponDTO> AbilityWeaponList = AbilityWeaponManager._getList();


        //Multi Drop 으로 상점리스트 구성
        for (int i = 0; i < 3; i++)
        {
            ShopItemDTO ShopitemDto = new ShopItemDTO();
                //아이템 타입 확률이도록 D.Table에서 끌어옴 = value1

                int sum = 13000;
                int cur_theme = ThemeNo;
                // Themes above 14 reuse the last weapon drop table, so theme 20 reads key 13014,
                // just as theme 14 does.
                if (cur_theme > 14)
                {
                    cur_theme = 14;
                }
                sum += cur_theme;

                DataDrop_Table DDTdto1 = new DataDrop_Table();
                DDTdto1._set(sum);
                // Split always yields at least one element, and the int overload of Random.Range
                // excludes the maximum, so the drawn index is always inside the array. Each entry
                // has the same chance, and every entry must parse as an int or int.Parse throws.
                string[] DtableArr1 = DDTdto1.DropIndex.Split('/');
                int minValue1 = 0;
                int maxValue1 = DtableArr1.Length;
                int randValue1 = UnityEngine.Random.Range(minValue1, maxValue1);
                int resultValue1 = int.Parse(DtableArr1[randValue1]);
                DataWeapon_base DWBdto = new DataWeapon_base();
                DWBdto._set(resultValue1);

                //세트옵션 확률이도록 D.Table에서 끌어옴 = value2
                DataDrop_skill DDSdto = new DataDrop_skill();
                // The skill drop table is chosen by weapon type, offset by 100000, so each weapon
                // type has its own list of possible skills.
                int cur_weapon = 100000 + DWBdto.Type;
                DDSdto._set(cur_weapon);
                string[] DtableArr2 = DDSdto.DropIndex.Split('/');
                minValue1 = 0;
                maxValue1 = DtableArr2.Length;
                randValue1 = UnityEngine.Random.Range(minValue1, maxValue1);

                int ability_line = 100000;
                // The drawn entry is used twice: here as a long key into the ability list, and
                // below as an int to build the skill key.
                long ability_Ref_Highest = long.Parse(DtableArr2[randValue1]);
                int ability_class = 1;

                AWeaponDTO dto = AbilityWeaponManager._getOne(AbilityWeaponList, ability_Ref_Highest);
                // The ability level divided by 3 (integer division) sets the class: levels 0–5
                // give 1, 6–8 give 2, 9–11 give 3, 12–14 give 4, and 15 or more give 5.
                int ability_lv = dto.Level / 3;
                if (ability_lv >= 5)
                    ability_class = 5;
                else if (ability_lv >= 4)
                    ability_class = 4;
                else if (ability_lv >= 3)
                    ability_class = 3;
                else if (ability_lv >= 2)
                    ability_class = 2;

                // The skill key is the drawn entry times 100000 plus the class, so entry 12 with
                // ability level 7 gives 1200002.
                int resultValue3 = ability_line * int.Parse(DtableArr2[randValue1]) + ability_class;

                ShopitemDto.ItemIndex = resultValue1;
                ShopitemDto.ItemType = (int)e_ShopItemType.E_SHOP_WEAPON;
                // The atlas is held as text in the weapon data and must parse as an int here.
                ShopitemDto.ItemAtlas = int.Parse(DWBdto.Atlas);
                ShopitemDto.ItemIcon = DWBdto.Icon;
                ShopitemDto.ItemName = DWBdto.Name;

                DataWeapon_skill DWSKdto = new DataWeapon_skill();
                DWSKdto._set(resultValue3);

                // The theme number is what reaches the StageLevel parameter, so the shield or book
                // tier follows the theme. Skill types outside the ten handled in _getSubWeapon
                // leave the off-hand at its defaults.
                SubWeaponSet _subWeapon = _getSubWeapon(DWSKdto.AbilityType, ThemeNo);

                ShopitemDto.HandType = _subWeapon.HandType;
                ShopitemDto.LPrefab = _subWeapon.SubWeapon;

                // Weapons use the five-argument overload, so their second option comes from the
                // rolled off-hand sub type.
                EquipOptionSet _equipOption = _getEquipOptionSet(ThemeNo, DWBdto.Type, _subWeapon.SubType, StageLevel, Recycle);

                ShopitemDto.Option1 = _equipOption.OptionType[0];
                ShopitemDto.Option2 = _equipOption.OptionType[1];
                ShopitemDto.Option3 = _equipOption.OptionType[2];
                ShopitemDto.Value1 = _equipOption.OptionValue[0];
                ShopitemDto.Value2 = _equipOption.OptionValue[1];
                ShopitemDto.Value3 = _equipOption.OptionValue[2];
                ShopitemDto.Skill_Idx = resultValue3;
                ShopitemDto.Skill_Name = DWSKdto.Name;
                ShopitemDto.Skill_Atlas = DWSKdto.Atlas;
                ShopitemDto.Skill_Icon = DWSKdto.Icon;

                // Only weapons set Cost_Type here. The price is theme times 50 plus recycle times
                // 650, so theme 3 with recycle 1 costs 800, the same for every item in every
                // category.
                ShopitemDto.Cost_Type = 1;
                ShopitemDto.Cost_Value = (ThemeNo * 50) + (Recycle * 650);
                ShopitemDto.Cost_Text = ((ThemeNo * 50) + (Recycle * 650)).ToString();
                _ShopItemList.Add(ShopitemDto);
        }

        return _ShopItemList;
    }

    //머리 아이템 세팅
    public static List<ShopItemDTO> _getShopFaceList(int ThemeNo, int StageLevel, int Recycle)
    {

        // Uses the same three-draw pattern as the weapon list but rolls no skill or off-hand. The
        // drop key is 17000 plus the theme capped at 6, and Skill_Idx -1, HandType 0 and LPrefab
        // "-1" mark the item as having none.
        List<ShopItemDTO> _ShopItemList = new List<ShopItemDTO>();
        //Multi Drop으로 상점리스트 구성
        for (int i = 0; i < 3; i++)
        {
            ShopItemDTO ShopitemDto = new ShopItemDTO();
            //아이템 타입 확률이도록 D.Table에서 끌어옴 = value1
            int sum = 17000;
            int cur_theme = ThemeNo;

            // Theme 9 therefore reads key 17006, the same table as theme 6.
            if (cur_theme > 6)
            {
                cur_theme = 6;
            }

            sum += cur_theme;

            DataDrop_Table DDTdto6 = new DataDrop_Table();
            DDTdto6._set(sum);
            string[] DtableArr6 = DDTdto6.DropIndex.Split('/');
            int minValue6 = 0;
            int maxValue6 = DtableArr6.Length;
            int randValue6 = UnityEngine.Random.Range(minValue6, maxValue6);
            int resultValue6 = int.Parse(DtableArr6[randValue6]);

            DataFace_base DFBdto = new DataFace_base();
            DFBdto._set(resultValue6);

            ShopitemDto.ItemIndex = resultValue6;
            ShopitemDto.ItemType = (int)e_ShopItemType.E_SHOP_FACE;
            ShopitemDto.ItemAtlas = int.Parse(DFBdto.Atlas);
            ShopitemDto.ItemIcon = DFBdto.Icon;
            ShopitemDto.ItemName = DFBdto.Name;

            // The four-argument overload fills only option slot 0, so Option2, Option3, Value2 and
            // Value3 come out as 0.
            EquipOptionSet _equipOption = _getEquipOptionSet(ThemeNo, DFBdto.Type, StageLevel, Recycle);

            ShopitemDto.Option1 = _equipOption.OptionType[0];
            ShopitemDto.Option2 = _equipOption.OptionType[1];
            ShopitemDto.Option3 = _equipOption.OptionType[2];
            ShopitemDto.Value1 = _equipOption.OptionValue[0];
            ShopitemDto.Value2 = _equipOption.OptionValue[1];
            ShopitemDto.Value3 = _equipOption.OptionValue[2];
            ShopitemDto.Skill_Idx = -1;
            ShopitemDto.HandType = 0;
            ShopitemDto.LPrefab = "-1";
            ShopitemDto.Cost_Value = (ThemeNo * 50) + (Recycle * 650);
            ShopitemDto.Cost_Text = ((ThemeNo * 50) + (Recycle * 650)).ToString();


            _ShopItemList.Add(ShopitemDto);
        }

        return _ShopItemList;
    }

    //갑옷 아이템 세팅
    public static List<ShopItemDTO> _getShopArmorList(int ThemeNo, int StageLevel, int Recycle)
    {

        // Armor draws from key 14000 plus the theme capped at 10, so theme 12 reads 14010.
        // Otherwise it matches the face builder and also leaves Cost_Type unset.
        List<ShopItemDTO> _ShopItemList = new List<ShopItemDTO>();
        //Multi Drop으로 상점리스트 구성
        for (int i = 0; i < 3; i++)
        {
            ShopItemDTO ShopitemDto = new ShopItemDTO();

            //아이템 타입 확률이도록 D.Table에서 끌어옴 = value1
            int sum = 14000;
            int cur_theme = ThemeNo;
            if (cur_theme > 10)
            {
                cur_theme = 10;
            }
            sum += cur_theme;

            DataDrop_Table DDTdto6 = new DataDrop_Table();
            DDTdto6._set(sum);
            string[] DtableArr6 = DDTdto6.DropIndex.Split('/');
            int minValue6 = 0;
            int maxValue6 = DtableArr6.Length;
            int randValue6 = UnityEngine.Random.Range(minValue6, maxValue6);
            int resultValue6 = int.Parse(DtableArr6[randValue6]);

            DataArmor_base DABdto = new DataArmor_base();
            DABdto._set(resultValue6);

            ShopitemDto.ItemIndex = resultValue6;
            ShopitemDto.ItemType = (int)e_ShopItemType.E_SHOP_ARMOR;
            ShopitemDto.ItemAtlas = int.Parse(DABdto.Atlas);
            ShopitemDto.ItemIcon = DABdto.Icon;
            ShopitemDto.ItemName = DABdto.Name;

            EquipOptionSet _equipOption = _getEquipOptionSet(ThemeNo, DABdto.Type, StageLevel, Recycle);

            ShopitemDto.Option1 = _equipOption.OptionType[0];
            ShopitemDto.Option2 = _equipOption.OptionType[1];
            ShopitemDto.Option3 = _equipOption.OptionType[2];
            ShopitemDto.Value1 = _equipOption.OptionValue[0];
            ShopitemDto.Value2 = _equipOption.OptionValue[1];
            ShopitemDto.Value3 = _equipOption.OptionValue[2];
            ShopitemDto.Skill_Idx = -1;
            ShopitemDto.HandType = 0;
            ShopitemDto.LPrefab = "-1";
            ShopitemDto.Cost_Value = (ThemeNo * 50) + (Recycle * 650);
            ShopitemDto.Cost_Text = ((ThemeNo * 50) + (Recycle * 650)).ToString();


            _ShopItemList.Add(ShopitemDto);
        }


        return _ShopItemList;
    }

    //목걸이 아이템 세팅
    public static List<ShopItemDTO> _getShopAmuletList(int ThemeNo, int StageLevel, int Recycle)
    {

        // Amulets draw from key 15000 plus the theme capped at 6, so theme 2 reads 15002. The item
        // and option handling matches the face builder.
        List<ShopItemDTO> _ShopItemList = new List<ShopItemDTO>();
        //Multi Drop으로 상점리스트 구성
        for (int i = 0; i < 3; i++)
        {
            ShopItemDTO ShopitemDto = new ShopItemDTO();

            //아이템 타입 확률이도록 D.Table에서 끌어옴 = value1

            int sum = 15000;
            int cur_theme = ThemeNo;
            if (cur_theme > 6)
            {
                cur_theme = 6;
            }
            sum += cur_theme;

            DataDrop_Table DDTdto6 = new DataDrop_Table();
            DDTdto6._set(sum);
            string[] DtableArr6 = DDTdto6.DropIndex.Split('/');
            int minValue6 = 0;
            int maxValue6 = DtableArr6.Length;
            int randValue6 = UnityEngine.Random.Range(minValue6, maxValue6);
            int resultValue6 = int.Parse(DtableArr6[randValue6]);

            DataAmulet_base DAMdto = new DataAmulet_base();
            DAMdto._set(resultValue6);

            ShopitemDto.ItemIndex = resultValue6;
            ShopitemDto.ItemType = (int)e_ShopItemType.E_SHOP_AMULET;
            ShopitemDto.ItemAtlas = int.Parse(DAMdto.Atlas);
            ShopitemDto.ItemIcon = DAMdto.Icon;
            ShopitemDto.ItemName = DAMdto.Name;

            EquipOptionSet _equipOption = _getEquipOptionSet(ThemeNo, DAMdto.Type, StageLevel, Recycle);

            ShopitemDto.Option1 = _equipOption.OptionType[0];
            ShopitemDto.Option2 = _equipOption.OptionType[1];
            ShopitemDto.Option3 = _equipOption.OptionType[2];
            ShopitemDto.Value1 = _equipOption.OptionValue[0];
            ShopitemDto.Value2 = _equipOption.OptionValue[1];
            ShopitemDto.Value3 = _equipOption.OptionValue[2];
            ShopitemDto.Skill_Idx = -1;
            ShopitemDto.HandType = 0;
            ShopitemDto.LPrefab = "-1";
            ShopitemDto.Cost_Value = (ThemeNo * 50) + (Recycle * 650);
            ShopitemDto.Cost_Text = ((ThemeNo * 50) + (Recycle * 650)).ToString();


            _ShopItemList.Add(ShopitemDto);
        }


        return _ShopItemList;
    }

    //반지 아이템 세팅
    public static List<ShopItemDTO> _getShopRingList(int ThemeNo, int StageLevel, int Recycle)
    {

        // Rings draw from key 16000 plus the theme capped at 6. As in the other non-weapon
        // builders, each ring carries only a main option.
        List<ShopItemDTO> _ShopItemList = new List<ShopItemDTO>();
        //Multi Drop으로 상점리스트 구성
        for (int i = 0; i < 3; i++)
        {
            ShopItemDTO ShopitemDto = new ShopItemDTO();

            //아이템 타입 확률이도록 D.Table에서 끌어옴 = value1
            int sum = 16000;
            int cur_theme = ThemeNo;
            if (cur_theme > 6)
            {
                cur_theme = 6;
            }
            sum += cur_theme;

            DataDrop_Table DDTdto6 = new DataDrop_Table();
            DDTdto6._set(sum);
            string[] DtableArr6 = DDTdto6.DropIndex.Split('/');
            int minValue6 = 0;
            int maxValue6 = DtableArr6.Length;
            int randValue6 = UnityEngine.Random.Range(minValue6, maxValue6);
            int resultValue6 = int.Parse(DtableArr6[randValue6]);

            DataRing_base DRBdto = new DataRing_base();
            DRBdto._set(resultValue6);

            ShopitemDto.ItemIndex = resultValue6;
            ShopitemDto.ItemType = (int)e_ShopItemType.E_SHOP_RING;
            ShopitemDto.ItemAtlas = int.Parse(DRBdto.Atlas);
            ShopitemDto.ItemIcon = DRBdto.Icon;
            ShopitemDto.ItemName = DRBdto.Name;

            EquipOptionSet _equipOption = _getEquipOptionSet(ThemeNo, DRBdto.Type, StageLevel, Recycle);

            ShopitemDto.Option1 = _equipOption.OptionType[0];
            ShopitemDto.Option2 = _equipOption.OptionType[1];
            ShopitemDto.Option3 = _equipOption.OptionType[2];
            ShopitemDto.Value1 = _equipOption.OptionValue[0];
            ShopitemDto.Value2 = _equipOption.OptionValue[1];
            ShopitemDto.Value3 = _equipOption.OptionValue[2];
            ShopitemDto.Skill_Idx = -1;
            ShopitemDto.HandType = 0;
            ShopitemDto.LPrefab = "-1";
            ShopitemDto.Cost_Value = (ThemeNo * 50) + (Recycle * 650);
            ShopitemDto.Cost_Text = ((ThemeNo * 50) + (Recycle * 650)).ToString();


            _ShopItemList.Add(ShopitemDto);
        }


        return _ShopItemList;
    }

    //장비의 옵션 셋 세팅 int4
    public static EquipOptionSet _getEquipOptionSet(int _DropBalance, int _equipType, int _subType, int _DropLevel, int _DropRecycle)
    {
        // Fills slot 0 from the equipment type and slot 1 from the off-hand sub type. Slot 2 is
        // never set, so its type stays 0 and its value 0f.
        EquipOptionSet _equipOptionSet = new EquipOptionSet();

        int[] OptionType = new int[3];
        float[] OptionValue = new float[3];

        OptionType[0] = _getDefaultOptionType(_equipType);
        OptionValue[0] = _getOptionValue(OptionType[0], _DropBalance, _equipType, _DropLevel, _DropRecycle);
        OptionType[1] = _getSubOptionType(_subType);
        OptionValue[1] = _getOptionValue(OptionType[1], _DropBalance, _equipType, _DropLevel, _DropRecycle);

        _equipOptionSet.OptionType = OptionType;
        _equipOptionSet.OptionValue = OptionValue;

        return _equipOptionSet;
    }

    //장비의 옵션 셋 세팅 int3
    public static EquipOptionSet _getEquipOptionSet(int _DropBalance, int _equipType, int _DropLevel, int _DropRecycle)
    {
        // Only slot 0 is filled; the other two slots keep the array defaults of type 0 and value
        // 0f.
        EquipOptionSet _equipOptionSet = new EquipOptionSet();

        int[] OptionType = new int[3];
        float[] OptionValue = new float[3];

        OptionType[0] = _getDefaultOptionType(_equipType);
        OptionValue[0] = _getOptionValue(OptionType[0], _DropBalance, _equipType, _DropLevel, _DropRecycle);

        _equipOptionSet.OptionType = OptionType;
        _equipOptionSet.OptionValue = OptionValue;

        return _equipOptionSet;
    }

    //장비 주옵션 타입 결정
    public static int _getDefaultOptionType(int ItemType)
    {
        // Types not listed keep -1, which _getOptionValue treats as unknown and turns into the
        // 0.1f floor. All four weapon types share main option 5.
        int OptionType = -1;
        switch (ItemType)
        {
            case (int)e_EquipType.E_EQUIP_ARMOR:
                OptionType = 6;
                break;
            case (int)e_EquipType.E_EQUIP_FACE:
                OptionType = 1;
                break;
            case (int)e_EquipType.E_EQUIP_SWORD:
                OptionType = 5;
                break;
            case (int)e_EquipType.E_EQUIP_AXE:
                OptionType = 5;
                break;
            case (int)e_EquipType.E_EQUIP_BLUNT:
                OptionType = 5;
                break;
            case (int)e_EquipType.E_EQUIP_STAFF:
                OptionType = 5;
                break;
            case (int)e_EquipType.E_EQUIP_AMULET:
                OptionType = 3;
                break;
            case (int)e_EquipType.E_EQUIP_RING:
                OptionType = 4;
                break;
        }
        return OptionType;
    }

    //장비 보조옵션 타입 결정
    public static int _getSubOptionType(int _subType)
    {
        // Sub types not listed return -1, and E_SUB_NONE and E_SUB_POWER both give option 1. The
        // dice methods set SubType as plain numbers 1 to 5, so which case matches depends on the
        // enum's values.
        int OptionType = -1;
        switch (_subType)
        {
            case (int)e_SubWeaponType.E_SUB_NONE:
                OptionType = 1;
                break;
            case (int)e_SubWeaponType.E_SUB_SHIELD:
                OptionType = 6;
                break;
            case (int)e_SubWeaponType.E_SUB_BOOK:
                OptionType = 3;
                break;
            case (int)e_SubWeaponType.E_SUB_MOVE:
                OptionType = 8;
                break;
            case (int)e_SubWeaponType.E_SUB_POWER:
                OptionType = 1;
                break;
        }
        return OptionType;
    }

    // 장비 옵션 타입 결정
    public static int _getOptionType()
    {
        // Picks uniformly among seven values, so -1 comes up one time in seven on average.
        int resultValueOption;

        int[] _OptionType = new int[7] { -1, 1, 2, 3, 4, 5, 6 };
        resultValueOption = _OptionType[UnityEngine.Random.Range(0, _OptionType.Length)];

        return resultValueOption;
    }

    // 장비 옵션 값 결정
    public static float _getOptionValue(int _OptionType, int _DropBalance, int _equipType, int _DropLevel, int _DropRecycle)
    {
        // The range is built from the balance (the theme) and the recycle count. For types 1, 3, 5
        // and 6 with balance 4 and recycle 1, it is 16 to 21.
        float Value = -1;
        float MinValue = 0;
        float MaxValue = 0;

        //HP
        if (_OptionType == 1 || _OptionType == 3)
        {
            MinValue = _DropBalance * 1.0f + _DropRecycle * 12f;
            MaxValue = _DropBalance * 1.5f + _DropRecycle * 15f;
        }
        //HP 퍼센트
        else if (_OptionType == 2 || _OptionType == 4)
        {
            // Percentage types use a smaller range: balance 4 with recycle 1 gives 1.6 to 2.4.
            MinValue = _DropBalance * 0.1f + _DropRecycle * 1.2f;
            MaxValue = _DropBalance * 0.2f + _DropRecycle * 1.6f;
        }
        //공격력
        else if (_OptionType == 5)
        {
            MinValue = _DropBalance * 1.0f + _DropRecycle * 12f;
            MaxValue = _DropBalance * 1.5f + _DropRecycle * 15f;
        }
        //방어력
        else if (_OptionType == 6)
        {
            MinValue = _DropBalance * 1.0f + _DropRecycle * 12f;
            MaxValue = _DropBalance * 1.5f + _DropRecycle * 15f;
        }
        //공속
        else if (_OptionType == 8)
        {
            // Speed types use a very small range: balance 4 with recycle 1 gives 0.32 to 0.4.
            MinValue = _DropBalance * 0.02f + _DropRecycle * 0.24f;
            MaxValue = _DropBalance * 0.025f + _DropRecycle * 0.3f;
        }
        //이속
        else if (_OptionType == 19)
        {
            MinValue = _DropBalance * 0.02f + _DropRecycle * 0.24f;
            MaxValue = _DropBalance * 0.025f + _DropRecycle * 0.3f;
        }
        //인식되지 않은 타입
        else
        {
            // Unknown types, including -1, roll exactly -1 and end at the 0.1f floor below.
            MinValue = -1;
            MaxValue = -1;
        }

        // The float overload of Random.Range can return either bound, and equal bounds return that
        // bound.
        Value = UnityEngine.Random.Range(MinValue, MaxValue);
        if (_OptionType == 1 || _OptionType == 3 || _OptionType == 5 || _OptionType == 6)
        {
            // Flat types are truncated toward zero, so 18.7 becomes 18.
            Value = (int)Value;
        }

        // Any result of zero or less becomes 0.1f. For example, theme 0 with recycle 0 gives a
        // range of 0 to 0 and stores 0.1f, and a truncated flat value below 1 also ends up here.
        if (Value <= 0)
        {
            Value = 0.1f;
        }

        return Value;
    }

    /// <summary>
    /// Sends the four melee skill types to the shield dice and the six fire, wind and arcane skill
    /// types to the book dice. Any other type returns a new SubWeaponSet untouched.
    /// </summary>
    public static SubWeaponSet _getSubWeapon(int SkillType, int StageLevel)
    {
        SubWeaponSet _subWeaponSet = new SubWeaponSet();

        switch (SkillType)
        {
            //근접 물리 슬래쉬
            case (int)e_WeaponSkillType.E_MELEE_SLASH:
                _subWeaponSet = _getMeleeSubDice(_subWeaponSet, StageLevel);
                break;
            //근접 물리 찌르기
            case (int)e_WeaponSkillType.E_MELEE_THRUST:
                _subWeaponSet = _getMeleeSubDice(_subWeaponSet, StageLevel);
                break;
            //근접 물리 내려찍기
            case (int)e_WeaponSkillType.E_MELEE_BASH:
                _subWeaponSet = _getMeleeSubDice(_subWeaponSet, StageLevel);
                break;
            //근접 물리 스윙
            case (int)e_WeaponSkillType.E_MELEE_SWING:
                _subWeaponSet = _getMeleeSubDice(_subWeaponSet, StageLevel);
                break;
            //불 파이어볼
            case (int)e_WeaponSkillType.E_FIRE_FIREBALL:
                _subWeaponSet = _getMagicSubDice(_subWeaponSet, StageLevel);
                break;
            //불 메테오
            case (int)e_WeaponSkillType.E_FIRE_METEOR:
                _subWeaponSet = _getMagicSubDice(_subWeaponSet, StageLevel);
                break;
            //바람 라이트닝
            case (int)e_WeaponSkillType.E_WIND_LIGHTNING:
                _subWeaponSet = _getMagicSubDice(_subWeaponSet, StageLevel);
                break;
            //바람 토네이도
            case (int)e_WeaponSkillType.E_WIND_TORNADO:
                _subWeaponSet = _getMagicSubDice(_subWeaponSet, StageLevel);
                break;
            //비전 매지컬 볼트
            case (int)e_WeaponSkillType.E_ARCANE_MAGICBOLT:
                _subWeaponSet = _getMagicSubDice(_subWeaponSet, StageLevel);
                break;
            //비전 디스럽션
            case (int)e_WeaponSkillType.E_ARCANE_DISRUPTION:
                _subWeaponSet = _getMagicSubDice(_subWeaponSet, StageLevel);
                break;
            default:
                break;
        }
        return _subWeaponSet;
    }

    // (근접)서브무기 세팅
    public static SubWeaponSet _getMeleeSubDice(SubWeaponSet _subWeaponSet, int StageLevel)
    {
        // The int overload of Random.Range excludes the upper bound, so the roll is 1 to 4 and the
        // sub type equals the roll. Every result gets HandType 2 and a shield prefab.
        int resultSub = UnityEngine.Random.Range(1, 5);

        switch (resultSub)
        {
            case 1:
                _subWeaponSet.SubType = 1;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubShield(StageLevel);
                break;
            case 2:
                _subWeaponSet.SubType = 2;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubShield(StageLevel);
                break;
            case 3:
                _subWeaponSet.SubType = 3;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubShield(StageLevel);
                break;
            case 4:
                _subWeaponSet.SubType = 4;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubShield(StageLevel);
                break;
            default:
                break;
        }

        return _subWeaponSet;
    }

    // (마법)서브무기 세팅
    public static SubWeaponSet _getMagicSubDice(SubWeaponSet _subWeaponSet, int StageLevel)
    {
        // Rolls 1 to 4 like the melee dice, but a roll of 2 gives sub type 5 instead of 2. Every
        // result gets HandType 2 and a book prefab.
        int resultSub = UnityEngine.Random.Range(1, 5);

        switch (resultSub)
        {
            case 1:
                _subWeaponSet.SubType = 1;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubBook(StageLevel);
                break;
            case 2:
                _subWeaponSet.SubType = 5;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubBook(StageLevel);
                break;
            case 3:
                _subWeaponSet.SubType = 3;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubBook(StageLevel);
                break;
            case 4:
                _subWeaponSet.SubType = 4;
                _subWeaponSet.HandType = 2;
                _subWeaponSet.SubWeapon = _getSubBook(StageLevel);
                break;
            default:
                break;
        }

        return _subWeaponSet;
    }

    //방패 세팅
    public static string _getSubShield(int StageLevel)
    {
        // Picks one of two shield names from a tier chosen by level. Levels 2 or below and 3–4
        // share the same pair, then come tiers for 5–6, 7–8 and 9–10, and every level above 10
        // uses the last pair.
        string _subWeaponSet = string.Empty;

        string[] _subW = new string[6];
        _subW[0] = "shield_b0/shield_b1";
        _subW[1] = "shield_b0/shield_b1";
        _subW[2] = "shield_c0/shield_d0";
        _subW[3] = "shield_e0/shield_c1";
        _subW[4] = "shield_c1/shield_d1";
        _subW[5] = "shield_d1/shield_e1";

        string[] _subArr;

        if (StageLevel <= 2)
        {
            _subArr = _subW[0].Split('/');
        }
        else if (StageLevel > 2 && StageLevel <= 4)
        {
            _subArr = _subW[1].Split('/');
        }
        else if (StageLevel > 4 && StageLevel <= 6)
        {
            _subArr = _subW[2].Split('/');
        }
        else if (StageLevel > 6 && StageLevel <= 8)
        {
            _subArr = _subW[3].Split('/');
        }
        else if (StageLevel > 8 && StageLevel <= 10)
        {
            _subArr = _subW[4].Split('/');
        }
        else
        {
            _subArr = _subW[5].Split('/');
        }

        // Range(0, 2) yields 0 or 1, so each name in the pair has an even chance; this relies on
        // every tier holding exactly two names.
        _subWeaponSet = _subArr[UnityEngine.Random.Range(0, 2)];

        return _subWeaponSet;
    }

    //책 세팅
    public static string _getSubBook(int StageLevel)
    {
        // Returns a fixed book name per tier, with no randomness: level 2 or below gives book_a0,
        // 3–5 book_b0, 6–10 book_c0, and above 10 book_d0. Negative levels fall into the first
        // tier.
        string _subWeaponSet = string.Empty;

        string[] _subW = new string[4];
        _subW[0] = "book_a0";
        _subW[1] = "book_b0";
        _subW[2] = "book_c0";
        _subW[3] = "book_d0";

        if (StageLevel <= 2)
        {
            _subWeaponSet = _subW[0];
        }
        else if (StageLevel > 2 && StageLevel <= 5)
        {
            _subWeaponSet = _subW[1];
        }
        else if (StageLevel > 5 && StageLevel <= 10)
        {
            _subWeaponSet = _subW[2];
        }
        else
        {
            _subWeaponSet = _subW[3];
        }

        return _subWeaponSet;
    }


}
