/*
 * Shared base for game characters. It holds life, mana, death and condition state, the animation
 * clips and colliders that subclasses fill in at startup, and it requires each subclass to set its
 * state and switch its weapon collider on and off.
 */
using UnityEngine;

public abstract class Actor : MonoBehaviour
{
    public float CurrentLifePoint = 0.0f;
    public float CurrentManaPoint = 0.0f;

	public bool IsDead = false;
	public ATTACK_TYPE AtkType;
	
	[HideInInspector]
	public int	   AttackIdx;

	public GameObject Model;
    
    [HideInInspector]	
	public Rigidbody Rigid;
    [HideInInspector]
    public Animation anim;

    [HideInInspector]
    public AnimationClip RunAnimation;
    [HideInInspector]
    public AnimationClip IdleAnimation;
    [HideInInspector]
    public AnimationClip DieAnimation;
    [HideInInspector]
    public AnimationClip BasicWeaponAnimation;    
    [HideInInspector]
    public AnimationClip ConditionAnimation;  

	public bool bGuideTartget;    

	public Gloval.E_CONDITION eCondition = Gloval.E_CONDITION.NONE;

	public float ConditionDuration = 0.0f;

	public bool IsCondition = false;

	public CapsuleCollider CollCapsule;
    [HideInInspector]
    public SphereCollider WeaponCollider;

	[HideInInspector]
	public bool isForce = false;

    public abstract void SetState();
	/// <summary>
	/// Subclasses use this pair to flip the weapon collider's enabled flag. The enemy subclasses
	/// start that collider disabled.
	/// </summary>
	public abstract void ActiveWeaponCollider();
	public abstract void DeActiveWeaponCollider();
}
