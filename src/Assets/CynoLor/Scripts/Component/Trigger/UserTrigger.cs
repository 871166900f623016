/*
 * Abstract trigger base that declares the enter, stay and exit hooks, with a protected stay flag
 * and an editable cube color and sizes.
 */
using UnityEngine;

public abstract class UserTrigger : MonoBehaviour
{
    protected bool IsStay = false;

    public Color CubeColor = new Color(1.0f, 0.2f, 0.2f, 0.3f);

    public float CubeXLength = 10f;

    public float CubeZLength = 10f;

    public float CubeYLength = 10f;

    public abstract void OnEnter();
    public abstract void OnStay();
    public abstract void OnExit();
}
