/// <summary>
/// Works out what one hit does, as a CombatStatsDTO holding damage and one condition with its
/// strength. The hero's basic attack uses three quarters of AttackPoint and always applies
/// stiffness; the hero's skill attack adds the current weapon skill's damage, scales it by the
/// skill's ability type and takes the condition from the weapon data; an enemy's attack passes its
/// own condition through untouched. All three send damage through _getDamage, which spreads it by
/// about a tenth either way and never returns less than 1; condition strengths are attacker value
/// minus defender resistance, never below 0.
/// </summary>
public class CombatStatsDTO
{
    public CombatStatsDTO()
    {
    }

    public int Damage { get; set; }
    public int Cond_Type { get; set; }
    public float Cond_Value { get; set; }
}

public class CombatStatsManager
{

    public CombatStatsDTO Bdto;
    //Dice_Attack

    public CombatStatsDTO _Attack(HeroStatsDTO Adto, EnemyStatsDTO Ddto)
    {
        // AttackPoint 40 gives (int)(40 * 0.75) = 30 before defence is taken off; the condition is
        // stiffness whatever the weapon is.
        CombatStatsDTO bdto = new CombatStatsDTO()
        {
            Damage = _getDamage((int)(Adto.AttackPoint * 0.75f), Ddto.DefencePoint),
            Cond_Type = (int)e_CondType.E_COND_STIFF,
            Cond_Value = _getStiff(Adto.Cond_Stiff, Ddto.Reg_Stiff)
        };


        return bdto;
    }

    public CombatStatsDTO _Attack(HeroStatsDTO Adto, EnemyStatsDTO Ddto, IWeaponDTO IWdto)
    {
        // Only this overload stores its result in the shared Bdto field, replacing it on every
        // call.
        Bdto = new CombatStatsDTO();

        int _HAP;
        // The added skill damage comes from the static HeroStatsManager.HweaponSkill, not from
        // IWdto, so it follows whichever skill that holds when this runs.
        _HAP = Adto.AttackPoint + _setDamageOfSkill();

        int resultAP;
        resultAP = _getDamageOfSkill(IWdto.Skill_AbilityType, _HAP);

        Bdto.Damage = _getDamage(resultAP, Ddto.DefencePoint);

        Bdto.Cond_Type = IWdto.Skill_Cond_Type;
        Bdto.Cond_Value = 0.0f;

        // A condition type outside these five keeps Cond_Value at 0 while Cond_Type still carries
        // the weapon's value.
        switch (Bdto.Cond_Type)
        {
            case (int)e_CondType.E_COND_STIFF:
                Bdto.Cond_Value = _getStiff(Adto.Cond_Stiff, Ddto.Reg_Stiff);
                break;
            case (int)e_CondType.E_COND_PUSH:
                Bdto.Cond_Value = _getPush(Adto.Cond_Push, Ddto.Reg_Push);
                break;
            case (int)e_CondType.E_COND_PULL:
                Bdto.Cond_Value = _getPull(Adto.Cond_Pull, Ddto.Reg_Pull);
                break;
            case (int)e_CondType.E_COND_SLOW:
                Bdto.Cond_Value = _getSlow(Adto.Cond_Slow, Ddto.Reg_Slow);
                break;
            case (int)e_CondType.E_COND_POISON:
                Bdto.Cond_Value = _getPoison(Adto.Cond_Poison, Ddto.Reg_Poison);
                break;
        }

        return Bdto;
    }

    public CombatStatsDTO _Attack(EnemyStatsDTO Adto, HeroStatsDTO Ddto)
    {
        // The enemy's Cond_Value is used as is; the hero's resistances play no part, unlike in the
        // hero's attacks.
        CombatStatsDTO bdto = new CombatStatsDTO()
        {
            Damage = _getDamage(Adto.AttackPoint, Ddto.DefencePoint),
            Cond_Type = Adto.Cond_Type,
            Cond_Value = Adto.Cond_Value
        };

        return bdto;
    }

    public int _setDamageOfSkill() {
        WeaponSkill _heroWSDto = HeroStatsManager.HweaponSkill;
        return _heroWSDto.SkillDamage;
    }

    public int _getDamageOfSkill(int Skill_Ability,int BasicDmg)
    {
        int resultDamage = 0;

        // An ability type not listed gives 0, and _getDamage then turns 0 minus defence into the
        // minimum of 1. Casts truncate toward zero: 50 with thrust gives 75, 7 with magic bolt
        // gives 2.
        switch (Skill_Ability)
        {
            case (int)e_WeaponSkillType.E_MELEE_SLASH:
                resultDamage = (int)(BasicDmg * 1f);
                break;
            case (int)e_WeaponSkillType.E_MELEE_THRUST:
                resultDamage = (int)(BasicDmg * 1.5f);
                break;
            case (int)e_WeaponSkillType.E_MELEE_BASH:
                resultDamage = (int)(BasicDmg * 2f);
                break;
            case (int)e_WeaponSkillType.E_MELEE_SWING:
                resultDamage = (int)(BasicDmg * 1f);
                break;
            case (int)e_WeaponSkillType.E_FIRE_FIREBALL:
                resultDamage = (int)(BasicDmg * 1f);
                break;
            case (int)e_WeaponSkillType.E_FIRE_METEOR:
                resultDamage = (int)(BasicDmg * 1.5f);
                break;
            case (int)e_WeaponSkillType.E_WIND_LIGHTNING:
                resultDamage = (int)(BasicDmg * 1f);
                break;
            case (int)e_WeaponSkillType.E_WIND_TORNADO:
                resultDamage = (int)(BasicDmg * 1f);
                break;
            case (int)e_WeaponSkillType.E_ARCANE_MAGICBOLT:
                resultDamage = (int)(BasicDmg * 0.3f);
                break;
            case (int)e_WeaponSkillType.E_ARCANE_DISRUPTION:
                resultDamage = (int)(BasicDmg * 0.35f);
                break;
        }
        return resultDamage;
    }


    public int _getDamage(int APoint, int DPoint)
    {
        int resultValue = 0;

        resultValue = APoint - DPoint;
        // The range is the difference plus or minus a tenth, truncated toward zero, and
        // Random.Range with ints excludes the maximum: 100 gives 90 to 109, while 9 gives Range(8,
        // 9), always 8; a difference of 0 or less still ends as 1 below.
        int minValue = (int)(resultValue - (resultValue * 0.1f));
        int maxValue = (int)(resultValue + (resultValue * 0.1f));

        resultValue = UnityEngine.Random.Range(minValue, maxValue);
        if (resultValue <= 0)
        {
            resultValue = 1;
        }

        return resultValue;
    }

    /// <summary>
    /// _getPush, _getPull, _getSlow and _getPoison follow the same rule: attack 1.5 against
    /// resistance 2 gives 0, not -0.5.
    /// </summary>
    public float _getStiff(float AStiff, float DStiff)
    {
        float resultValue = 0.0f;

        resultValue = AStiff - DStiff;
        if (resultValue <= 0) {
            resultValue = 0.0f;
        }

        return resultValue;
    }

    public float _getPush(float APush, float DPush)
    {
        float resultValue = 0.0f;

        resultValue = APush - DPush;
        if (resultValue <= 0)
        {
            resultValue = 0.0f;
        }

        return resultValue;
    }

    public float _getPull(float APull, float DPull)
    {
        float resultValue = 0.0f;

        resultValue = APull - DPull;
        if (resultValue <= 0)
        {
            resultValue = 0.0f;
        }

        return resultValue;
    }

    public float _getSlow(float ASlow, float DSlow)
    {
        float resultValue = 0.0f;

        resultValue = ASlow - DSlow;
        if (resultValue <= 0)
        {
            resultValue = 0.0f;
        }

        return resultValue;
    }

    public float _getPoison(float APoison, float DPoison)
    {
        float resultValue = 0.0f;

        resultValue = APoison - DPoison;
        if (resultValue <= 0) {
            resultValue = 0.0f;
        }

        return resultValue;
    }
}
