/*
 * Holds one enemy's data as settable properties with no logic of its own: names of its assets, its
 * life, mana, attack, defence and speed values, the condition it inflicts, its five condition
 * resistances, its drops, and its skill and boss-drop lists. CombatStatsManager reads the attack
 * and defence points, the condition and the Reg_ resistances from it.
 */
using System.Collections.Generic;

public class EnemyStatsDTO
{
    public EnemyStatsDTO() { }

    public int Index { get; set; }
    public int Type { get; set; }
    public string Prefab { get; set; }
    public string Icon { get; set; }
    public string Name { get; set; }
    public string Eff_Hit { get; set; }
    public string Eff_Die { get; set; }
    public string Sound_Init { get; set; }
    public string Sound_Hit { get; set; }
    public string Sound_Die { get; set; }
    public int LifeMax { get; set; }
    public float LifeRecovery { get; set; }
    public int ManaMax { get; set; }
    public float ManaRecovery { get; set; }
    public int AttackPoint { get; set; }
    public int DefencePoint { get; set; }
    public float AttackSpeed { get; set; }
    public float MoveSpeed { get; set; }
    public int Cond_Type { get; set; }
    public float Cond_Value { get; set; }
    public float Reg_Stiff { get; set; }
    public float Reg_Push { get; set; }
    public float Reg_Pull { get; set; }
    public float Reg_Slow { get; set; }
    public float Reg_Poison { get; set; }
    public int Drop_Type { get; set; }
    public float Drop_Value { get; set; }
    public int Drop_Exp { get; set; }
    public string Ani_Idle { get; set; }
    public string Ani_Run { get; set; }
    public string Ani_Hit { get; set; }
    public string Ani_Die { get; set; }
    public string Ani_Attack { get; set; }


    /// <summary>
    /// Neither list is created by the constructor, so both stay null until set.
    /// </summary>
    public List<EnemySkillDTO> EnemySkillSet { get; set; }

    public List<BossDropDTO> BossDropSet { get; set; }
}
