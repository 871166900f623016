/*
 * Holds the title label, title sprite and description label of a skill mastery panel.
 */
using UnityEngine;

public class SkillMasteryInfo : MonoBehaviour {

    public UILabel  SkillMasteryInfoTitleName;
    public UISprite SkillMasteryIntoTitleTexture;
    public UILabel  SelectSkillMasteryDescription;
}
