/*
 * Moves a spawned projectile through one of several coroutines, each started by the caller for a
 * given firing style. Straight styles keep setting the Rigidbody velocity along the facing until
 * half a second before the DestroyEffect lifetime, and the laser style never stops. The two homing
 * styles fly straight near the shooter, steer toward a target for three seconds, then fly straight
 * at it. Player-side styles read the player from InGameManager and pick enemy targets through
 * EnemyPathManager, while enemy-side styles aim at the player. ProjectilChain instead spawns a
 * stretched copy of the player's fire effect between two transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Projectile : MonoBehaviour 
{	
/// <summary>
/// Set to STYLE_GUIDE by the homing coroutines and to STYLE_CHAIN on copies spawned by
/// ProjectilChain.
/// </summary>
public Gloval.E_SKILL_STYLE ESkillStyle;

/// <summary>
/// ProjectilChain overwrites this with the spawned copy's collider, not this object's.
/// </summary>
public SphereCollider     coll;
public float              ProjectilSpeed;
public GameObject         DamageEffect;
public GameObject         Target;
public bool      SingleProperty;

/// <summary>
/// Lets ProjectileGuide re-pick its target only once, on the first frame it is 1.5 units or more
/// from the player.
/// </summary>
private bool bOnce;

public int   Count = 1;

    /// <summary>
    /// Does nothing when the player's ProjectilDamageCount is 0. Otherwise it waits 0.1 seconds,
    /// and for counts up to 6, with both transforms present and at most 4 units apart, spawns one
    /// copy of the player's FireEffect spanning from _Tran to _TargetTran. Counts above 6 match no
    /// case and spawn nothing.
    /// </summary>
    public IEnumerator ProjectilChain(Transform _Tran,Transform _TargetTran)
    {
        if (0 == InGameManager.Instance.playerActor.ProjectilDamageCount)
        {
            yield break;
        }

        Count = InGameManager.Instance.playerActor.ProjectilDamageCount;

        yield return new WaitForSeconds(0.1f);

        switch (Count)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                if (null != _Tran && null != _TargetTran)
                {
                    float Dist = Vector3.Distance(_TargetTran.position, _Tran.position);
                    // Targets more than 4 units away leave the switch without spawning.
                    if (Dist > 4)
                        break;

                    GameObject electronic = Instantiate(InGameManager.Instance.playerActor.skillProperty.FireEffect);
                    coll = electronic.GetComponentInChildren<SphereCollider>();

                    electronic.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_CHAIN;

                    electronic.transform.position = new Vector3(_Tran.position.x, 0.2f, _Tran.position.z);
                    electronic.transform.forward = (_TargetTran.position - _Tran.position).normalized;
                    // The z scale equals the gap, stretching the effect along its forward axis: a
                    // gap of 3 gives a z scale of 3.
                    electronic.transform.localScale = new Vector3(1.0f, 1.0f, Dist); 

                    // Pitch is cleared while yaw and roll are kept, so the effect stays level when
                    // the two heights differ.
                    electronic.transform.rotation = Quaternion.Euler(0, electronic.transform.eulerAngles.y, electronic.transform.eulerAngles.z);

                    // The radius is divided by half the gap: radius 1 over a gap of 4 becomes 0.5,
                    // while a gap under 2 makes it larger.
                    coll.radius = coll.radius / (Dist / 2);
                    
                }
                break;

        }
        yield return null;
    }

	/// <summary>
	/// Starts at the player's SkillEffStartPos on the ground, facing the player's forward turned by
	/// _Euler degrees. Within 1.5 units of the player it flies straight. With a target, it steers
	/// by hand for the first three seconds and then flies straight at the target by velocity. With
	/// no target, it searches again while enemies remain and ends when none do.
	/// </summary>
	public IEnumerator ProjectileGuide(float _Euler)
    {
        ESkillStyle=Gloval.E_SKILL_STYLE.STYLE_GUIDE;

		Target = EnemyPathManager.Instance.FindGuideProjectileTarget(gameObject);

		Vector3 _FirePos = InGameManager.Instance.playerActor.SkillEffStartPos.position;

        transform.position = new Vector3(_FirePos.x, 0.0f, _FirePos.z);
		transform.forward = InGameManager.Instance.playerActor.transform.forward;
        transform.eulerAngles= new Vector3(transform.eulerAngles.x,transform.eulerAngles.y+_Euler,transform.eulerAngles.z);

		Rigidbody rigid = GetComponentInChildren<Rigidbody>();
		// Start time of the coroutine; the switch to straight pursuit happens three seconds after
		// it.
		float EndTime = Time.time;

		while (true) 
		{
            float HostDist = Vector3.Distance(transform.position, InGameManager.Instance.playerActor.transform.position);
            if (HostDist < 1.5f)
            {
                rigid.velocity = transform.forward * ProjectilSpeed;
            }
            else if (null != Target)
            {
				if(false == bOnce)
				{
					bOnce = true;
					Target = EnemyPathManager.Instance.FindGuideProjectileTarget(this.gameObject);
				}

                if (Time.time - EndTime >= 3.0f)
                {
					// A dead target is replaced, and the projectile is deactivated when no new one
					// is found.
					if (null != Target && Target.GetComponent<Actor>().IsDead)
					{
						Target = EnemyPathManager.Instance.FindGuideProjectileTarget(this.gameObject);
					}

					if (null == Target)
					{
						gameObject.SetActive(false);
						yield break;
					}
                    Vector3 CompulisionDir = (Target.transform.position - transform.position).normalized;
                    transform.forward = CompulisionDir;
                    rigid.velocity = CompulisionDir * ProjectilSpeed;
                }
                else
                {
					if (null != Target && Target.GetComponent<Actor>().IsDead)
					{
						Target = EnemyPathManager.Instance.FindGuideProjectileTarget(this.gameObject);
					}

                    // Velocity is zeroed so the manual turning and movement below are not added to
                    // physics motion.
                    rigid.velocity = Vector3.zero;

					if(null == Target)
					{
						gameObject.SetActive(false);
						yield break;
					}
					
                    //타겟을 향해 접근
                    Vector3 targetDir = Target.transform.position - transform.position;
                    targetDir = targetDir.normalized;

                    // The Slerp factor is deltaTime times speed: speed 10 at 60 frames per second
                    // turns about a sixth of the way toward the target each frame.
                    Vector3 look = Vector3.Slerp(transform.forward, targetDir, Time.deltaTime * ProjectilSpeed);
                    transform.rotation = Quaternion.LookRotation(look, Vector3.up);
                    // Movement is flattened to y 0 and limited to deltaTime times speed per frame.
                    transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(Target.transform.position.x, 0, Target.transform.position.z), Time.deltaTime * ProjectilSpeed);
                }
            }
			else if(null == Target && 0 < EnemyPathManager.Instance.DicEnemys.Count)
			{
				Target = EnemyPathManager.Instance.FindGuideProjectileTarget(this.gameObject);
                if (null == Target)
                {
                    // Without any target the projectile keeps flying along its facing.
                    rigid.velocity = transform.forward * ProjectilSpeed;
                }    
			}
			else
			{
				// With no target and no enemies left, the coroutine ends and the body keeps
				// whatever velocity it had.
				yield break;
			}
			yield return null;
		}
	}


    /// <summary>
    /// Homing used by enemies: the target is always the player, and the 1.5-unit straight phase is
    /// measured from DirectionTran rather than from the player. A dead player deactivates the
    /// projectile only during the three-second steering phase; after that it keeps flying at the
    /// player.
    /// </summary>
    public IEnumerator HighEnemyProjectileGuide(HighEnemyStateFSMGeneral.ProjectilePos _Projectile)
    {
        ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_GUIDE;

        GameObject TargetGo = InGameManager.Instance.playerActor.gameObject;

        Vector3 _FirePos = _Projectile.FireTran.position;

        transform.position = new Vector3(_FirePos.x, 0.0f, _FirePos.z);
        transform.forward = _Projectile.DirectionTran.forward;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + _Projectile.Euler, transform.eulerAngles.z);

        Rigidbody rigid = GetComponentInChildren<Rigidbody>();
        float EndTime = Time.time;

        while (true)
        {
            float HostDist = Vector3.Distance(transform.position, _Projectile.DirectionTran.position);
            if (HostDist < 1.5f)
            {
                rigid.velocity = transform.forward * ProjectilSpeed;
            }
            else if (null != TargetGo)
            {
                

                if (Time.time - EndTime >= 3.0f)
                {

                    if (null == TargetGo)
                    {
                        gameObject.SetActive(false);
                        yield break;
                    }
                    Vector3 CompulisionDir = (TargetGo.transform.position - transform.position).normalized;
                    transform.forward = CompulisionDir;
                    rigid.velocity = CompulisionDir * ProjectilSpeed;
                }
                else
                {

                    if (InGameManager.Instance.playerActor.IsDead)
                    {
                        gameObject.SetActive(false);
                        yield break;
                    }
        

                    rigid.velocity = Vector3.zero;

                    if (null == TargetGo)
                    {
                        gameObject.SetActive(false);
                        yield break;
                    }

                    //타겟을 향해 접근
                    Vector3 targetDir = TargetGo.transform.position - transform.position;
                    targetDir = targetDir.normalized;

                    Vector3 look = Vector3.Slerp(transform.forward, targetDir, Time.deltaTime * ProjectilSpeed);
                    transform.rotation = Quaternion.LookRotation(look, Vector3.up);
                    transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(TargetGo.transform.position.x, 0, TargetGo.transform.position.z), Time.deltaTime * ProjectilSpeed);
                }
            }
            else
            {
                gameObject.SetActive(false);
                yield break;
            }
            yield return null;
        }
    }



    /// <summary>
    /// Fires from _FirePos at height 0.4 along the player's facing turned by _Euler degrees. It
    /// reapplies that velocity every frame until 0.5 seconds before the DestroyEffect lifetime, so
    /// a Lifttime of 2 stops it at 1.5 seconds. The object needs a DestroyEffect component.
    /// </summary>
    public IEnumerator ProjectileDirectionMulty(Vector3 _FirePos,float _Euler)
	{
		transform.position = new Vector3(_FirePos.x, 0.4f, _FirePos.z);
		transform.forward = InGameManager.Instance.playerActor.transform.forward;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y+_Euler, transform.eulerAngles.z);

		Rigidbody rigid = GetComponentInChildren<Rigidbody>();
		
		float desttime = GetComponent<DestroyEffect>().Lifttime;
		float StartFrame = Time.time;

		while (true) {
			

			if(Time.time - StartFrame > desttime - 0.5f) break;
			
			// Unity's overloaded null check is true once this component is destroyed, which ends
			// the loop.
			if(null == this) {
				yield break;
			}
			
			rigid.velocity = transform.forward * ProjectilSpeed;
			

			yield return null;
		}
	}

    /// <summary>
    /// Same timing as ProjectileDirectionMulty, but the start point is FireTran and the facing
    /// comes from DirectionTran.
    /// </summary>
    public IEnumerator HighEnemyProjectileDirectionMulty(HighEnemyStateFSMGeneral.ProjectilePos _ProjectilPos, float _Euler)
    {
        transform.position = new Vector3(_ProjectilPos.FireTran.position.x, 0.4f, _ProjectilPos.FireTran.position.z);

        transform.forward = _ProjectilPos.DirectionTran.forward;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + _Euler, transform.eulerAngles.z);

        Rigidbody rigid = GetComponentInChildren<Rigidbody>();

        float desttime = GetComponent<DestroyEffect>().Lifttime;
        float StartFrame = Time.time;

        while (true)
        {


            if (Time.time - StartFrame > desttime - 0.5f) break;

            if (null == this)
            {
                yield break;
            }

            rigid.velocity = transform.forward * ProjectilSpeed;


            yield return null;
        }
    }


	public IEnumerator EnemyProjectileDirection(Transform _fireTran)
	{
		transform.position = new Vector3(_fireTran.position.x, 0.4f, _fireTran.position.z);
		// Target must be set before this runs; its forward becomes the flight direction.
		transform.forward = Target.transform.forward;
		
		Rigidbody rigid = GetComponentInChildren<Rigidbody>();
		
		float desttime = GetComponent<DestroyEffect>().Lifttime;
		float StartFrame = Time.time;
		
		while (true) {
			
			
			if(Time.time - StartFrame > desttime - 0.5f) break;
			
			if(null == this) {
				yield break;
			}
			
			rigid.velocity = transform.forward * ProjectilSpeed;
			
			
			yield return null;
		}
	}


	/// <summary>
	/// Same timing as ProjectileDirectionMulty, facing the player's forward with no angle offset.
	/// </summary>
	public IEnumerator ProjectileDirection(Transform _fireTran)
    {
        transform.position = new Vector3(_fireTran.position.x, 0.4f, _fireTran.position.z);
        transform.forward = InGameManager.Instance.playerActor.transform.forward;

        Rigidbody rigid = GetComponentInChildren<Rigidbody>();
		
		float desttime = GetComponent<DestroyEffect>().Lifttime;
		float StartFrame = Time.time;

		while (true) {
			

			if(Time.time - StartFrame > desttime - 0.5f) break;
			
			if(null == this) {
				yield break;
			}
			
			rigid.velocity = transform.forward * ProjectilSpeed;
			

			yield return null;
		}
	}

    /// <summary>
    /// No time limit: the velocity is reapplied for as long as the coroutine keeps running. The
    /// Rigidbody is read from this object itself, not from its children.
    /// </summary>
    public IEnumerator ProjectileLazerDirection(Transform _fireTran)
    {
        transform.position = new Vector3(_fireTran.position.x, 0.4f, _fireTran.position.z);
        transform.forward = InGameManager.Instance.playerActor.transform.forward;

        Rigidbody rigid = GetComponent<Rigidbody>();
		
		while (true) {
			rigid.velocity = transform.forward * ProjectilSpeed;
			
			yield return null;
		}
	}

}
