/*
 * Player weapon collider whose enter, stay and exit handlers from ColliderBase all do nothing.
 */
using UnityEngine;

public class PlayerWeaponCollider : ColliderBase
{
    protected override void OnColliderEnter(ColliderBase other)
    {

    }

    protected override void OnColliderStay(ColliderBase other)
    {

    }

    protected override void OnColliderExit(ColliderBase other)
    {

    }
}
