/*
 * Sets its type to player body on Awake. Entries without a ColliderBase go to the drop-item
 * handler, and typed ones go to the damage handler.
 */
using UnityEngine;

public class PlayerBodyCollider : ColliderBase
{
    void Awake()
    {
        TypeID = COLLIDERTYPE.COLL_PLAYERBODY;
    }

    //드랍 아이템 획득
    protected override void OnColliderEnter(Collider other)
    {
        DropItemProperty dropItem = other.GetComponentInParent<DropItemProperty>();
        if (null != dropItem) dropItem.ReceiveMagnet();
    }

    //적 무기, 적 스킬 이펙트(투사체)에 피격
    protected override void OnColliderEnter(ColliderBase other)
    {
        if (other.TypeID != COLLIDERTYPE.COLL_ENEMYWEAPON && other.TypeID != COLLIDERTYPE.COLL_ENEMYEFFECT) return;

        PlayerActor player = GetComponentInParent<PlayerActor>();
        Actor enemy = other.GetComponentInParent<Actor>();
        Projectile projectile = other.GetComponentInParent<Projectile>();
        // An effect with no Actor above it is charged to its Projectile's Target, so the hit still
        // has an attacker.
        if (null == enemy && null != projectile && null != projectile.Target) enemy = projectile.Target.GetComponent<Actor>();
        if (null == enemy) return;

        player.StateFSM.ConditionActor = enemy;
        // Skill damage needs an EnemyActor; any other attacker, even through an effect, deals
        // general damage.
        if (other.TypeID == COLLIDERTYPE.COLL_ENEMYEFFECT && enemy is EnemyActor) player.SkillDamage((EnemyActor)enemy);
        else player.GeneralDamage(enemy);
    }
}
