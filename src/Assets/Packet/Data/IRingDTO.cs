public class IRingDTO
{
    //uno
    //Index
    //Type E
    //Prefab E
    //Atlas E
    //Icon
    //Name
    //Option1
    //Value1

    public long uno { get; set; }

    public int Index { get; set; }
    public int Type { get; set; }
    public string Prefab { get; set; }
    public string Atlas { get; set; }
    public string Icon { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// This is the same three-pair Option/Value layout as IFaceDTO: OptionN is an int code and
    /// ValueN its float amount.
    /// </summary>
    public int Option1 { get; set; }
    public float Value1 { get; set; }
    public int Option2 { get; set; }
    public float Value2 { get; set; }
    public int Option3 { get; set; }
    public float Value3 { get; set; }
}
