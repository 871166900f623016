/*
 * Holds two UILabel references for billing text, set from the inspector.
 */
using UnityEngine;

public class BillingLabel : MonoBehaviour
{
    public UILabel ADBillingLabel = null;
    public UILabel InAppBillingLabel = null;
}
