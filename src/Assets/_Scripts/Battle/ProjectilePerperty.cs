/*
 * Repeats a player skill hit as delayed splash follow-ups on one enemy. Every 0.15 seconds, each
 * SplashOnhit overload spawns the player's SkillDamageEffect near the hit point and applies
 * SkillDamage again. This happens ProjectilDamageCount minus one times: a count of 3 gives two
 * extra hits, and 1 or less gives none.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ProjectilePerperty : MonoBehaviour
{
   //투사체 이펙팅 카운트 담당
    public int           EffectCount = 0;

    public IEnumerator SplashOnhit(EnemyActor _EnemyActor, Vector3 _ExplosionPos)
    {
        PlayerActor _playerActor = InGameManager.Instance.playerActor;

        int i = 1;
        while(i < _playerActor.ProjectilDamageCount)
        {
            yield return new WaitForSeconds(0.15f);
			
        	//스킬이펙트 실제위치에 회전 없이 터트리기
            GameObject effDamage = Instantiate(_playerActor.skillProperty.SkillDamageEffect);

            //이펙트위치 랜덤화..
            Vector3 ExplosionPos = _ExplosionPos + UnityEngine.Random.insideUnitSphere * 0.5f;
            // The random offset of up to 0.5 units is flattened to height 0.4, so the effects
            // scatter only across the ground plane.
            ExplosionPos = new Vector3(ExplosionPos.x, 0.4f, ExplosionPos.z);

            effDamage.transform.position = ExplosionPos;

            // In this overload a dead enemy takes no further damage, but the effect is still
            // spawned.
            if(false == _EnemyActor.IsDead)
            {
            _EnemyActor.SkillDamage(_playerActor);
            }

            i++;
        }
    }


    public IEnumerator SplashOnhit(HighEnemyActor _HighEnemyActor, Vector3 _ExplosionPos)
    {
        PlayerActor _playerActor = InGameManager.Instance.playerActor;

        int i = 1;
        while (i < _playerActor.ProjectilDamageCount)
        {
            yield return new WaitForSeconds(0.15f);

            //스킬이펙트 실제위치에 회전 없이 터트리기
            GameObject effDamage = Instantiate(_playerActor.skillProperty.SkillDamageEffect);

            //이펙트위치 랜덤화..
            Vector3 ExplosionPos = _ExplosionPos + UnityEngine.Random.insideUnitSphere * 0.5f;
            ExplosionPos = new Vector3(ExplosionPos.x, 0.4f, ExplosionPos.z);

            effDamage.transform.position = ExplosionPos;

            _HighEnemyActor.SkillDamage(_playerActor);
            i++;
        }
    }
}
