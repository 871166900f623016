/*
 * Holds the slot objects for the equipped weapon, face and armor.
 */
using UnityEngine;

public class InvenSwitchProperty : MonoBehaviour {
    public GameObject CurrentWeapon;
    public GameObject CurrentFace;
    public GameObject CurrentArmor;
}
