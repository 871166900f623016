/*
 * Shows or hides the movement, attack and wealth controller groups, either one at a time or all at
 * once; InitCameraPhase calls UIControlActive(true) when the lobby opens.
 */
using UnityEngine;

public class UIControl : MonoBehaviour {

    public GameObject   MoveControl;
    public GameObject   AttackControl;
    public GameObject   Wealth;

    public void SetMoveControl(bool _IsActive)
    {
        MoveControl.SetActive(_IsActive);
    }

    public void SetAttackControl(bool _IsActive)
    {
        AttackControl.SetActive(_IsActive);
    }

    public void SetWealthControl(bool _IsActive)
    {
        Wealth.SetActive(_IsActive);
    }
    
    public void UIControlActive(bool _IsActive)
    {
        MoveControl.SetActive(_IsActive);
        AttackControl.SetActive(_IsActive);
        Wealth.SetActive(_IsActive);
    }
}
