/*
 * Holds references to the option panel's toggle objects; UIDiary reads SOUND.
 */
using UnityEngine;

public class Option : MonoBehaviour {

    public GameObject BGM;
    public GameObject SOUND;
    public GameObject ALERT;
    public GameObject SCREEN;
    public GameObject STATSTIC;
    public GameObject CLOUD;
}
