/*
 * Turns Unity trigger callbacks into typed, overridable handlers. When the other collider's own
 * object carries a ColliderBase, subclasses get that component and can switch on its TypeID. Other
 * colliders reach only the Collider overload of enter, and their stay and exit events are dropped.
 */
using UnityEngine;

public abstract class ColliderBase : MonoBehaviour
{
    public COLLIDERTYPE TypeID = COLLIDERTYPE.COLL_NONE;

    void OnTriggerEnter(Collider other)
    {
        ColliderBase otherBase = other.GetComponent<ColliderBase>();
        if (null != otherBase) OnColliderEnter(otherBase);
        else OnColliderEnter(other);
    }

    void OnTriggerStay(Collider other)
    {
        ColliderBase otherBase = other.GetComponent<ColliderBase>();
        if (null != otherBase) OnColliderStay(otherBase);
    }

    void OnTriggerExit(Collider other)
    {
        ColliderBase otherBase = other.GetComponent<ColliderBase>();
        if (null != otherBase) OnColliderExit(otherBase);
    }

    protected virtual void OnColliderEnter(ColliderBase other) { }
    protected virtual void OnColliderStay(ColliderBase other) { }
    protected virtual void OnColliderExit(ColliderBase other) { }
    protected virtual void OnColliderEnter(Collider other) { }
}
