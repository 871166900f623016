/*
 * Runs the player character's state machine and its timed effects. ChangeState leaves the current
 * state by calling its End method and stopping its Proc coroutine by name, then enters the new
 * state through its Begin method and Proc coroutine. The idle and attack-idle procs poll mana
 * against the skill cost and TargetMovement.bRotate to enter attacking. The attacking proc waits
 * for the attack animation, then returns to attack-idle or none. Condition coroutines move the
 * rigidbody or change stats for a set time and then reset Owner.eCondition. After the die
 * animation, Update fades in the die texture and reports the battle result.
 */
using System.Collections;
using UnityEngine;

public class PlayerStateFSMGeneral : FSMState
{
	/// <summary>
	/// Filled in Start from the same GameObject. ChangeState ignores every call until it is set.
	/// </summary>
	[HideInInspector]
	public PlayerActor Owner;
	[HideInInspector]
	public GameObject CurrentWeaponEffect;
    public Transform ProjectilTran;
    public EffectColliderControl MeleeEffect;
    public Actor ConditionActor;
    /// <summary>
    /// Alpha starts at 0. Update raises it by 0.2 per second until it reaches 0.5, which takes
    /// about 2.5 seconds.
    /// </summary>
    private Color dieColor = new Color(255, 255, 255, 0);
    /// <summary>
    /// Set by DeathingProc after the die animation finishes; while true, Update runs the fade.
    /// </summary>
    private bool bdieDirection = false;
    /// <summary>
    /// Stops a second slow from saving the already halved speed as the original. A new slow during
    /// an active one is ignored rather than extended.
    /// </summary>
    private bool bSlow = false;
	/// <summary>
	/// True while MPTweenAlpha is flashing the MP background; AttackIdleBegin checks it so a second
	/// flash is not started.
	/// </summary>
	[HideInInspector]
	public bool IsMPTween = false;

    public void Start()
    {
		Owner = GetComponent<PlayerActor>();
    }
    public override void StartAi()
    {
    }

    /// <summary>
    /// Proc coroutines are started and stopped by string, so each name must match its method
    /// exactly. A Begin method can call ChangeState again; AttackingBegin does this when mana is
    /// short, which nests a full transition inside this one.
    /// </summary>
    public override void ChangeState(E_FSMState stateWill)
	{
        // Once the player is deathing, every later transition is refused, so death is final.
        if (state == E_FSMState.E_DEATHING)
        {
            return;
        }
		if(null == Owner)
		{
            return;
		}
        prevState = state;			
        switch (state)				
        {
            case E_FSMState.E_IDLE:
				IdleEnd();					
                StopCoroutine("IdleProc");
                break;
			
            case E_FSMState.E_ATTACKING:		   
                AttackingEnd();				
                StopCoroutine("AttackingProc");
                break;
			
            case E_FSMState.E_CONDITION:		
                ConditionEnd();				
                StopCoroutine("ConditionProc");
                break;
			
            case E_FSMState.E_DEATHING:		   
                DeathingEnd();				
                StopCoroutine("DeathingProc");
                break;
            case E_FSMState.E_NONE:		
                break;
            case E_FSMState.E_ATTACK_IDLE:		
                AttackIdleEnd();				
                StopCoroutine("AttackIdleProc");
                break;
            default :					
                break;					
        }							
		
        // The state is assigned before Begin runs, so a nested ChangeState from Begin treats the
        // new state as the one being left.
        state = stateWill;		

        switch (stateWill)			
        {
            case E_FSMState.E_IDLE:			
                IdleBegin();				
                StartCoroutine("IdleProc");
                break;
            case E_FSMState.E_ATTACK_IDLE:			
                AttackIdleBegin();				
                StartCoroutine("AttackIdleProc");
                break;
		
            case E_FSMState.E_ATTACKING:		
                AttackingBegin();				
                StartCoroutine("AttackingProc");
                break;
		
            case E_FSMState.E_CONDITION:		
                ConditionBegin();				
                StartCoroutine("ConditionProc");
                break;
		
            case E_FSMState.E_DEATHING:	
                DeathingBegin();				
                StartCoroutine("DeathingProc");
                break;
			
			// E_NONE, E_MOVE and any other value start nothing. The player stays in that state
			// until something outside calls ChangeState.
			default:			
				break;			
      
            
		}						
	}							



    private void Update()
    {
        if (bdieDirection)
        {
            if (UIManager.Instance.DieTexture.color.a < 0.5f)
            {
                UIManager.Instance.DieText.SetActive(true);
                dieColor.a += Time.deltaTime * 0.2f;
                
                UIManager.Instance.DieTexture.color = dieColor;
            }
            else
            {
                UIManager.Instance.DieTexture.GetComponent<BoxCollider>().enabled = true;
                bdieDirection = false;
                // This point is reached only once, because bdieDirection is cleared first. The
                // kill count is the stage total minus EnemyPathManager's OnceWaveCount.
                BattleStageManager._Finish(new BattleResultDTO() { GetExp = InGameManager.Instance.StageEXP, GetGold = InGameManager.Instance.StageGold, GetKey = InGameManager.Instance.StageKey, Result = 2, KillCount = EnemyPathManager.Instance.StageTotalCount - EnemyPathManager.Instance.OnceWaveCount });
            }
        }
    }
    /// <summary>
    /// Order: notify enemies, hide the controller, show the die texture, reset movement, then enter
    /// deathing. DeathingBegin plays the die animation, and DeathingProc later hands over to the
    /// fade in Update.
    /// </summary>
    public override void DieImmediatly()
	{
        EnemyPathManager.Instance.PlayerDieAction();
        UIManager.Instance.Controller.SetActive(false);
        UIManager.Instance.DieTexture.gameObject.SetActive(true);
       
        TargetMovement.ReSet();
        ChangeState(E_FSMState.E_DEATHING);
    }

    IEnumerator PlayerDieWindow()
    {
        UIManager.Instance.DieTexture.gameObject.SetActive(true);
        UIManager.Instance.DieTexture.color = new Color(255, 255, 255, 0);
        Color dieColor = new Color(255, 255, 255, 0);
            
        while (true)
        {
            Debug.Log( UIManager.Instance.DieTexture.color.a);
            if (UIManager.Instance.DieTexture.color.a < 128)
            {
                dieColor.a += Time.time * 0.1f;

                UIManager.Instance.DieTexture.color = dieColor;

            }
            else
            {

                UIManager.Instance.DieTexture.GetComponent<BoxCollider>().enabled = true;

                yield break;
            }
        }



    }
    /// <summary>
    /// Only waits and then clears the condition; it does not stop the player itself.
    /// </summary>
    public override IEnumerator OnStiffCondition(float DurationTime)
	{
        yield return new WaitForSeconds(DurationTime);
        Owner.eCondition = Gloval.E_CONDITION.NONE;
		
	}

	public override IEnumerator OnPushCondition(float DurationTime,Vector3 Force)
	{
        // Skipped when another force is already moving the player, or when a knockback is active.
        if (Owner.isForce || Owner.eCondition == Gloval.E_CONDITION.E_KNOCKBACK)
        {
            yield break;
        }
        Owner.isForce = true;
        float StartTime = Time.time;
        while (true)
        {
            // Each frame moves by Force times deltaTime times 200. For example, Force (0,0,0.01)
            // at a 0.02 s frame moves 0.04 units.
            Owner.Rigid.MovePosition(transform.position + Force * Time.deltaTime * 200);

			if (Time.time - StartTime > DurationTime)
            {
					
                Owner.eCondition = Gloval.E_CONDITION.NONE;
                Owner.Rigid.MovePosition(transform.position);
                Owner.isForce = false;

          

                break;
            }
			
			yield return 0;
        }

	}

	/// <summary>
	/// Same as the push, but it moves along -Force and is skipped while a pull is already active or
	/// a force is applied.
	/// </summary>
	public override IEnumerator OnPullCondition(float DurationTime,Vector3 Force)
	{
		if(!Owner.isForce && Owner.eCondition!=Gloval.E_CONDITION.E_PULL)
        {
            Owner.isForce = true;
            float StartTime = Time.time;
            while (true)
            {
                Owner.Rigid.MovePosition(transform.position + -Force * Time.deltaTime * 200);
                if (Time.time - StartTime > DurationTime)
                {

                    Owner.eCondition = Gloval.E_CONDITION.NONE;

                    Owner.Rigid.MovePosition(transform.position);
                    Owner.isForce = false;

               

                    break;
                }
                yield return 0;
            }
        }
	}

    public override IEnumerator OnSlowCondition(float DurationTime)
    {
        if (bSlow)
        {
            yield break;
        }
        bSlow = true;
        float StartTime = Time.time;
        // The original speed is saved before halving, so it can be restored exactly. For example,
        // 6 becomes 3 and returns to 6 after DurationTime.
        float OriginSpeed = Owner.Hstatsdto.MoveSpeed;
        Owner.Hstatsdto.MoveSpeed = Owner.Hstatsdto.MoveSpeed / 2;
        while (true)
        {
            if (Time.time - StartTime > DurationTime)
            {

                Owner.eCondition = Gloval.E_CONDITION.NONE;
                Owner.Hstatsdto.MoveSpeed = OriginSpeed;
                bSlow = false;

                break;
            }
            yield return 0;
        }

    }

    /// <summary>
    /// Deals Damage roughly once per second for five seconds. Each tick comes just after one second
    /// since the last, and the end check runs first, so at most four ticks land. For example,
    /// Damage 10 costs up to 40 life.
    /// </summary>
    public override IEnumerator OnPoision(float Damage)
    {
        float StartTime = Time.time;
        float CurrentTime = Time.time;
        float DamageInterval = 1.0f;
        while (true)
        {
            if (Time.time - StartTime > 5.0f)
            {
                Owner.eCondition = Gloval.E_CONDITION.NONE;
                break;
            }
            if (Time.time - CurrentTime > DamageInterval)
            {
                CurrentTime = Time.time;
                Owner.CurrentLifePoint -= Damage;
            }
            yield return null;
        }
    }

	public void RivivalImmediatly()
	{
	}



    /// <summary>
    /// The effect is parented at local zero and faces the player's forward, so it follows the
    /// player. Its EffectColliderControl is stored in the MeleeEffect field, which the local
    /// variable shadows, hence the this.
    /// </summary>
    public void CreateMeleeSkillEffect()
    {

        GameObject MeleeEffect = GameObject.Instantiate(Owner.skillProperty.FireEffect);
        MeleeEffect.transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
        MeleeEffect.transform.parent = transform;
        MeleeEffect.transform.localPosition = Vector3.zero;
        MeleeEffect.transform.forward = transform.forward;

        this.MeleeEffect = MeleeEffect.GetComponent<EffectColliderControl>();
    }

    /// <summary>
    /// Unlike the melee version, the effect is not parented, so it stays where it was spawned.
    /// </summary>
    public void CreateWeaponEffect()
    {
        GameObject MeleeEffect = GameObject.Instantiate(Owner.skillProperty.FireEffect);
        MeleeEffect.transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
        MeleeEffect.transform.forward = transform.forward;

        this.MeleeEffect = MeleeEffect.GetComponent<EffectColliderControl>();
    }
    public void CreateProjectileEffect()
    {
        GameObject ProjectileEffect = null;
        switch (Owner.ESkillStyle)
        {


            case Gloval.E_SKILL_STYLE.STYLE_DIRECTION:

                // Spawns ProjectilDamageCount projectiles; a count of 0 spawns none. Parenting to
                // SkillEffStartPos and then unparenting copies that point's position and rotation
                // onto each projectile.
                for (int i = 0; i < Owner.ProjectilDamageCount; i++)
                {
                    ProjectileEffect = GameObject.Instantiate(Owner.skillProperty.FireEffect);
                    ProjectileEffect.transform.parent = Owner.SkillEffStartPos;
                    ProjectileEffect.transform.localPosition = Vector3.zero;
                    ProjectileEffect.transform.localRotation = Quaternion.identity;
                    ProjectileEffect.transform.parent = null;
                    ProjectileEffect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_DIRECTION;
                    StartCoroutine(ProjectileEffect.GetComponent<Projectile>().ProjectileDirectionMulty(Owner.SkillEffStartPos.position, DirectionMultyEuler(i)));
                }
       
             
                break;
            case Gloval.E_SKILL_STYLE.STYLE_SPLASH:
                // A single projectile spawned at the player's position, carrying the skill's
                // damage effect.
                ProjectileEffect = GameObject.Instantiate(Owner.skillProperty.FireEffect);
                ProjectileEffect.transform.position = transform.position;
                ProjectileEffect.GetComponent<Projectile>().DamageEffect = Owner.skillProperty.SkillDamageEffect;
                ProjectileEffect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_SPLASH;
                StartCoroutine(ProjectileEffect.GetComponent<Projectile>().ProjectileDirection(Owner.SkillEffStartPos));
                break;
            case Gloval.E_SKILL_STYLE.STYLE_CHAIN:

                // ProjectilChain looks up the nearest enemy again itself, so the target passed
                // here is replaced.
                GameObject TargetObj = EnemyPathManager.Instance.AngelNearEnemy(gameObject);
                StartCoroutine(ProjectilChain(Owner.SkillEffStartPos,TargetObj));


               

                break;
            case Gloval.E_SKILL_STYLE.STYLE_GUIDE:
                for (int i = 0; i < Owner.ProjectilDamageCount; i++)
                {
                    ProjectileEffect = GameObject.Instantiate(Owner.skillProperty.FireEffect);
                    ProjectileEffect.transform.parent = Owner.SkillEffStartPos;
                    ProjectileEffect.transform.localPosition = Vector3.zero;
                    ProjectileEffect.transform.localRotation = Quaternion.identity;
                    ProjectileEffect.transform.parent = null;
                    ProjectileEffect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_GUIDE;
                    // This coroutine runs on the projectile's own component, while the direction
                    // case runs its coroutine on this component.
                    ProjectileEffect.GetComponent<Projectile>().StartCoroutine("ProjectileGuide", DirectionMultyEuler(i));
                }
        
                              
                break;
            case Gloval.E_SKILL_STYLE.STYLE_LAZER:

                // The laser reuses the FireEffect object itself and only toggles it active.
                // AttackingBegin and AttackingProc switch it off again.
                Owner.skillProperty.FireEffect.SetActive(true);
                Owner.skillProperty.FireEffect.transform.forward = transform.forward;
            

                break;
            case Gloval.E_SKILL_STYLE.STYLE_MELEE:
            {

                break;
            }
             

        }

    }



    /// <summary>
    /// Completes in a single call without waiting a frame. It spawns nothing when the player's
    /// projectile count is 0.
    /// </summary>
    public IEnumerator ProjectilChain(Transform _Tran,GameObject _Target)
    {
        if (InGameManager.Instance.playerActor.ProjectilDamageCount == 0)
        {
            yield break;
        }
        _Target = EnemyPathManager.Instance.AngelNearEnemy(gameObject);
        SphereCollider coll = null;
        float Dist = 0;
        GameObject electronic = GameObject.Instantiate(Owner.skillProperty.FireEffect);
        electronic.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_CHAIN;
        coll = electronic.GetComponentInChildren<SphereCollider>();

        electronic.transform.position = new Vector3(_Tran.position.x, 0.2f, _Tran.position.z);
        if (null != _Target)
        {
            Dist = Vector3.Distance(_Target.transform.position, _Tran.position);
            // For a target closer than 4.5, the beam is stretched along z to the exact distance
            // and then flattened to yaw and roll, so it stays level.
            if (Dist < 4.5f)
            {
                
                electronic.transform.localScale = new Vector3(1, 1, Dist);
                electronic.transform.forward = (_Target.transform.position - _Tran.position).normalized;
                electronic.transform.rotation = Quaternion.Euler(0, electronic.transform.eulerAngles.y, electronic.transform.eulerAngles.z);
            }
            else
            {
                // Farther or missing targets get a fixed beam along the player's forward: Dist 45,
                // so z scale 4.5.
                Dist = 45.0f;
                electronic.transform.forward = transform.forward;
                electronic.transform.localScale = new Vector3(1, 1, Dist / 10);
            }


        }
        else 
        {
            Dist = 45.0f;
            electronic.transform.forward = transform.forward;
            electronic.transform.localScale = new Vector3(1,1, Dist/10);
 
        }
          // The sphere radius shrinks as Dist grows. Dist 3 divides it by 1.5, and Dist 45 divides
          // it by 22.5.
          coll.radius = coll.radius / (Dist/2);

        yield break;
    }
    /// <summary>
    /// DistPos is captured once, so the goal is the start point plus the current Owner.SkillMovePos
    /// offset, with y set to 0. The Lerp closes a fraction of the remaining gap each frame: speed
    /// 10 at a 0.02 s frame closes 20%. The player faces SkillMovePos, and this is refreshed if it
    /// changes. After Duration, MeleeDirection is cleared.
    /// </summary>
    public IEnumerator MeleeSkillMove(float Duration,float _Speed)
    {
        Vector3 DistPos = transform.position;
        float MoveStartFrame = Time.time;
        TargetMovement.MeleeOriginPos = Owner.SkillMovePos;
        while (true)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(DistPos.x + Owner.SkillMovePos.x, 0, DistPos.z + Owner.SkillMovePos.z), Time.deltaTime * _Speed);
            if (TargetMovement.MeleeOriginPos != Owner.SkillMovePos)
            {
                TargetMovement.MeleeOriginPos = Owner.SkillMovePos;
                
           
            }
            transform.forward = TargetMovement.MeleeOriginPos;
            if (Time.time - MoveStartFrame >= Duration)
            {
                TargetMovement.MeleeDirection = false;

                yield break;



            }
            yield return null;
        }
    }

    /// <summary>
    /// Starts the ping-pong flash only once, the first frame mana is below the skill cost. When
    /// mana reaches the cost, it resets the sprite color, disables the tween, clears IsMPTween and
    /// ends.
    /// </summary>
    public IEnumerator MPTweenAlpha()
    {
        bool bOnce = false;
 

        while (true)
        {
  
      
           

            if (bOnce == false)
            {
                if (Owner.CurrentManaPoint < Owner.Hstatsdto.SkillCost)
                {
                    IsMPTween = true;
                    bOnce = true;
                    Owner.TweenalplaMPBG.style = UITweener.Style.PingPong;
                    Owner.TweenalplaMPBG.ResetToBeginning();
                    Owner.TweenalplaMPBG.PlayForward();
                }
            }


          


          
            if (Owner.CurrentManaPoint >= Owner.Hstatsdto.SkillCost)
            {
                Owner.TweenalplaMPBG.GetComponent<UISprite>().color = new Color(255,255,255,255);
                Owner.TweenalplaMPBG.enabled = false;
                IsMPTween = false;
                break;
            }


            yield return null;
        }
    }

    #region STATE_PROC_PART

    void AttackIdleBegin()
    {

        // When mana is short and no flash is running: at tutorial value 4008 it advances the
        // tutorial and shows its dialog, then starts the MP flash.
        if (Owner.CurrentManaPoint < Owner.Hstatsdto.SkillCost && IsMPTween == false)
        {
            if(GameManager.Instance.playerActor.Profile.tutorial == 4008)
            {
                GameManager.Instance.playerActor.Profile.tutorial = 4009;
                GameManager.Instance.DataTutorial._set(4013);
                UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
                UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
            }
            StartCoroutine(MPTweenAlpha());
        }




        // Crossfades only when the clip is not already playing, so a running run or idle loop is
        // not restarted.
        if (TargetMovement.bMove)
        {
			if(! Owner.anim.IsPlaying(Owner.RunAnimation.name))
			{
				Owner.anim.CrossFade(Owner.RunAnimation.name);
			}
      
        }
        else
        {
			if(!Owner.anim.IsPlaying (Owner.IdleAnimation.name))
			{
				Owner.anim.CrossFade(Owner.IdleAnimation.name);
			}
          

        }

    }

    /// <summary>
    /// Checked every frame. It attacks when mana covers the cost while rotating, and drops to idle
    /// when rotation stops. Otherwise, for example while aiming with too little mana, it keeps
    /// waiting.
    /// </summary>
    IEnumerator AttackIdleProc()
    {
        while (true)
        {

            if (Owner.CurrentManaPoint >= Owner.Hstatsdto.SkillCost && TargetMovement.bRotate)
            {

                TargetMovement.bAttacking = true;
                ChangeState(E_FSMState.E_ATTACKING);
                yield break;
            }
            else if (TargetMovement.bRotate == false)
            {

                ChangeState(E_FSMState.E_IDLE);
                yield break;
            }
            yield return null;
        }
    }

    void AttackIdleEnd()
    {

    }

    void AttackingBegin()
    {
        
        // Short on mana: turns the laser off and switches to attack idle through a nested
        // ChangeState.
        if (Owner.CurrentManaPoint < Owner.Hstatsdto.SkillCost)
        {
            if (Owner.ESkillStyle == Gloval.E_SKILL_STYLE.STYLE_LAZER)
            {
                Owner.skillProperty.FireEffect.SetActive(false);
            }
            ChangeState(E_FSMState.E_ATTACK_IDLE);
            return;
        }
        

        // Only true when a proc set bAttacking before switching; otherwise CurrentATKAnimation
        // keeps its previous clip.
        if (TargetMovement.bAttacking)
        {
            CurrentATKAnimation = Owner.SkillAnimation;
          // The laser is not charged here. Other styles pay SkillCost, or half of ManaMax at
          // tutorial value 4008. MP recovery then starts unless it is already running.
          if(Owner.ESkillStyle != Gloval.E_SKILL_STYLE.STYLE_LAZER)
            {
                if (Owner.Profile.tutorial != 4008)
                {
                    Owner.CurrentManaPoint -= Owner.Hstatsdto.SkillCost;
                }
                else
                {
                    Owner.CurrentManaPoint -= Owner.Hstatsdto.ManaMax / 2;

                }
                Owner.GetMP();

                if(Owner.isMpRecovery == false)
                {
                    Owner.StartCoroutine(Owner.RecoveryMP());
                }
            }

            // CreateProjectileEffect and ProjectilChain read this count.
            Owner.ProjectilDamageCount = Owner.skillProperty.DamageEffectCount;
        



        }

    }

    /// <summary>
    /// Waits the length of the attack clip, then clears bAttacking. If rotation has stopped, it
    /// turns the laser off, plays idle when not moving and goes to E_NONE; otherwise it returns to
    /// attack idle so mana is checked again.
    /// </summary>
    IEnumerator AttackingProc()
    {
        float AttackStartFrame = 0.0f;
        Owner.anim.CrossFade(CurrentATKAnimation.name);
        AttackStartFrame = Time.time;
        while (true)
        {
            if (Time.time - AttackStartFrame >= CurrentATKAnimation.length)
            {
                TargetMovement.bAttacking = false;
             
               
                 if (TargetMovement.bRotate == false)
                {
              
                    if (Owner.ESkillStyle == Gloval.E_SKILL_STYLE.STYLE_LAZER)
                    {
                        Owner.skillProperty.FireEffect.SetActive(false);
                    }
                    if (TargetMovement.bMove == false)
                    {
                       
                        Owner.anim.CrossFade(Owner.IdleAnimation.name);

                    }
                    ChangeState(E_FSMState.E_NONE);
                    yield break;
                }
                else
                {
                    ChangeState(E_FSMState.E_ATTACK_IDLE);
                    yield break;
               
                }

            }
            yield return null;
        }
    }
    void AttackingEnd()
    {

    }
    void ConditionBegin()
    {
    }

    /// <summary>
    /// ConditionActor must be set before entering this state; its ConditionDuration serves as time,
    /// force or damage depending on the case. Each branch that finishes normally goes to E_MOVE.
    /// </summary>
    IEnumerator ConditionProc()
    {
        switch (ConditionActor.eCondition)
        {
            case Gloval.E_CONDITION.E_STIFF:
                // Kinematic freezes the rigidbody for the whole duration.
                Owner.Rigid.isKinematic = true;

                yield return new WaitForSeconds(ConditionActor.ConditionDuration);
                Owner.Rigid.isKinematic = false;
                Owner.eCondition = Gloval.E_CONDITION.NONE;
                Owner.IsCondition = false;
                ChangeState(E_FSMState.E_MOVE);
				yield break;
       
            case Gloval.E_CONDITION.E_KNOCKBACK:
                {
                    if (Owner.isForce || Owner.eCondition == Gloval.E_CONDITION.E_KNOCKBACK)
                    {
                        yield break;
                    }



                    // The capsule becomes a trigger for 0.2 s while force pushes the player, then
                    // it is made solid again.
                    Owner.CollCapsule.isTrigger = true;

                    Owner.isForce = true;  
                    float _DelayTime = Time.time;
                    while (true)
                    {
                        if(Time.time - _DelayTime > 0.2f)
                        {
                            Owner.Rigid.velocity = Vector3.zero;
                            Owner.Rigid.angularVelocity = Vector3.zero;
                            Owner.Rigid.position = transform.position;
                            Owner.Rigid.rotation = transform.rotation;
                            Owner.Rigid.Sleep();
                            Owner.CollCapsule.isTrigger = false;
                            Owner.eCondition = Gloval.E_CONDITION.NONE;
                            Owner.isForce = false;

                           
                            Owner.IsCondition = false;

                            ChangeState(E_FSMState.E_MOVE);
							yield break;
                        }
                       
                        // Adds ConditionDuration as a velocity change every frame. At 0.5 and
                        // about ten frames in 0.2 s, the speed builds up to roughly 5.
                        Owner.Rigid.AddForce(-transform.forward * ConditionActor.ConditionDuration, ForceMode.VelocityChange);

                        yield return 0;



                    }
                    
                }
            

            case Gloval.E_CONDITION.E_DOT:
                // ConditionDuration is passed as per-second poison damage; the state moves on
                // right away while the poison runs separately.
                StartCoroutine(OnPoision(ConditionActor.ConditionDuration));
                ChangeState(E_FSMState.E_MOVE);
                yield break;
            case Gloval.E_CONDITION.E_PULL:
                if (Owner.isForce || Owner.eCondition == Gloval.E_CONDITION.E_PULL)
                {
                    yield break;
                }
                Owner.CollCapsule.isTrigger = true;

                Owner.isForce = true;
                float _PULLDelayTime = Time.time;
                while (true)
                {
               
                    if(Time.time - _PULLDelayTime > 0.2f)
                    {
                        Owner.Rigid.velocity = Vector3.zero;
                        Owner.Rigid.angularVelocity = Vector3.zero;
                        Owner.Rigid.position = transform.position;
                        Owner.Rigid.rotation = transform.rotation;
                        Owner.Rigid.Sleep();
                        Owner.CollCapsule.isTrigger = false;
                        Owner.eCondition = Gloval.E_CONDITION.NONE;
                        Owner.isForce = false;

                   
                        Owner.IsCondition = false;

                        ChangeState(E_FSMState.E_MOVE);
						yield break;
                    }
                    // Mirrors the knockback, but pushes along the player's forward instead of
                    // backward.
                    Owner.Rigid.AddForce(transform.forward * ConditionActor.ConditionDuration, ForceMode.VelocityChange);

                    yield return null;

           

                }

            case Gloval.E_CONDITION.E_SLOW:
                // The slow runs as its own coroutine, so the state returns to E_MOVE immediately.
                StartCoroutine(OnSlowCondition(ConditionActor.ConditionDuration));
                ChangeState(E_FSMState.E_MOVE);
                yield break;
            default:
                yield break;
        }
    }
    void ConditionEnd()
    {
    }
    void DeathingBegin()
    {
     
		if(!Owner.anim.IsPlaying(Owner.DieAnimation.name))
		{
			Owner.anim.CrossFade(Owner.DieAnimation.name);
		}
     

    }

    /// <summary>
    /// After the die clip's length, this sets bdieDirection so Update starts the fade.
    /// </summary>
    IEnumerator DeathingProc()
    {
        float DieStartFrame = Time.time;
        while (true)
        {
            if (Time.time - DieStartFrame >= Owner.DieAnimation.length)
            {
                bdieDirection = true;
                yield break;



            }
            yield return null;
        }
    }

    void DeathingEnd()
    {

    }

    /// <summary>
    /// Unlike AttackIdleBegin, it crossfades even if the clip is already playing.
    /// </summary>
    void IdleBegin()
    {

        if (TargetMovement.bMove == false)
        {
           
            Owner.anim.CrossFade(Owner.IdleAnimation.name);
        }
        else
        {
      
            Owner.anim.CrossFade(Owner.RunAnimation.name);
        }

    }

    /// <summary>
    /// Leaves idle only for attacking; there is no path back to attack idle from here.
    /// </summary>
    IEnumerator IdleProc()
    {
        while (true)
        {

            if (Owner.CurrentManaPoint >= Owner.Hstatsdto.SkillCost && TargetMovement.bRotate)
            {

                TargetMovement.bAttacking = true;
                ChangeState(E_FSMState.E_ATTACKING);
                yield break;
            }


            yield return null;
        }
    }

    void IdleEnd()
    {

    }



    #endregion
}
