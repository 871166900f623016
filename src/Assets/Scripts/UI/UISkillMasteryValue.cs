using UnityEngine;


/// <summary>
/// Only holds label references; other code writes the mastery numbers into them.
/// </summary>
public class UISkillMasteryValue : MonoBehaviour {
	
	//근접 공격력
	public UILabel MeleeA;
	
	//근접 치명상
	public UILabel MeleeB;
	
	//근접 관통력
	public UILabel MeleeC;
	
	//근접 공격 거리
	public UILabel MeleeD;
	
	
	//화염 공격력
	public UILabel FireA;
	
	//화염 치명타
	public UILabel FireB;
	
	//질풍 공격력
	public UILabel WindA;
	
	//질풍 치명타
	public UILabel WindB;
	
	//신비 공격력
	public UILabel ArcaneA;
	
	//신비 치명타
	public UILabel ArcaneB;
	
	
	
	
	
}
