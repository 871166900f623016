/*
 * Plain data holder for a skill's projectile, effects, counts, scale and projectile type.
 * EffectScale starts at unit scale.
 */
using UnityEngine;

public class SKillProperty
{
    public GameObject BasicProjectile;
    public GameObject SkillDamageEffect;
    public GameObject FireEffect;
 
    public float AniLoopCount;
    public int HitEffectCount;
    public int DamageEffectCount;
	

	public Vector3 EffectScale = Vector3.one;
	public Gloval.E_PROJECTILE_TYPE projectileType;
}
