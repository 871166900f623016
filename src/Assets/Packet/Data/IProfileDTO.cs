/// <summary>
/// Holds the player profile that InvenProfileManager parses from fourteen pipe-separated fields and
/// keeps in slot 0; the sell methods add gold to it.
/// </summary>
public class IProfileDTO
{
    //LV
    //Gold
    //Key
    //cur_exp
    //max_exp
    //Theme
    //Stage
    //StageFlag
    //StageLevel
    //Tutorial

    public int Level { get; set; }
    public long Gold { get; set; }
    public long Key { get; set; }
    public long CurExp { get; set; }
    public long MaxExp { get; set; }
    /// <summary>
    /// Loading replaces a value of zero or less with 1, and does the same for CurStage.
    /// </summary>
    public int CurTheme { get; set; }
    public int CurStage { get; set; }
    public int StageFlag { get; set; }
    public int StageLevel { get; set; }
    public int tutorial { get; set; }
    public int Recycle { get; set; }
    public int ViewNo { get; set; }
    public int IsQuest { get; set; }
    public int ChestOpen { get; set; }
}
