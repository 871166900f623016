/*
 * Builds the owned weapon inventory from the saved "Iweapon" rows, merging each with base weapon
 * data and with weapon skill data chosen by mastery. A saved skill index becomes the ability type
 * times 100000 plus a level from 1 to 5 taken from AbilityWeaponManager, so that manager must be
 * initialised before _Init. _refrashDTO recomputes every weapon's skill block from current mastery
 * and swaps in a new dictionary. Removal and sale save the remaining dictionary, and a sale adds
 * gold to profile slot 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenWeaponManager
{
    public static Dictionary<long, IWeaponDTO>    dtoList;


    public static List<string> LocalList;
    // 메모리에 저장 관련 / s
    // 불러온 데이터를 가지고 있는 변수 setter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)
    public static DataWeapon_skill SkillWeapon = new DataWeapon_skill();
    /// <summary>
    /// SkillWeapon and DataWeapon are shared helpers that _set reloads for every weapon, so their
    /// values are copied out before the next call.
    /// </summary>
    public static DataWeapon_base DataWeapon = new DataWeapon_base();



    public static void _Init()
    {
        dtoList = new Dictionary<long, IWeaponDTO>();

        Dictionary<string, List<string>> _LocalList = DataLoader.getInvenDoc();
        // A missing "Iweapon" entry leaves LocalList null, and the loop throws.
        _LocalList.TryGetValue("Iweapon", out LocalList);

        for (int i = 0; i < LocalList.Count; i++)
        {
            IWeaponDTO data = new IWeaponDTO();

            // Row layout is uno, Index, three Option/Value pairs, saved skill index, HandType and
            // Prefab_L, so eleven fields are required.
            string[] str = LocalList[i].Split('|');

            data.uno = long.Parse(str[0]);
            data.Index = int.Parse(str[1]);
            data.Option1 = int.Parse(str[2]);
            data.Value1 = float.Parse(str[3]);
            data.Option2 = int.Parse(str[4]);
            data.Value2 = float.Parse(str[5]);
            data.Option3 = int.Parse(str[6]);
            data.Value3 = float.Parse(str[7]);
            data.Skill_Index = int.Parse(str[8]);
            data.HandType = int.Parse(str[9]);
            data.Prefab_L = str[10];

            // Index keeps the saved value here, unlike the face and ring loaders, which overwrite
            // it from base data.
            DataWeapon._set(data.Index);
            data.Type = DataWeapon.Type;
            data.Prefab_R = DataWeapon.Prefab_R;
            data.Ani_Atk1 = DataWeapon.Ani_Attack_1;
            data.Ani_Atk2 = DataWeapon.Ani_Attack_2;
            data.Eff_Atk1 = DataWeapon.Eff_Attack_1;
            data.Eff_Atk2 = DataWeapon.Eff_Attack_2;
            data.Atlas = DataWeapon.Atlas;
            data.Icon = DataWeapon.Icon;
            data.Name = DataWeapon.Name;


            // The saved skill index is replaced by its mastery-adjusted form before skill data is
            // looked up, so the level digits of the saved value are dropped.
            data.Skill_Index = _getSkillMasteryToIndex(data.Skill_Index);
           
            SkillWeapon._set(data.Skill_Index);
            data.Skill_AbilityType = SkillWeapon.AbilityType;
            data.Skill_Style = SkillWeapon.Style;
            data.Skill_Grade = SkillWeapon.Grade;
            data.Skill_Ani = SkillWeapon.Ani_Skill;
            data.Skill_Ani_Loop = SkillWeapon.Ani_Loop;
            data.Skill_Eff = SkillWeapon.Eff_Skill;
            data.Skill_Eff_Onhit = SkillWeapon.Eff_Onhit;
            data.Skill_Eff_Size = SkillWeapon.Eff_Size;
            data.Skill_Eff_Count = SkillWeapon.Eff_Count;
            data.Skill_Cond_Type = SkillWeapon.Cond_Type;
            data.Skill_Atlas = SkillWeapon.Atlas;
            data.Skill_Icon = SkillWeapon.Icon;
            data.Skill_Name = SkillWeapon.Name;

            dtoList.Add(data.uno, data);
        }
    }
    // ------------------------------------------------------------------
    public static IWeaponDTO _refrashDTO (long weapon_uno) {
        Dictionary<long, IWeaponDTO> currentList = _getList();
        Dictionary<long, IWeaponDTO> list = new Dictionary<long, IWeaponDTO>();

        // Existing DTO objects are changed in place and re-added to a new dictionary, so
        // references held elsewhere see the new skill fields.
        foreach (KeyValuePair<long, IWeaponDTO> kvp in currentList)
        {
            // Skill_AbilityType is the source here and is not refreshed in this loop.
            kvp.Value.Skill_Index = _getSkillMasteryToType(kvp.Value.Skill_AbilityType);
           

            SkillWeapon._set(kvp.Value.Skill_Index);

            kvp.Value.Skill_Style = SkillWeapon.Style;
            kvp.Value.Skill_Grade = SkillWeapon.Grade;
            kvp.Value.Skill_Ani = SkillWeapon.Ani_Skill;
            kvp.Value.Skill_Ani_Loop = SkillWeapon.Ani_Loop;
            kvp.Value.Skill_Eff = SkillWeapon.Eff_Skill;
            kvp.Value.Skill_Eff_Onhit = SkillWeapon.Eff_Onhit;
            kvp.Value.Skill_Eff_Size = SkillWeapon.Eff_Size;
            kvp.Value.Skill_Eff_Count = SkillWeapon.Eff_Count;
            kvp.Value.Skill_Cond_Type = SkillWeapon.Cond_Type;
            kvp.Value.Skill_Atlas = SkillWeapon.Atlas;
            kvp.Value.Skill_Icon = SkillWeapon.Icon;
            kvp.Value.Skill_Name = SkillWeapon.Name;
            list.Add(kvp.Key, kvp.Value);
        }
        dtoList = list;

        IWeaponDTO dto = new IWeaponDTO();
        // Returns the refreshed weapon for weapon_uno, or null if that uno is not in the list.
        dtoList.TryGetValue(weapon_uno, out dto);

        return dto;
    }

    // ------------------------------------------------------------------
    public static int _getSkillMasteryToIndex (int Skill_Index) {
        // Decodes the ability type by truncating Skill_Index / 100000: 300002 gives 3.00002 and
        // then 3.
        long AbilityType = (long)(Skill_Index * 0.00001);

        Dictionary<long, AWeaponDTO> AWeaponList = AbilityWeaponManager._getList ();
        AWeaponDTO AWeaponDTO = AbilityWeaponManager._getOne(AWeaponList, AbilityType);
       
        // Mastery level 7 gives 7 / 3 + 1 = 3, level 14 gives 5, and level 20 gives 7, which is
        // clamped to 5; integer division makes each step three levels wide.
        int level = (AWeaponDTO.Level / 3) + 1;

        if (level >= 5) {
            level = 5;
        }
        else if (level <= 0) {
            level = 1;
        }

        // Type 3 at level 3 becomes 300003.
        int convertIndex = ((int)(AbilityType * 100000)) + level;

        return convertIndex;
    }

    // ------------------------------------------------------------------
    public static int _getSkillMasteryToType (int Skill_Type) {
        // Uses the same encoding as _getSkillMasteryToIndex, but the caller passes the ability
        // type directly, e.g. type 3 at mastery level 14 returns 300005.
        long AbilityType = Skill_Type;

        Dictionary<long, AWeaponDTO> AWeaponList = AbilityWeaponManager._getList ();
        AWeaponDTO AWeaponDTO = AbilityWeaponManager._getOne(AWeaponList, AbilityType);
       
        int level = (AWeaponDTO.Level / 3) + 1;

        if (level >= 5) {
            level = 5;
        }
        else if (level <= 0) {
            level = 1;
        }

        int convertIndex = ((int)(AbilityType * 100000)) + level;

        return convertIndex;
    }

    // 불러온 데이터를 가지고 있는 변수 getter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)
    public static Dictionary<long, IWeaponDTO> _getList()
    {
        return dtoList;
    }

    // 한개 읽어오기 
    public static IWeaponDTO _getOne(Dictionary<long, IWeaponDTO> dtoList, long key)
    {
        IWeaponDTO dto = new IWeaponDTO();
        dtoList.TryGetValue(key, out dto);

        return dto; 
    }

    // 한개 삭제하기
    public static Dictionary<long, IWeaponDTO> _removeOne(Dictionary<long, IWeaponDTO> dtoList, long key)
    {
        dtoList.Remove(key);

        // The whole remaining dictionary is saved, not only the removed key, and the save result
        // is discarded.
        SaveLoader._saveInvenWeapon (dtoList);

        return dtoList;
    }
    //---------------------------------------------------------------
    public static bool _Sell(Dictionary<long, IWeaponDTO> _dtoList, long key)
    {
        bool _confirm = false;
        int _sellGold = 10;

        // Removal happens before the save, so a failed save leaves the weapon gone from _dtoList
        // with no gold paid.
        _dtoList.Remove(key);
        
        _confirm = SaveLoader._saveInvenWeapon (_dtoList);

        if(_confirm) {
            Dictionary<int, IProfileDTO> profileDTOList = InvenProfileManager._getList();
            // Gold goes to profile slot 0, which must exist; the returned flag reflects only this
            // profile save.
            IProfileDTO profileDTO = InvenProfileManager._getOne(profileDTOList, 0);
            profileDTO.Gold += _sellGold;
            _confirm = SaveLoader._saveInvenProfile(profileDTO);

            profileDTOList.Remove(0);
            profileDTOList.Add(0, profileDTO);
        }
        
        return _confirm; 
    }
    //---------------------------------------------------------------
    public static long _getDefaultWeapon_a (){
        Dictionary<long, IWeaponDTO> dtoList = _getList ();
        // Picks the first weapon with a positive uno in dictionary order; an empty list returns 0.
        long uno = 0;
        
        foreach (KeyValuePair<long, IWeaponDTO> kvp in dtoList)
        {
            uno = kvp.Value.uno;

            if(uno > 0)
            {
                break;
            }
        }
        return uno;
    }

}
