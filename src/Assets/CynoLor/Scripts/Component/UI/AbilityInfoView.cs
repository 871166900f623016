/*
 * Click handlers for ability entries: each stores the clicked object and the id parsed from its
 * name in UIManager, then asks the bag's InfoGrid to show skill or stats info.
 */
using UnityEngine;

public class AbilityInfoView : MonoBehaviour
{
    
    public void AbilityInfo()
    {
        UIManager.Instance.CurrentSelectSkillObj = gameObject;
        UIManager.Instance.SelectSkilluno = long.Parse(gameObject.name);
        UIManager.Instance.Inven.InfoGrid.SetAbilityInfo();   
    }

    public void AbilityStatsInfo()
    {
        UIManager.Instance.CurrentSelectStatsObj = gameObject;
        UIManager.Instance.SelectAbilityStatsuno = long.Parse(gameObject.name);
        UIManager.Instance.Inven.InfoGrid.SetAbilityStateInfo();
 }
}
