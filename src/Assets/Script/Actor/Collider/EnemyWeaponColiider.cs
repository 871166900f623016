/*
 * Only marks its trigger as an enemy weapon; it handles no contacts itself.
 */
using UnityEngine;

public class EnemyWeaponColiider : ColliderBase
{
    void Awake()
    {
        TypeID = COLLIDERTYPE.COLL_ENEMYWEAPON;
    }
}
