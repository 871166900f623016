/*
 * Turns a base enemy data row into a per-spawn stat record, scaling life, attack, defence and
 * resistances with the profile's StageLevel, CurTheme and Recycle values. There are two builders.
 * _getBattleStatsAdd is for ordinary enemies: it gives them a randomised move speed and empty
 * skill and drop lists. _getBossStatsAdd is for bosses: it uses steeper scaling and a fixed move
 * speed, and it fills skill and drop lists from DataEnemy_Skill. The class keeps no state of its
 * own. The only shared dependency is Unity's global random generator, which _getRandomMoveSpeed
 * uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class EnemyStatsManager
{
    public static EnemyStatsDTO _getBattleStatsAdd(DataEnemy_base EnemyData, IProfileDTO _IProfileDTO)
    {
        EnemyStatsDTO _EnemyStatsDTO = new EnemyStatsDTO()
        {
            Index = EnemyData.Index,
            Type = EnemyData.Type,
            Prefab = EnemyData.Prefab,
            Icon = EnemyData.Icon,
            Name = EnemyData.Name,
            Eff_Hit = EnemyData.Eff_Hit,
            Eff_Die = EnemyData.Eff_Die,
            Sound_Init = EnemyData.Sound_Init,
            Sound_Hit = EnemyData.Sound_Hit,
            Sound_Die = EnemyData.Sound_Die,
            Ani_Idle = EnemyData.Ani_Idle,
            Ani_Run = EnemyData.Ani_Run,
            Ani_Hit = EnemyData.Ani_Hit,
            Ani_Die = EnemyData.Ani_Die,
            Ani_Attack = EnemyData.Ani_Attack,

            LifeMax = (int)(EnemyData.Sts_life + _IProfileDTO.StageLevel * 5.0f + (_IProfileDTO.CurTheme - 1) * 5.0f + (_IProfileDTO.Recycle * 100)),
            LifeRecovery = 0,
            ManaMax = 0,
            ManaRecovery = 0,
            AttackPoint = (int)(EnemyData.Sts_atk + (_IProfileDTO.StageLevel * 1.5f) + (_IProfileDTO.Recycle * 8)),
            DefencePoint = (int)(EnemyData.Sts_def + (_IProfileDTO.StageLevel * 0.3f) + (_IProfileDTO.Recycle * 5)),
            AttackSpeed = 1,
            MoveSpeed = _getRandomMoveSpeed(EnemyData.Sts_mspeed, _IProfileDTO.Recycle),
            Cond_Type = EnemyData.Cond_Type,
            Cond_Value = EnemyData.Cond_Value,
            Reg_Stiff = EnemyData.Reg_Stiff + (EnemyData.Reg_Stiff * 0.05f * _IProfileDTO.StageLevel),
            Reg_Push = EnemyData.Reg_Push + (EnemyData.Reg_Push * 0.05f * _IProfileDTO.StageLevel),
            Reg_Pull = EnemyData.Reg_Pull + (EnemyData.Reg_Pull * 0.05f * _IProfileDTO.StageLevel),
            Reg_Slow = EnemyData.Reg_Slow + (EnemyData.Reg_Slow * 0.05f * _IProfileDTO.StageLevel),
            Reg_Poison = EnemyData.Reg_Poison + (EnemyData.Reg_Poison * 0.05f * _IProfileDTO.StageLevel),
            Drop_Type = -1,
            Drop_Value = -1,
            Drop_Exp = EnemyData.Exp,

            EnemySkillSet = new List<EnemySkillDTO>(),
            BossDropSet = new List<BossDropDTO>()
        };

        return _EnemyStatsDTO;
    }


    public static EnemyStatsDTO _getBossStatsAdd(DataEnemy_base EnemyData, IProfileDTO _IProfileDTO)
    {
        EnemyStatsDTO _EnemyStatsDTO = new EnemyStatsDTO();

        _EnemyStatsDTO.Index = EnemyData.Index;
        _EnemyStatsDTO.Type = EnemyData.Type;
        _EnemyStatsDTO.Prefab = EnemyData.Prefab;
        _EnemyStatsDTO.Icon = EnemyData.Icon;
        _EnemyStatsDTO.Name = EnemyData.Name;
        _EnemyStatsDTO.Eff_Hit = EnemyData.Eff_Hit;
        _EnemyStatsDTO.Eff_Die = EnemyData.Eff_Die;
        _EnemyStatsDTO.Sound_Init = EnemyData.Sound_Init;
        _EnemyStatsDTO.Sound_Hit = EnemyData.Sound_Hit;
        _EnemyStatsDTO.Sound_Die = EnemyData.Sound_Die;
        _EnemyStatsDTO.Ani_Idle = EnemyData.Ani_Idle;
        _EnemyStatsDTO.Ani_Run = EnemyData.Ani_Run;
        _EnemyStatsDTO.Ani_Hit = EnemyData.Ani_Hit;
        _EnemyStatsDTO.Ani_Die = EnemyData.Ani_Die;
        _EnemyStatsDTO.Ani_Attack = EnemyData.Ani_Attack;

        // Bosses scale about three times faster on life than ordinary enemies. Example: Sts_life
        // 100, StageLevel 4, CurTheme 2, Recycle 1 gives 100 + 60 + 25 + 300 = 485.
        _EnemyStatsDTO.LifeMax = (int)(EnemyData.Sts_life + (_IProfileDTO.StageLevel * 15.0f) + ((_IProfileDTO.CurTheme - 1) * 25.0f) + (_IProfileDTO.Recycle * 300));
        _EnemyStatsDTO.LifeRecovery = 0;
        _EnemyStatsDTO.ManaMax = 0;
        _EnemyStatsDTO.ManaRecovery = 0;

        _EnemyStatsDTO.AttackPoint = (int)(EnemyData.Sts_atk + (_IProfileDTO.StageLevel * 2) + ((_IProfileDTO.CurTheme - 1) * 2) + (_IProfileDTO.Recycle * 15));
        _EnemyStatsDTO.DefencePoint = (int)(EnemyData.Sts_def + (_IProfileDTO.StageLevel * 0.3f) + (_IProfileDTO.Recycle * 20));
        _EnemyStatsDTO.AttackSpeed = 1;
        // Unlike ordinary enemies, there is no random spread and no cap here; each Recycle adds a
        // flat 0.1.
        _EnemyStatsDTO.MoveSpeed = EnemyData.Sts_mspeed + (_IProfileDTO.Recycle * 0.1f);

        _EnemyStatsDTO.Cond_Type = EnemyData.Cond_Type;
        _EnemyStatsDTO.Cond_Value = EnemyData.Cond_Value;
        _EnemyStatsDTO.Reg_Stiff = EnemyData.Reg_Stiff + (EnemyData.Reg_Stiff * 0.05f * _IProfileDTO.StageLevel);
        _EnemyStatsDTO.Reg_Push = EnemyData.Reg_Push + (EnemyData.Reg_Push * 0.05f * _IProfileDTO.StageLevel);
        _EnemyStatsDTO.Reg_Pull = EnemyData.Reg_Pull + (EnemyData.Reg_Pull * 0.05f * _IProfileDTO.StageLevel);
        _EnemyStatsDTO.Reg_Slow = EnemyData.Reg_Slow + (EnemyData.Reg_Slow * 0.05f * _IProfileDTO.StageLevel);
        _EnemyStatsDTO.Reg_Poison = EnemyData.Reg_Poison + (EnemyData.Reg_Poison * 0.05f * _IProfileDTO.StageLevel);

        _EnemyStatsDTO.Drop_Exp = EnemyData.Exp;

        DataEnemy_Skill CDataEnemy_Skill = new DataEnemy_Skill();
        // The skill data is loaded for this boss's Skill_Index at the current StageLevel. The two
        // lists it exposes become the boss's skill and drop sets.
        CDataEnemy_Skill._set(EnemyData.Skill_Index, _IProfileDTO.StageLevel);

        _EnemyStatsDTO.EnemySkillSet = CDataEnemy_Skill.EnemySkillList;
        _EnemyStatsDTO.BossDropSet = CDataEnemy_Skill.BossDropList;

        return _EnemyStatsDTO;
    }

    /// <summary>
    /// Picks a speed within ±0.3 of the base, adds 0.2 per Recycle, and clamps only the upper end
    /// at 2. Example: base 1.0 and Recycle 2 draw from 0.7–1.3; a draw of 1.1 becomes 1.5.
    /// </summary>
    public static float _getRandomMoveSpeed(float _sts_moveSpd, int Recycle)
    {
        float _getMoveSpd = 0;
        float _MinMs = _sts_moveSpd - 0.3f;
        float _MaxMs = _sts_moveSpd + 0.3f;

        // Unity's float Range includes both ends, so the draw lies in [base − 0.3, base + 0.3].
        _getMoveSpd = UnityEngine.Random.Range(_MinMs, _MaxMs);
        _getMoveSpd += (Recycle * 0.2f);

        // The cap is applied after the Recycle bonus, so with enough Recycle every draw ends at
        // exactly 2.
        if (_getMoveSpd > 2)
        {
            _getMoveSpd = 2;
        }

        return _getMoveSpd;
    }




}
