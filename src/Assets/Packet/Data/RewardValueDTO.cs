/// <summary>
/// Plain property holder that pairs an integer value with a text string for each of four cases,
/// gold or key each by an AD and an InApp route, as the property names label them.
/// </summary>
public class RewardValueDTO {
	//GoldToAD_Value
	//GoldToAD_Text
	//GoldToInApp_Value
	//GoldToInApp_Text
	//KeyToAD_Value
	//KeyToAD_Text
	//KeyToInApp_Value
	//KeyToInApp_Text
	
    public int GoldToAD_Value { get; set; }
    public string GoldToAD_Text { get; set; }
    public int GoldToInApp_Value { get; set; }
    public string GoldToInApp_Text { get; set; }
    public int KeyToAD_Value { get; set; }
    public string KeyToAD_Text { get; set; }
    public int KeyToInApp_Value { get; set; }
    public string KeyToInApp_Text { get; set; }
}
