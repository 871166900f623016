/// <summary>
/// Holds one owned weapon. InvenWeaponManager fills uno, Index, the three Option/Value pairs,
/// Skill_Index, HandType and Prefab_L from the saved row. It copies the other visual fields from
/// base weapon data and the Skill_ fields from skill data.
/// </summary>
public class IWeaponDTO
{
    //uno
    //index
    //Prefab_R
    //Prefab_L
    //Ani_Atk1
    //Ani_Atk2
    //Eff_Atk1
    //Eff_Atk2
    //Atlas
    //Icon
    //Name
    //Option1
    //Option2
    //Option3
    //Skill_Index
    //Skill_Icon
    //Skill_Ani
    //Skill_Eff
    //Skill_Eff_Count

    public long uno { get; set; }
    public int Index { get; set; }
    public int Type { get; set; }
    
    public int HandType { get; set; } // 1 = 한손, 2 = 양손
    public string Prefab_R { get; set; }
    /// <summary>
    /// Read from the saved row, while Prefab_R comes from base weapon data.
    /// </summary>
    public string Prefab_L { get; set; }
    public string Ani_Atk1 { get; set; }
    public string Ani_Atk2 { get; set; }
    public string Eff_Atk1 { get; set; }
    public string Eff_Atk2 { get; set; }
    public string Atlas { get; set; }
    public string Icon { get; set; }
    public string Name { get; set; }
    public int Option1 { get; set; }
    public float Value1 { get; set; }
    public int Option2 { get; set; }
    public float Value2 { get; set; }
    public int Option3 { get; set; }
    public float Value3 { get; set; }

    /// <summary>
    /// After loading, this is not the saved value but the ability type times 100000 plus a mastery
    /// level of 1 to 5, e.g. type 3 at level 3 gives 300003.
    /// </summary>
    public int Skill_Index { get; set; }
    /// <summary>
    /// _refrashDTO rebuilds Skill_Index from this value.
    /// </summary>
    public int Skill_AbilityType { get; set; }
    public int Skill_Style { get; set; }
    public int Skill_Grade { get; set; }
    public string Skill_Ani { get; set; }
    public float Skill_Ani_Loop { get; set; }
    public string Skill_Eff { get; set; }
    public string Skill_Eff_Onhit { get; set; }
    public float Skill_Eff_Size { get; set; }
    public int Skill_Eff_Count { get; set; }
    public int Skill_Cond_Type { get; set; }
    public string Skill_Atlas { get; set; }
    public string Skill_Icon { get; set; }
    public string Skill_Name { get; set; }
    public int Sell_Type    { get; set; }
    public int Sell_Value    { get; set; }
}
