/*
 * Computes the hero's combat stats by layering sources in a fixed order. _Init starts from a
 * zeroed HeroStatsDTO and adds the defaults and then each ability level. It then adds the equipped
 * items' options, the weapon mastery and the weapon skill damage. Next it caps SkillCost at
 * ManaMax, and last it clamps several stats to upper limits. The results are kept in the static
 * fields Hstatsdto and HweaponSkill, so each _Init call replaces the previous ones.
 * HeroDefaultStats supplies the starting values and HeroIcmStatsDTO the per-level ability
 * increments. Both are shared static instances read on every calculation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// These are starting values, added once to a fresh record by _setDefaultStatsAdd before any
/// ability or equipment bonus.
/// </summary>
public class HeroDefaultStats
{
    public int LifeMax = 25;
    public float LifeRecovery = 0.1f;
    public int ManaMax = 25;
    public float ManaRecovery = 0.1f;
    public int AttackPoint = 1;
    public int DefencePoint = 0;
    public float AttackSpeed = 1f;
    public float MoveSpeed = 1.8f;
    public float MagnetPoint = 1.0f;
    public float Cond_Stiff = 0.5f;
    public float Cond_Push = 130.0f;
    public float Cond_Pull = 130.0f;
    public float Cond_Slow = 5.0f;
    public float Cond_Poison = 0.5f;
    public float Reg_Stiff = 0;
    public float Reg_Push = 0;
    public float Reg_Pull = 0;
    public float Reg_Slow = 0;
    public float Reg_Poison = 0;
    public float SkillCost = 0;
}

/// <summary>
/// These are increments per ability level, multiplied by the level in _setAbilityStatsAdd. Example:
/// LifeMax 5 at ability level 3 adds 15. The attack ability also uses SkillCost, adding 0.05 per
/// level.
/// </summary>
public class HeroIcmStatsDTO
{
    public int LifeMax = 5;
    public float LifeRecovery = 0.1f;
    public int ManaMax = 5;
    public float ManaRecovery = 0.1f;
    
    public int AttackPoint = 1;
    public int DefencePoint = 1;
    public float AttackSpeed = 0.1f;
    public float MoveSpeed = 0.1f;
    public float MagnetPoint = 0.1f;
    
    public float Cond_Stiff = 0.1f;
    public float Cond_Push = 5.0f;
    public float Cond_Pull = 5.0f;
    public float Cond_Slow = 0.1f;
    public float Cond_Poison = 0.1f;
    
    public float Reg_Stiff = 0.1f;
    public float Reg_Push = 5.0f;
    public float Reg_Pull = 5.0f;
    public float Reg_Slow = 0.1f;
    public float Reg_Poison = 5.0f;

    public float SkillCost = 0.05f;
}

/// <summary>
/// This is an accumulator. Its properties start at zero by default, and every stage of _Init adds
/// to them, so the values are only meaningful after the whole chain has run.
/// </summary>
public class HeroStatsDTO
{
    public int LifeMax { get; set; }
    public float LifeRecovery{ get; set; }
    public int ManaMax { get; set; }
    public float ManaRecovery { get; set; }
    public int AttackPoint { get; set; }
    public int DefencePoint{ get; set; }
    public float AttackSpeed { get; set; }
    public float MoveSpeed { get; set; }
    public float MagnetPoint { get; set; }
    public float Cond_Stiff { get; set; }
    public float Cond_Push { get; set; }
    public float Cond_Pull { get; set; }
    public float Cond_Slow { get; set; }
    public float Cond_Poison { get; set; }
    public float Reg_Stiff { get; set; }
    public float Reg_Push { get; set; }
    public float Reg_Pull { get; set; }
    public float Reg_Slow { get; set; }
    public float Reg_Poison { get; set; }
    public float SkillCost { get; set; }
}

public class WeaponMastery
{
    public int MasteryDamage { get; set;}
    public float MasteryCost { get; set; }
}
/// <summary>
/// This is filled by _setWeaponSkillCheck, which sets SkillDamage from AttackPoint and the weapon
/// ability level.
/// </summary>
public class WeaponSkill
{
    public int SkillDamage { get; set; }
    public float SkillCost { get; set; }
    public int SKillCondType { get; set; }
    public float SKillCondValue { get; set; }
}

public class HeroStatsManager
{
    /// <summary>
    /// Holds the record produced by the most recent _Init call; it is replaced each time.
    /// </summary>
    public static HeroStatsDTO Hstatsdto;
    /// <summary>
    /// This instance is static and shared, so changing any of its fields alters every later
    /// calculation.
    /// </summary>
    public static HeroDefaultStats HDftStatsDTO = new HeroDefaultStats();
    public static HeroIcmStatsDTO HIcmStatsDTO = new HeroIcmStatsDTO();
    /// <summary>
    /// It is reset to an empty WeaponSkill in _Init, so a hero without a weapon skill ends with
    /// zero SkillDamage.
    /// </summary>
    public static WeaponSkill HweaponSkill;
    /// <summary>
    /// The order matters. SkillCost must be complete before _setManaToCost caps it, and the limits
    /// must come last so that no later addition can push a stat past them.
    /// </summary>
    public static HeroStatsDTO _Init()
    {
        Hstatsdto = new HeroStatsDTO();
        HweaponSkill = new WeaponSkill();

        // Each step changes the same instance and returns it. Reassigning it keeps the chain
        // readable and has no other effect.
        Hstatsdto = _setAbilityStats(Hstatsdto);
        Hstatsdto = _setEquipStats(Hstatsdto);
        Hstatsdto = _setManaToCost(Hstatsdto);
        Hstatsdto = _setLimitStats(Hstatsdto);
        
        return Hstatsdto;
    }

    public static HeroStatsDTO _setAbilityStats(HeroStatsDTO Hstatsdto)
    {
        // Keyed ability records; only each entry's Type and Level are used below.
        Dictionary<long, AStatsDTO> _AStatsDTO = AbilityStatsManager._getList();

        //기본스텟 받아옴
        Hstatsdto = _setDefaultStatsAdd(Hstatsdto, HDftStatsDTO);

        // Defaults are added just before this loop. Calling _setAbilityStats twice on one record
        // would therefore add the defaults and abilities twice. Ability types that the switch does
        // not list change nothing.
        foreach (var Data in _AStatsDTO)
        {
            //어빌리티 타입과 레벨 받아옴.
            int AType  = Data.Value.Type;
            int Alevel = Data.Value.Level;
            Hstatsdto = _setAbilityStatsAdd(Hstatsdto,AType,Alevel);
        }  
        return Hstatsdto;
    }
    public static HeroStatsDTO _setEquipStats(HeroStatsDTO Hstatsdto)
    {
        //장착장비 타입 체크 후 옵션 & 스킬 정보 받아옴
        //색인번호 0의 경우 미장착 중인 장비.
        Dictionary<int, IEquipDTO> _EquipDTO = InvenEquipmentManager._getList();
        // Reads the equipment entry stored under key 0. Each slot field holds an item id, and any
        // id of zero or below leaves that slot's block skipped.
        IEquipDTO EquipInfo = InvenEquipmentManager._getOne(_EquipDTO,0);
        long Aarmor  = EquipInfo.armor_uno;
        long Aface = EquipInfo.face_uno;
        long Aweapon = EquipInfo.weapon_a_uno;
        long Aamulet = EquipInfo.amulet_uno;
        long Aring =  EquipInfo.ring_uno;
        
        // Every item can carry up to three options. An option type of zero or below means the
        // option is unused, and it is skipped.
        if(Aarmor > 0)
        {
            Dictionary<long, IArmorDTO> _ArmorDTO = InvenArmorManager._getList();
            IArmorDTO ArmorInfo = InvenArmorManager._getOne(_ArmorDTO, Aarmor);

            if (ArmorInfo.Option1 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, ArmorInfo.Option1, ArmorInfo.Value1);
            }
            if (ArmorInfo.Option2 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, ArmorInfo.Option2, ArmorInfo.Value2);
            }

            if (ArmorInfo.Option3 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, ArmorInfo.Option3, ArmorInfo.Value3);
            }
        }
        if (Aface > 0)
        {
            Dictionary<long, IFaceDTO> _FaceDTO = InvenFaceManager._getList();
            IFaceDTO FaceInfo = InvenFaceManager._getOne(_FaceDTO, Aface);

            if (FaceInfo.Option1 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, FaceInfo.Option1, FaceInfo.Value1);
            }
            if (FaceInfo.Option2 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, FaceInfo.Option2, FaceInfo.Value2);
            }

            if (FaceInfo.Option3 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, FaceInfo.Option3, FaceInfo.Value3);
            }
        }
        // The weapon's own options are added first. The weapon ability is then looked up by
        // Skill_AbilityType, but only when the weapon has a Skill_Index above zero.
        if(Aweapon > 0)
        {
            Dictionary<long, IWeaponDTO> _WeaponDTO = InvenWeaponManager._getList();
            IWeaponDTO WeaponInfo = InvenWeaponManager._getOne(_WeaponDTO, Aweapon);

            if (WeaponInfo.Option1 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, WeaponInfo.Option1, WeaponInfo.Value1);
            }

            if (WeaponInfo.Option2 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, WeaponInfo.Option2, WeaponInfo.Value2);
            }

            if (WeaponInfo.Option3 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, WeaponInfo.Option3, WeaponInfo.Value3);
            }

            if(WeaponInfo.Skill_Index > 0)
            {
                Dictionary<long, AWeaponDTO> _AWeaponDTO = AbilityWeaponManager._getList();
                //선택된 무기와 매칭되는 전투타입과 레벨 불러옴
                AWeaponDTO AweaponInfo = AbilityWeaponManager._getOne(_AWeaponDTO, WeaponInfo.Skill_AbilityType);
                int Atype = AweaponInfo.Type;
                int Alevel = AweaponInfo.Level;

                //선택된 무기 타입에 따른 숙련도 획득 & 리턴
                WeaponMastery _WeaponMastery = _setWeaponMasteryBonus(WeaponInfo);
                // Mastery adds to SkillCost and Cond_Push depending on the weapon ability's type
                // and level. The skill damage is computed next from the AttackPoint accumulated so
                // far.
                Hstatsdto = _setMasteryCheck(_WeaponMastery, Hstatsdto, Atype, Alevel);
                //선택된 무기 및 레벨에 따른 무기 스킬 데이터를 받아옴
                HweaponSkill = _setWeaponSkillCheck(AweaponInfo, Hstatsdto);
            }
        }
        // Amulet and ring options are added after the weapon skill damage has been computed. Any
        // AttackPoint they give does not reach SkillDamage.
        if (Aamulet > 0)
        {
            Dictionary<long, IAmuletDTO> _AmuletDTO = InvenAmuletManager._getList();
            IAmuletDTO AmuletInfo = InvenAmuletManager._getOne(_AmuletDTO, Aamulet);

            if (AmuletInfo.Option1 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, AmuletInfo.Option1, AmuletInfo.Value1);
            }
            if (AmuletInfo.Option2 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, AmuletInfo.Option2, AmuletInfo.Value2);
            }

            if (AmuletInfo.Option3 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, AmuletInfo.Option3, AmuletInfo.Value3);
            }
        }
        if (Aring > 0)
        {
            Dictionary<long, IRingDTO> _RingDTO = InvenRingManager._getList();
            IRingDTO RingInfo = InvenRingManager._getOne(_RingDTO, Aring);

            if (RingInfo.Option1 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, RingInfo.Option1, RingInfo.Value1);
            }
            if (RingInfo.Option2 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, RingInfo.Option2, RingInfo.Value2);
            }

            if (RingInfo.Option3 > 0)
            {
                Hstatsdto = _setEquipStatsAdd(Hstatsdto, RingInfo.Option3, RingInfo.Value3);
            }
        }
        return Hstatsdto;
    }
    /// <summary>
    /// This adds rather than assigns, so the result equals the defaults only when it starts from a
    /// fresh zeroed record.
    /// </summary>
    public static HeroStatsDTO _setDefaultStatsAdd(HeroStatsDTO Hstatsdto, HeroDefaultStats HDftStatsDTO)
    {
        //기본 스탯 추가
        Hstatsdto.LifeMax += HDftStatsDTO.LifeMax;
        Hstatsdto.LifeRecovery += HDftStatsDTO.LifeRecovery;
        Hstatsdto.ManaMax += HDftStatsDTO.ManaMax;
        Hstatsdto.ManaRecovery += HDftStatsDTO.ManaRecovery;
        Hstatsdto.AttackPoint += HDftStatsDTO.AttackPoint;
        Hstatsdto.DefencePoint += HDftStatsDTO.DefencePoint;
        Hstatsdto.AttackSpeed += HDftStatsDTO.AttackSpeed;
        Hstatsdto.MoveSpeed += HDftStatsDTO.MoveSpeed;
        Hstatsdto.Cond_Stiff += HDftStatsDTO.Cond_Stiff;
        Hstatsdto.Cond_Push += HDftStatsDTO.Cond_Push;
        Hstatsdto.Cond_Pull += HDftStatsDTO.Cond_Pull;
        Hstatsdto.Cond_Slow += HDftStatsDTO.Cond_Slow;
        Hstatsdto.Cond_Poison += HDftStatsDTO.Cond_Poison;
        Hstatsdto.Reg_Stiff += HDftStatsDTO.Reg_Stiff;
        Hstatsdto.Reg_Push += HDftStatsDTO.Reg_Push;
        Hstatsdto.Reg_Pull += HDftStatsDTO.Reg_Pull;
        Hstatsdto.Reg_Slow += HDftStatsDTO.Reg_Slow;
        Hstatsdto.Reg_Poison += HDftStatsDTO.Reg_Poison;
        Hstatsdto.SkillCost += HDftStatsDTO.SkillCost;
        Hstatsdto.MagnetPoint += HDftStatsDTO.MagnetPoint;

        return Hstatsdto;
    }
    /// <summary>
    /// Raises one stat by level times its increment from HIcmStatsDTO. Example: the attack ability
    /// at level 4 adds 4 AttackPoint and 0.2 SkillCost. An unlisted type leaves the record
    /// unchanged.
    /// </summary>
    public static HeroStatsDTO _setAbilityStatsAdd(HeroStatsDTO Hstatsdto, int AType,int Alevel)
    {
        //받아온 어빌리티 타입과 어빌 레벨에 따른 상승량 계산 & 추가
        switch ((e_StatsType)AType)
        {
            case e_StatsType.E_LIFE_POINT:
                // The int increment keeps this an integer product, so no rounding takes place.
                Hstatsdto.LifeMax += Alevel * HIcmStatsDTO.LifeMax;
                break;
            case e_StatsType.E_LIFE_RECOVERY:
                Hstatsdto.LifeRecovery += Alevel * HIcmStatsDTO.LifeRecovery;
                break;
            case e_StatsType.E_MANA_POINT:
                Hstatsdto.ManaMax += Alevel * HIcmStatsDTO.ManaMax;
                break;
            case e_StatsType.E_MANA_RECOVERY:
                Hstatsdto.ManaRecovery += Alevel * HIcmStatsDTO.ManaRecovery;
                break;
            case e_StatsType.E_ATTACK_POINT:
                Hstatsdto.AttackPoint += Alevel * HIcmStatsDTO.AttackPoint;
                Hstatsdto.SkillCost += Alevel * HIcmStatsDTO.SkillCost;
                break;
            case e_StatsType.E_DEFENCE_POINT:
                Hstatsdto.DefencePoint += Alevel * HIcmStatsDTO.DefencePoint;
                break;
            case e_StatsType.E_ATTACK_SPEED:
                Hstatsdto.AttackSpeed += Alevel * HIcmStatsDTO.AttackSpeed;
                break;
            case e_StatsType.E_MOVE_SPEED:
                Hstatsdto.MoveSpeed += Alevel * HIcmStatsDTO.MoveSpeed;
                break;
            case e_StatsType.E_COND_STIFF:
                Hstatsdto.Cond_Stiff += Alevel * HIcmStatsDTO.Cond_Stiff;
                break;
            case e_StatsType.E_COND_PUSH:
                Hstatsdto.Cond_Push += Alevel * HIcmStatsDTO.Cond_Push;
                break;
            case e_StatsType.E_COND_PULL:
                Hstatsdto.Cond_Pull += Alevel * HIcmStatsDTO.Cond_Pull;
                break;
            case e_StatsType.E_COND_SLOW:
                Hstatsdto.Cond_Slow += Alevel * HIcmStatsDTO.Cond_Slow;
                break;
            case e_StatsType.E_COND_POISON:
                Hstatsdto.Cond_Poison += Alevel * HIcmStatsDTO.Cond_Poison;
                break;
            case e_StatsType.E_REG_STIFF:
                Hstatsdto.Reg_Stiff += Alevel * HIcmStatsDTO.Reg_Stiff;
                break;
            case e_StatsType.E_REG_PUSH:
                Hstatsdto.Reg_Push += Alevel * HIcmStatsDTO.Reg_Push;
                break;
            case e_StatsType.E_REG_PULL:
                Hstatsdto.Reg_Pull += Alevel * HIcmStatsDTO.Reg_Pull;
                break;
            case e_StatsType.E_REG_SLOW:
                Hstatsdto.Reg_Slow += Alevel * HIcmStatsDTO.Reg_Slow;
                break;
            case e_StatsType.E_REG_POISON:
                Hstatsdto.Reg_Poison += Alevel * HIcmStatsDTO.Reg_Poison;
                break;
            case e_StatsType.E_MAGNET_POINT:
                Hstatsdto.MagnetPoint += Alevel * HIcmStatsDTO.MagnetPoint;
                break;


        }
        return Hstatsdto;
    }

    /// <summary>
    /// Adds a flat option value to the stat chosen by Otype. Integer stats take the value cast to
    /// int, which truncates toward zero (2.9 adds 2, −2.9 adds −2). Unlisted types are ignored.
    /// </summary>
    public static HeroStatsDTO _setEquipStatsAdd(HeroStatsDTO Hstatsdto, int Otype, float Ovalue)
    {
        switch ((e_StatsType)Otype)
        {
            case e_StatsType.E_LIFE_POINT:
                Hstatsdto.LifeMax += (int)Ovalue;
                break;
            case e_StatsType.E_LIFE_RECOVERY:
                Hstatsdto.LifeRecovery += Ovalue;
                break;
            case e_StatsType.E_MANA_POINT:
                Hstatsdto.ManaMax += (int)Ovalue;
                break;
            case e_StatsType.E_MANA_RECOVERY:
                Hstatsdto.ManaRecovery += Ovalue;
                break;
            case e_StatsType.E_ATTACK_POINT:
                Hstatsdto.AttackPoint += (int)Ovalue;
                break;
            case e_StatsType.E_DEFENCE_POINT:
                Hstatsdto.DefencePoint += (int)Ovalue;
                break;
            case e_StatsType.E_ATTACK_SPEED:
                Hstatsdto.AttackSpeed += Ovalue;
                break;
            case e_StatsType.E_MOVE_SPEED:
                Hstatsdto.MoveSpeed += Ovalue;
                break;
            case e_StatsType.E_COND_STIFF:
                Hstatsdto.Cond_Stiff += Ovalue;
                break;
            case e_StatsType.E_COND_PUSH:
                Hstatsdto.Cond_Push += Ovalue;
                break;
            case e_StatsType.E_COND_PULL:
                Hstatsdto.Cond_Pull += Ovalue;
                break;
            case e_StatsType.E_COND_SLOW:
                Hstatsdto.Cond_Slow += Ovalue;
                break;
            case e_StatsType.E_COND_POISON:
                Hstatsdto.Cond_Poison += Ovalue;
                break;
            case e_StatsType.E_REG_STIFF:
                Hstatsdto.Reg_Stiff += Ovalue;
                break;
            case e_StatsType.E_REG_PUSH:
                Hstatsdto.Reg_Push += Ovalue;
                break;
            case e_StatsType.E_REG_PULL:
                Hstatsdto.Reg_Pull += Ovalue;
                break;
            case e_StatsType.E_REG_SLOW:
                Hstatsdto.Reg_Slow += Ovalue;
                break;
            case e_StatsType.E_REG_POISON:
                Hstatsdto.Reg_Poison += Ovalue;
                break;
            case e_StatsType.E_MAGNET_POINT:
                Hstatsdto.MagnetPoint += Ovalue;
                break;



        }
        return Hstatsdto;
    }

    public static WeaponMastery _setWeaponMasteryBonus(IWeaponDTO WeaponInfo)
    {
        WeaponMastery _WeaponMastery = new WeaponMastery();
        return _WeaponMastery;
    }
    /// <summary>
    /// Adds a base amount plus a per-level amount to SkillCost and Cond_Push, depending on the
    /// weapon ability type. Example: E_MELEE_BASH at level 2 adds 0.75 + 0.7 = 1.45 SkillCost and
    /// 35 + 20 = 55 Cond_Push.
    /// </summary>
    public static HeroStatsDTO _setMasteryCheck(WeaponMastery _WeaponMastery, HeroStatsDTO Hstatsdto, int Atype, int Alevel)
    {
        switch ((e_WeaponSkillType)Atype)
        {
            //베어 찌르기
            case e_WeaponSkillType.E_MELEE_SLASH:
                Hstatsdto.SkillCost += 0.5f + (0.25f * Alevel);
                Hstatsdto.Cond_Push += 5 + (5 * Alevel);
                break;
            case e_WeaponSkillType.E_MELEE_THRUST:
                Hstatsdto.SkillCost += 0.75f + (0.35f * Alevel);
                Hstatsdto.Cond_Push += 50 + (5 * Alevel);
                break;


            //둔기 내려 찍기, 휩쓸기
            case e_WeaponSkillType.E_MELEE_BASH:
                Hstatsdto.SkillCost += 0.75f + (0.35f * Alevel);
                Hstatsdto.Cond_Push += 35 + (10 * Alevel);
                break;

            case e_WeaponSkillType.E_MELEE_SWING:
                Hstatsdto.SkillCost += 0.75f + (0.45f * Alevel);
                Hstatsdto.Cond_Push += 20 + (15 * Alevel);
                break;
            //화염-파이어볼, 메테오
            case e_WeaponSkillType.E_FIRE_FIREBALL:
                Hstatsdto.SkillCost += 1 + (0.5f * Alevel);
                // The magic types add only fractions to Cond_Push, far smaller than the melee
                // amounts above.
                Hstatsdto.Cond_Push += 0.5f + (0.15f * Alevel);
                break;
            case e_WeaponSkillType.E_FIRE_METEOR:
                Hstatsdto.SkillCost += 1 + (0.5f * Alevel);
                Hstatsdto.Cond_Push += 0.5f + (0.15f * Alevel);
                break;
            //폭풍 - 라이트닝, 토네이도
            case e_WeaponSkillType.E_WIND_LIGHTNING:
                Hstatsdto.SkillCost += 0.5f + (0.25f * Alevel);
                Hstatsdto.Cond_Push += 0.1f + (0.01f * Alevel);
                break;
            case e_WeaponSkillType.E_WIND_TORNADO:
                Hstatsdto.SkillCost += 1 + (0.5f * Alevel);
                Hstatsdto.Cond_Push += 0.1f + (0.01f * Alevel);
                break;
            //마력 - 매직볼트,디스럽션
            case e_WeaponSkillType.E_ARCANE_MAGICBOLT:
                Hstatsdto.SkillCost += 0.75f + (0.35f * Alevel);
                Hstatsdto.Cond_Push += 0.5f + (1 * Alevel);
                break;
            case e_WeaponSkillType.E_ARCANE_DISRUPTION:
                Hstatsdto.SkillCost += 0.3f + (0.1f * Alevel);
                Hstatsdto.Cond_Push += 0.01f + (0.01f * Alevel);
                break;
            default:
                // An unrecognised type sets SkillCost to zero instead of adding to it. This
                // discards whatever the attack ability levels had already added.
                Hstatsdto.SkillCost = 0;
                break;
        }
        return Hstatsdto;
    }
    /// <summary>
    /// Assigns the new WeaponSkill to the static HweaponSkill and also returns it. SkillDamage is
    /// AttackPoint × rate × level, truncated. Example: E_FIRE_FIREBALL with AttackPoint 20 at level
    /// 3 gives 20 × 0.15 × 3 = 9. E_MELEE_THRUST with AttackPoint 10 at level 2 gives 0.3, which
    /// truncates to 0.
    /// </summary>
    public static WeaponSkill _setWeaponSkillCheck(AWeaponDTO AweaponInfo,HeroStatsDTO Hstatsdto)
    {
        HweaponSkill = new WeaponSkill();
 
        switch ((e_WeaponSkillType)AweaponInfo.Type)
        {

            //베어 찌르기
            case e_WeaponSkillType.E_MELEE_SLASH:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.02f) * AweaponInfo.Level);
                break;
            case e_WeaponSkillType.E_MELEE_THRUST:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.015f) * AweaponInfo.Level);
                break;


            //둔기 내려 찍기, 휩쓸기
            case e_WeaponSkillType.E_MELEE_BASH:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.03f) * AweaponInfo.Level);
                break;
            case e_WeaponSkillType.E_MELEE_SWING:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.02f) * AweaponInfo.Level);
                break;
            //화염-파이어볼, 메테오
            case e_WeaponSkillType.E_FIRE_FIREBALL:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.15f) * AweaponInfo.Level);
                break;
            case e_WeaponSkillType.E_FIRE_METEOR:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.3f) * AweaponInfo.Level);
                break;
            //폭풍 - 라이트닝, 토네이도
            case e_WeaponSkillType.E_WIND_LIGHTNING:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.07f) * AweaponInfo.Level);
                break;
            case e_WeaponSkillType.E_WIND_TORNADO:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.09f) * AweaponInfo.Level);
                break;
            //마력 - 매직볼트,디스럽션
            case e_WeaponSkillType.E_ARCANE_MAGICBOLT:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.05f) * AweaponInfo.Level);
                break;
            case e_WeaponSkillType.E_ARCANE_DISRUPTION:
                HweaponSkill.SkillDamage += (int)((Hstatsdto.AttackPoint * 0.1f) * AweaponInfo.Level);
                break;
            default:
                HweaponSkill.SkillDamage = 0;
                break;
        }
        return HweaponSkill;
    }

    /// <summary>
    /// Keeps a skill affordable from full mana. Example: ManaMax 25 with SkillCost 30 sets
    /// SkillCost to 25. This must run after every SkillCost addition.
    /// </summary>
    public static HeroStatsDTO _setManaToCost(HeroStatsDTO Hstatsdto)
    {
        if (Hstatsdto.ManaMax < Hstatsdto.SkillCost)
        {
            Hstatsdto.SkillCost = Hstatsdto.ManaMax;
        }
        return Hstatsdto;
    }

    /// <summary>
    /// Only upper bounds are applied, and values below them are kept as they are. Stats not named
    /// here, such as AttackPoint, DefencePoint, AttackSpeed and the Reg_ resistances, are never
    /// capped.
    /// </summary>
    public static HeroStatsDTO _setLimitStats(HeroStatsDTO Hstatsdto)
    {
        if (Hstatsdto.MoveSpeed > 4)
        {
            Hstatsdto.MoveSpeed = 4;
        }
        if (Hstatsdto.LifeRecovery > 99)
        {
            Hstatsdto.LifeRecovery = 99;
        }
        if (Hstatsdto.ManaRecovery > 99)
        {
            Hstatsdto.ManaRecovery = 99;
        }
        if (Hstatsdto.Cond_Stiff > 9)
        {
            Hstatsdto.Cond_Stiff = 9;
        }

        // Cond_Push starts at 130 and gains from push abilities, item options and melee mastery,
        // so 500 is the most all of them together can reach.
        if (Hstatsdto.Cond_Push > 500)
        {
            Hstatsdto.Cond_Push = 500;
        }
        if (Hstatsdto.Cond_Pull > 500)
        {
            Hstatsdto.Cond_Pull = 500;
        }
        if (Hstatsdto.Cond_Slow > 9)
        {
            Hstatsdto.Cond_Slow = 9;
        }
        if (Hstatsdto.Cond_Poison > 999)
        {
            Hstatsdto.Cond_Poison = 999;
        }


        return Hstatsdto;
    }
}
