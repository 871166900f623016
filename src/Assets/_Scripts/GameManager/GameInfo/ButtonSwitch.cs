/*
 * Turns the other skill button's BoxCollider off while the named button is in use and back on when
 * use ends; unknown names do nothing.
 */
using UnityEngine;

public class ButtonSwitch : MonoBehaviour
{
    public GameObject A_Button;
    public GameObject B_Button;


    public void SkillBtnColliderSwitch(string _Str, bool _Use)
    {
        switch (_Str)
        {
            case "A_Button":
                if (_Use) B_Button.GetComponent<BoxCollider>().enabled = false;
                else B_Button.GetComponent<BoxCollider>().enabled = true;
                break;

            case "B_Button":
                if (_Use) A_Button.GetComponent<BoxCollider>().enabled = false;
                else A_Button.GetComponent<BoxCollider>().enabled = true;
                break;
        }
    }
}
