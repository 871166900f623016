using UnityEngine;

//스킬 이펙트, 투사체의 충돌체. TypeID(COLL_PLAYEREFFECT 또는 COLL_ENEMYEFFECT)는 프리팹에서 지정
public class EffectColliderControl : ColliderBase
{
}
