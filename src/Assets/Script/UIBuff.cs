/*
 * Holds references to a background panel and a buff panel object.
 */
using UnityEngine;

public class UIBuff : MonoBehaviour
{
    public GameObject   BGPanel;
    public GameObject   BuffPanel;
}
