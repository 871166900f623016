/*
 * Sets its type to enemy body on Awake. When a player collider enters, it finds the damage target
 * by looking up an EnemyActor first and falling back to the HighEnemyActor above it. The damage
 * source is always the player held by InGameManager, not the object that entered.
 */
using UnityEngine;

public class EnemyBodyCollider : ColliderBase
{
    void Awake()
    {
        TypeID = COLLIDERTYPE.COLL_ENEMYBODY;
    }

    //플레이어 무기는 일반 데미지, 플레이어 스킬 이펙트는 스킬 데미지(스플래시는 추가 타격)
    protected override void OnColliderEnter(ColliderBase other)
    {
        PlayerActor player = InGameManager.Instance.playerActor;
        EnemyActor enemy = GetComponentInParent<EnemyActor>();
        HighEnemyActor highEnemy = GetComponentInParent<HighEnemyActor>();
        ProjectilePerperty splash = other.GetComponentInParent<ProjectilePerperty>();

        if (other.TypeID == COLLIDERTYPE.COLL_PLAYERWEAPON)
        {
            if (null != enemy) enemy.GeneralDamage(player);
            else highEnemy.GeneralDamage(player);
        }
        else if (other.TypeID == COLLIDERTYPE.COLL_PLAYEREFFECT)
        {
            if (null != enemy) enemy.SkillDamage(player);
            else highEnemy.SkillDamage(player);

            if (null != splash && null != enemy) StartCoroutine(splash.SplashOnhit(enemy, transform.position));
            else if (null != splash) StartCoroutine(splash.SplashOnhit(highEnemy, transform.position));
        }
    }
}
