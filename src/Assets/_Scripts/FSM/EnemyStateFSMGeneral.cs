/*
 * Drives one enemy's behaviour as a coroutine state machine. StartAi binds the enemy actor and the
 * player target, then enters idle. ChangeState runs the old state's End hook and stops its
 * coroutine by name, then sets the new state and starts its Begin hook and coroutine. Idle chooses
 * move, dash or attack from the distance to the player, and the state coroutines hand control to
 * one another. Attack pacing and dash bursts rely on bAttack, bAtkDelay, AtkDelayTime,
 * DashStartTime and FSMDashSpeed, which the states and Update share. The condition coroutines and
 * DieImmediatly handle hits, wave counting and stage clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// state, prevState, TargetPlayer and isStartAi are read and written here but are not declared in
/// this class; they come from FSMState.
/// </summary>
public class EnemyStateFSMGeneral : FSMState
{
	/// <summary>
	/// Set by StartAi. While it is null, ChangeState ignores every request.
	/// </summary>
	[HideInInspector]
    public EnemyActor EnemyOwner;

	/// <summary>
	/// Set true when a swing's animation starts in AttakcingProc. It is cleared once
	/// BasicWeaponAnimation's length has passed (worker and dash types), when a dash enemy leaves
	/// range, or by Update when the attack delay ends.
	/// </summary>
	[HideInInspector]
    public bool bAttack = false;

	/// <summary>
	/// Start of the current swing; compared against BasicWeaponAnimation.length to decide when the
	/// swing is over.
	/// </summary>
	[HideInInspector]
    public float AttackStartTime;

	/// <summary>
	/// OnPullCondition ends its pull early once the enemy is within 0.5 units of this point.
	/// </summary>
	public Vector3 ConditioPullPos = Vector3.zero;

	public float Distance;
    /// <summary>
    /// Stamped when AttackIdleProc starts. Update measures the 3 second attack delay from this
    /// time.
    /// </summary>
    public float AtkDelayTime;

    /// <summary>
    /// Zero means no dash burst is running and the next dash or attack frame starts one. Otherwise
    /// it holds the start of the burst, or the start of the cooldown that follows it.
    /// </summary>
    public float DashStartTime;

    public float ConditionDuration;
    /// <summary>
    /// Filled by DeathingBegin from the death particle system; DeathingProc destroys the enemy
    /// after this many seconds.
    /// </summary>
    public float DieEffectDuration;

	public float AttackRange = 1.0f;
    /// <summary>
    /// True means the enemy may start an attack. A finished ranged attack sets it false,
    /// AttackIdleProc waits for it, and Update sets it back.
    /// </summary>
    public bool bAtkDelay = true;
    /// <summary>
    /// Example: a burst starts at t=10 at OriginDashSpeed. At t=12 the speed drops to 1 and
    /// DashStartTime becomes 12. DashCoolTime zeroes it at t=17, so the next dash frame starts a
    /// new burst.
    /// </summary>
    public readonly float DashDuration = 2.0f;
    public readonly float DashInterval = 5.0f;

    /// <summary>
    /// Multiplier on MoveSpeed while dashing. It equals OriginDashSpeed during a burst and 1 during
    /// the cooldown.
    /// </summary>
    public float FSMDashSpeed = 1.0f;
    public float ActiveDashRange = 4.0f;

    /// <summary>
    /// Runs every frame, independently of the state coroutines.
    /// </summary>
    void Update()
    {
        // Example: a ranged swing ends and attack idle begins at t=20. From t=23 attacks are
        // allowed again, and AttackIdleProc switches to attacking on its next frame.
        if( bAtkDelay == false && Time.time - AtkDelayTime >= 3f ) {
            bAtkDelay = true;
            bAttack = false;
        }
    }

    /// <summary>
    /// Must run before any state change, because ChangeState refuses to act while EnemyOwner is
    /// null.
    /// </summary>
    public override void StartAi()
    {
        isStartAi = true;
        EnemyOwner = GetComponent<EnemyActor>();
        TargetPlayer = InGameManager.Instance.playerActor;
        // Idle is the entry state; IdleProc decides the first real state on its first frame.
        ChangeState(E_FSMState.E_IDLE);
    }

    public override void ChangeState(E_FSMState stateWill)
    {
        // Deathing is terminal: once in it, no further transitions happen, so DeathingProc is
        // never stopped.
        if( state == E_FSMState.E_DEATHING || null == EnemyOwner)
            return;

        // IdleProc reads prevState to tell whether idle was reached from a condition.
        prevState = state;

        // StopCoroutine with a string only stops coroutines that were started with the string
        // overload. OnPoision, OnSlowCondition and DashCoolTime are started from an IEnumerator,
        // so they keep running across transitions.
        switch( state ) {
            case E_FSMState.E_IDLE: {
                    IdleEnd();
                    StopCoroutine("IdleProc");
                    break;
                }
            case E_FSMState.E_MOVE: {
                    MoveEnd();
                    StopCoroutine("MoveProc");
                    break;
                }
            case E_FSMState.E_SEARCH: {
                    SearchEnd();
                    StopCoroutine("MoveProc");
                    break;
                }
            case E_FSMState.E_ATTACK_IDLE: {
                    AttackIdleEnd();
                    StopCoroutine("AttackIdleProc");
                    break;
                }
            case E_FSMState.E_ATTACKING: {
                    AttackingEnd();
                    StopCoroutine("AttakcingProc");
                    break;
                }
            case E_FSMState.E_CONDITION: {
                    ConditionEnd();
                    StopCoroutine("ConditionProc");
                    break;
                }
            case E_FSMState.E_DEATHING: {
                    DeathingEnd();
                    StopCoroutine("DeathingProc");
                    break;
                }
            case E_FSMState.E_ENEMY_DASH:
                {
                    DashEnd();
                    StopCoroutine("DashProc");
                    break;
                }
            default:
                break;
        }
        // The new state is assigned before the Begin hook and coroutine start. A coroutine runs up
        // to its first yield inside StartCoroutine, so IdleProc can call ChangeState at once, and
        // it needs state to already read E_IDLE for the right End hook and stop to run.
        state = stateWill;

        // A state without a case here, such as E_SEARCH, is recorded but starts no hook and no
        // coroutine.
        switch( stateWill ) {
            case E_FSMState.E_IDLE: {
                    IdleBegin();
                    StartCoroutine("IdleProc");
                    break;
                }
            case E_FSMState.E_MOVE: {
                    MoveBegin();
                    StartCoroutine("MoveProc");
                    break;
                }
            case E_FSMState.E_ATTACK_IDLE: {
                    AttackIdleBegin();
                    StartCoroutine("AttackIdleProc");
                    break;
                }
            case E_FSMState.E_ATTACKING: {
                    AttackingBegin();
                    StartCoroutine("AttakcingProc");
                    break;
                }
            case E_FSMState.E_CONDITION: {
                    ConditionBegin();
                    StartCoroutine("ConditionProc");
                    break;
                }
            case E_FSMState.E_DEATHING: {
                    DeathingBegin();
                    StartCoroutine("DeathingProc");
                    break;
                }
            case E_FSMState.E_ENEMY_DASH: {
                    DashBegin();
                    StartCoroutine("DashProc");
                    break;
                }
            default:
                break;
        }
    }
	
	/// <summary>
	/// Removes the enemy from the path manager and from the player's hit list, and counts down the
	/// wave. When the count reaches zero it finishes the stage. It then spawns the death effect and
	/// destroys the enemy.
	/// </summary>
	public override void DieImmediatly()
    {
        EnemyPathManager.Instance.RemoveEnemy(this.gameObject);

        // The match is made by name, but Remove is given this enemy's own GameObject reference.
        if (InGameManager.Instance.playerActor.listHitenemys.Exists(x => x.name == EnemyOwner.name))
        {
            InGameManager.Instance.playerActor.listHitenemys.Remove(EnemyOwner.gameObject);
        }

        // Each call lowers the count by one, so the last enemy of a wave takes it to zero.
        EnemyPathManager.Instance.OnceWaveCount--;

        // With no target player, the clear branch reports only Result = 1 without rewards, and the
        // enemy dies without scattering drop items.
        if ( null == TargetPlayer)
        {
            Debug.Log("Player Actor  :: " + InGameManager.Instance.playerActor.name);
            Debug.Log("me me  :: " + transform.name);
            Debug.Log("Why Player Empty!!!");

            if (EnemyPathManager.Instance.OnceWaveCount <= 0)
            {
                Debug.Log("Stage Enemy Total  Count  :: " + EnemyPathManager.Instance.OnceWaveCount);

                // Only the height of StageCleartran changes, to 0.3; x and z stay as they were.
                InGameManager.Instance.StageCleartran.position = new Vector3(InGameManager.Instance.StageCleartran.position.x, 0.3f, InGameManager.Instance.StageCleartran.position.z);

                EnemyPathManager.Instance.DicEnemySpawnPos.Clear();

                BattleResultDTO _resultdto = new BattleResultDTO();

                _resultdto.Result = 1;

                InGameManager.Instance.playerActor.Navigator.SetActive(true);

                BattleStageManager._Finish(_resultdto);

                Dictionary<int, IProfileDTO> dicData = InvenProfileManager._getList();

                IProfileDTO _profiledto = InvenProfileManager._getOne(dicData, 0);

                InGameManager.Instance.playerActor.Profile = _profiledto;
            }


            GameObject dieEffect = Instantiate(EnemyOwner.DieEffect);

            dieEffect.transform.position = transform.position;

            Destroy(this.gameObject);

            return;
        }

        if( EnemyPathManager.Instance.OnceWaveCount <= 0 ) {
            InGameManager.Instance.StageCleartran.position = new Vector3(InGameManager.Instance.StageCleartran.position.x, 0.3f, InGameManager.Instance.StageCleartran.position.z);

            EnemyPathManager.Instance.DicEnemySpawnPos.Clear();

            BattleResultDTO _resultdto = new BattleResultDTO();

            _resultdto.GetExp = InGameManager.Instance.StageEXP;
            _resultdto.GetGold = InGameManager.Instance.StageGold;
            _resultdto.GetKey = InGameManager.Instance.StageKey;
            _resultdto.Result = 1;
            // Example: StageTotalCount 12 and OnceWaveCount 0 give KillCount 12.
            _resultdto.KillCount = EnemyPathManager.Instance.StageTotalCount - EnemyPathManager.Instance.OnceWaveCount;

            TargetPlayer.Navigator.SetActive(true);

            BattleStageManager._Finish(_resultdto);

            // The inventory profile stored under key 0 is given to the player after the battle is
            // finished.
            Dictionary<int, IProfileDTO> dicData = InvenProfileManager._getList();

            IProfileDTO _profiledto = InvenProfileManager._getOne(dicData, 0);

            TargetPlayer.Profile = _profiledto;
        }

        // Ready Die Logic and Die Effect!!!
        Vector3 RandomPos = Vector3.zero;

        // Each drop item appears at a random spot up to 1.5 units away horizontally, placed at
        // height 0.15, and plays its AudioSource.
        for (int i = 0; i < EnemyOwner.listDropItem.Count; i++)
        {
            EnemyOwner.listDropItem[i].SetActive(true);
            RandomPos = transform.position + UnityEngine.Random.insideUnitSphere * 1.5f;
            RandomPos = new Vector3(RandomPos.x, 0.15f, RandomPos.z);

            EnemyOwner.listDropItem[i].transform.position = RandomPos;
            EnemyOwner.listDropItem[i].GetComponent<AudioSource>().Play();
        }

        GameObject DieEffect = Instantiate(EnemyOwner.DieEffect);

        DieEffect.transform.position = transform.position;

        Destroy(this.gameObject);
    }
	
    /// <summary>
    /// The enemy stays kinematic for DurationTime seconds, so physics forces do not move it.
    /// Afterwards its condition is cleared and it goes back to moving.
    /// </summary>
    public override IEnumerator OnStiffCondition(float DurationTime)
    {
        EnemyOwner.Rigid.isKinematic = true;

        yield return new WaitForSeconds(DurationTime);

        EnemyOwner.Rigid.isKinematic = false;
        EnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
        ChangeState(E_FSMState.E_MOVE);
    }
	
    public override IEnumerator OnPushCondition(float DurationTime, Vector3 Force)
    {
        // A push is refused while another force is being applied or a knockback is already set.
        if (EnemyOwner.isForce || EnemyOwner.eCondition == Gloval.E_CONDITION.E_KNOCKBACK)
            yield break;

        // The capsule becomes a trigger so the pushed body does not collide physically; it is
        // restored when the push ends.
        EnemyOwner.CollCapsule.isTrigger = true;

        EnemyOwner.isForce = true;
        float _DelayTime = Time.time;

        while ( true)
        {
            // For 0.2 seconds, each frame adds an impulse of size DurationTime backwards. The
            // enemy turns to face the player each frame, so backwards points away from the player.
            if ( (Time.time - _DelayTime) <= 0.2f)
            {
                EnemyOwner.Rigid.AddForce((-transform.forward) * DurationTime, ForceMode.Impulse);
                transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                yield return 0;
            }
            else
            {
                // Stops all motion and puts the rigidbody to sleep so the impulses stop carrying
                // it, then restores the collider and flags before moving again.
                EnemyOwner.Rigid.velocity = Vector3.zero;
                EnemyOwner.Rigid.angularVelocity = Vector3.zero;
                EnemyOwner.Rigid.position = transform.position;
                EnemyOwner.Rigid.rotation = transform.rotation;
                EnemyOwner.Rigid.Sleep();

                EnemyOwner.CollCapsule.isTrigger = false;
                EnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
                EnemyOwner.isForce = false;

                ChangeState(E_FSMState.E_MOVE);
                break;
            }
        }
    }
	
    public override IEnumerator OnPullCondition(float DurationTime, Vector3 Force)
    {
        // A pull is refused while another force is being applied or a pull is already set.
        if (EnemyOwner.isForce || EnemyOwner.eCondition == Gloval.E_CONDITION.E_PULL)
            yield break;

        EnemyOwner.CollCapsule.isTrigger = true;

        EnemyOwner.isForce = true;
        float _DelayTime = Time.time;

        // The impulse size is always 3, whatever duration is passed in.
        DurationTime = 3;

        while (true)
        {
            // The pull lasts at most 0.2 seconds and ends early once within 0.5 units of
            // ConditioPullPos.
            if ((Time.time - _DelayTime) <= 0.2f && Vector3.Distance(transform.position, ConditioPullPos) > 0.5f)
            {
                EnemyOwner.Rigid.AddForce((transform.forward) * DurationTime, ForceMode.Impulse);
                transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                yield return 0;
            }
            else
            {
                EnemyOwner.Rigid.velocity = Vector3.zero;
                EnemyOwner.Rigid.angularVelocity = Vector3.zero;
                EnemyOwner.Rigid.position = transform.position;
                EnemyOwner.Rigid.rotation = transform.rotation;
                EnemyOwner.Rigid.Sleep();

                EnemyOwner.CollCapsule.isTrigger = false;
                EnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
                EnemyOwner.isForce = false;

                ChangeState(E_FSMState.E_MOVE);
                break;
            }
        }
    }
	
    public override IEnumerator OnSlowCondition(float DurationTime)
    {
        // Example: MoveSpeed 4 drops to 2 for DurationTime seconds and then returns to 4. The
        // restore writes back the saved value, which replaces any speed change made during the
        // slow.
        float OriginSpeed = EnemyOwner.EstateDto.MoveSpeed;

        EnemyOwner.EstateDto.MoveSpeed = EnemyOwner.EstateDto.MoveSpeed * 0.5f;

        float StartTime = Time.time;
        while (true)
        {
            if( Time.time - StartTime > DurationTime){
                EnemyOwner.EstateDto.MoveSpeed = OriginSpeed;
                EnemyOwner.IsCondition = false;
                break;
            }

            yield return null;
        }
    }
    /// <summary>
    /// Deals Damage roughly every second for 10 seconds. A tick fires only when strictly more than
    /// 1 second has passed, so about nine or ten ticks land.
    /// </summary>
    public override IEnumerator OnPoision(float Damage)
    {
        float CurrentTime = Time.time;

        float StartTime = Time.time;
        float DamageInterval = 1f;

        while (true)
        {
            if (Time.time - StartTime > 10f)
            {
                EnemyOwner.IsCondition = false;
                break;
            }

            if (Time.time - CurrentTime > DamageInterval)
            {
                CurrentTime = Time.time;

                EnemyOwner.CurrentLifePoint -= Damage;

                EnemyOwner.IsCondition = false;

                // Both colliders are disabled and IsDead is set before DieImmediatly, so the dying
                // enemy takes no further hits.
                if (EnemyOwner.CurrentLifePoint <= 0)
                {
                    EnemyOwner.CollCapsule.enabled = false;
                    GetComponentInChildren<EnemyBodyCollider>().GetComponent<SphereCollider>().enabled = false;
                    EnemyOwner.IsDead = true;
                    DieImmediatly();
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Only mid-range and long-range types fire. The projectile spawns at the enemy, gets this
    /// enemy as Target, and its direction coroutine runs on this component rather than on the
    /// projectile's.
    /// </summary>
    public void CreateProjectileEffect()
    {
        GameObject EnemyProjectile = null;
        if (EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_MIDRANGE || EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_LONGRANGE ) {
            EnemyProjectile = Instantiate(EnemyOwner.EnemyProjectile);
            EnemyProjectile.transform.position = transform.position;
            EnemyProjectile.GetComponent<Projectile>().Target = this.gameObject;
            StartCoroutine(EnemyProjectile.GetComponent<Projectile>().EnemyProjectileDirection(transform));
        }
    }

    /// <summary>
    /// Waits until DashInterval seconds have passed since DashStartTime, then zeroes it so the next
    /// dash or attack frame can start a new burst.
    /// </summary>
    public IEnumerator DashCoolTime()
    {
        while( true)
        {
            if( Time.time - DashStartTime >= DashInterval) {
                DashStartTime = 0f;
                break;
            }
            yield return null;
        }
    }

	/// <summary>
	/// Attack idle shows the run animation while it waits.
	/// </summary>
	void AttackIdleBegin()
    {
        if ( EnemyOwner.anim.IsPlaying(EnemyOwner.RunAnimation.name) == false) {
            EnemyOwner.anim.CrossFade(EnemyOwner.RunAnimation.name);
        }
    }
    /// <summary>
    /// AtkDelayTime is restamped on each entry. If bAtkDelay is already true, for example when
    /// arriving from idle after a condition, the switch to attacking happens on the first frame.
    /// </summary>
    IEnumerator AttackIdleProc()
    {
        AtkDelayTime = Time.time;

        while (true)
        {
            // The enemy turns to track the player every frame while it waits.
            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;

            if(bAtkDelay == true) {
                ChangeState(E_FSMState.E_ATTACKING);
            }
            yield return null;
        }
    }
    void AttackIdleEnd()
    {

    }
    void AttackingBegin()
    {
    }
    /// <summary>
    /// This check reads GameManager's player, while the loop reads TargetPlayer. Both early exits
    /// end the coroutine but leave the state at attacking.
    /// </summary>
    IEnumerator AttakcingProc()
    {
        if (GameManager.Instance.playerActor.IsDead == true)
            yield break;

        float Dist = 0f;

        while( true)
        {
            if (TargetPlayer.IsDead == true)
				yield break;
            
            Dist = Vector3.Distance(transform.position, TargetPlayer.transform.position);

            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;

            // Dash enemies do not return to move here; their range check in the switch below sends
            // them to the dash state instead.
            if( Dist > AttackRange && EnemyOwner.EnemyAtkType != Gloval.e_EnemyType.E_DASH)
            {
                ChangeState(E_FSMState.E_MOVE);
                yield break;
            }

            // Each swing starts once, with its animation. bAttack stays set until a branch below
            // clears it.
            if (bAttack == false) {
                bAttack = true;
                AttackStartTime = Time.time;
                if (!EnemyOwner.anim.IsPlaying(EnemyOwner.BasicWeaponAnimation.name))
                {
                    EnemyOwner.anim.CrossFade(EnemyOwner.BasicWeaponAnimation.name);
                }
            }
            switch (EnemyOwner.EnemyAtkType)
            {
                // For ranged types, once the swing animation has run its length, attacking is
                // blocked and the enemy waits in attack idle until Update lifts the block 3
                // seconds later.
                case Gloval.e_EnemyType.E_MIDRANGE:
                case Gloval.e_EnemyType.E_LONGRANGE:
                    transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                    if (Dist > AttackRange)
                    {
                        ChangeState(E_FSMState.E_MOVE);
                        yield break;
                    }
                    else
                    {
                        if ( Time.time - AttackStartTime > EnemyOwner.BasicWeaponAnimation.length)
                        {
                            bAtkDelay = false;
                            ChangeState(E_FSMState.E_ATTACK_IDLE);
                            yield break;
                        }
                    }
                    break;   
				// A worker keeps stepping toward the player on the y=0 plane while it swings.
				// Clearing bAttack after the animation's length lets the next frame start another
				// swing with no extra delay.
				case Gloval.e_EnemyType.E_WORKER:
                    if ( Dist <= AttackRange) {
                        transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                        transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(TargetPlayer.transform.position.x, 0f, TargetPlayer.transform.position.z), Time.deltaTime * EnemyOwner.EstateDto.MoveSpeed);
                    }
                    else
                    {
                        ChangeState(E_FSMState.E_MOVE);
                        yield break;
                    }

                    if (Time.time - AttackStartTime > EnemyOwner.BasicWeaponAnimation.length)
                    {
                        bAttack = false;
                    }
                    break;     
				// This burst and cooldown logic matches DashProc, so the dash timer carries on
				// while the enemy attacks.
				case Gloval.e_EnemyType.E_DASH:
                    if (DashStartTime == 0)
                    {
                        DashStartTime = Time.time;
                        FSMDashSpeed = EnemyOwner.OriginDashSpeed;
                    }

                    if (FSMDashSpeed == EnemyOwner.OriginDashSpeed && Time.time - DashStartTime >= DashDuration)
                    {
                        DashStartTime = Time.time;
                        StartCoroutine(DashCoolTime());
                        FSMDashSpeed = 1f;
                    }


                    if ( Dist > AttackRange)
                    {
                        bAttack = false;
                        ChangeState(E_FSMState.E_ENEMY_DASH);
                        yield break;
                    }

                    transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                    // Example: MoveSpeed 3 with OriginDashSpeed 2 gives 6 units per second during
                    // a burst and 3 during the cooldown.
                    transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(TargetPlayer.transform.position.x, 0f, TargetPlayer.transform.position.z), Time.deltaTime * (EnemyOwner.EstateDto.MoveSpeed * FSMDashSpeed));

                    if (Time.time - AttackStartTime > EnemyOwner.BasicWeaponAnimation.length)
                    {
                        bAttack = false;
                    }
                    break;

				default:
					break;
            }

            yield return null;
        }

    }
    void AttackingEnd()
    {

    }
    /// <summary>
    /// Plays the hit animation unless it is already playing.
    /// </summary>
    void ConditionBegin()
    {
        if (EnemyOwner.anim.IsPlaying(EnemyOwner.HitAnimation.name) == false) {
            EnemyOwner.anim.CrossFade(EnemyOwner.HitAnimation.name);
        }
    }
    /// <summary>
    /// The branch depends on the player's eCondition, not the enemy's. The player's
    /// ConditionDuration serves as the wait time for stiff, the impulse size for knockback and
    /// pull, the damage for poison, and the duration for slow. Dash enemies return to the dash
    /// state and all others return to move.
    /// </summary>
    IEnumerator ConditionProc()
    {
        switch (TargetPlayer.eCondition)
        {
            case Gloval.E_CONDITION.E_STIFF:
                EnemyOwner.Rigid.isKinematic = true;

                yield return new WaitForSeconds(TargetPlayer.ConditionDuration);

                EnemyOwner.Rigid.isKinematic = false;
                EnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
                EnemyOwner.IsCondition = false;

                if ( EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_DASH)
                {
                    ChangeState(E_FSMState.E_ENEMY_DASH);
                }
                else
                {
                    ChangeState(E_FSMState.E_MOVE);
                }
                break;
            case Gloval.E_CONDITION.E_KNOCKBACK:

                // A knockback that is already in progress is not stacked; the enemy drops its
                // condition and goes back to idle.
                if (EnemyOwner.isForce || EnemyOwner.eCondition == Gloval.E_CONDITION.E_KNOCKBACK)
                {
                    EnemyOwner.IsCondition = false;
                    ChangeState(E_FSMState.E_IDLE);
                    yield break;
                }

                EnemyOwner.CollCapsule.isTrigger = true;

                EnemyOwner.isForce = true;
                float _DelayTime = Time.time;

                while (true)
                {
                    if ((Time.time - _DelayTime) <= 0.2f)
                    {
                        // Same 0.2 second push as OnPushCondition, but sized by the player's
                        // ConditionDuration.
                        EnemyOwner.Rigid.AddForce((-transform.forward) * TargetPlayer.ConditionDuration, ForceMode.Impulse);
                        transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                        yield return 0;
                    }
                    else
                    {
                        EnemyOwner.Rigid.velocity = Vector3.zero;
                        EnemyOwner.Rigid.angularVelocity = Vector3.zero;
                        EnemyOwner.Rigid.position = transform.position;
                        EnemyOwner.Rigid.rotation = transform.rotation;
                        EnemyOwner.Rigid.Sleep();

                        EnemyOwner.CollCapsule.isTrigger = false;
                        EnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
                        EnemyOwner.isForce = false;
                        EnemyOwner.IsCondition = false;

                        if (EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_DASH)
                        {
                            ChangeState(E_FSMState.E_ENEMY_DASH);
                        }
                        else
                        {
                            ChangeState(E_FSMState.E_MOVE);
                        }
                        break;
                    }
                }

                break;
            case Gloval.E_CONDITION.E_DOT:
                // Poison and slow run as separate coroutines started from an IEnumerator, so they
                // outlive the transition that follows straight after and are not stopped by
                // ChangeState.
                StartCoroutine(OnPoision(TargetPlayer.ConditionDuration));
                if (EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_DASH)
                {
                    ChangeState(E_FSMState.E_ENEMY_DASH);
                }
                else
                {
                    ChangeState(E_FSMState.E_MOVE);
                }
                break;
            case Gloval.E_CONDITION.E_PULL:

                // A pull that is already in progress is not stacked; the enemy drops its condition
                // and goes back to idle.
                if (EnemyOwner.isForce || EnemyOwner.eCondition == Gloval.E_CONDITION.E_PULL)
                {
                    EnemyOwner.IsCondition = false;
                    ChangeState(E_FSMState.E_IDLE);
                    yield break;
                }

                EnemyOwner.CollCapsule.isTrigger = true;

                EnemyOwner.isForce = true;
                float _PULLDelayTime = Time.time;

                while (true)
                {
                    // Unlike OnPullCondition, this pull does not turn toward the player and has no
                    // distance limit; it pushes along the current forward for the full 0.2
                    // seconds.
                    if ((Time.time - _PULLDelayTime) <= 0.2f)
                    {
                        EnemyOwner.Rigid.AddForce((transform.forward) * TargetPlayer.ConditionDuration, ForceMode.Impulse);
                        yield return null;
                    }
                    else
                    {
                        EnemyOwner.Rigid.velocity = Vector3.zero;
                        EnemyOwner.Rigid.angularVelocity = Vector3.zero;
                        EnemyOwner.Rigid.position = transform.position;
                        EnemyOwner.Rigid.rotation = transform.rotation;
                        EnemyOwner.Rigid.Sleep();

                        EnemyOwner.CollCapsule.isTrigger = false;
                        EnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
                        EnemyOwner.isForce = false;
                        EnemyOwner.IsCondition = false;

                        if (EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_DASH)
                        {
                            ChangeState(E_FSMState.E_ENEMY_DASH);
                        }
                        else
                        {
                            ChangeState(E_FSMState.E_MOVE);
                        }
                        break;
                    }
                }

                break;
            case Gloval.E_CONDITION.E_SLOW:
                StartCoroutine(OnSlowCondition(TargetPlayer.ConditionDuration));
                if (EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_DASH)
                {
                    ChangeState(E_FSMState.E_ENEMY_DASH);
                }
                else
                {
                    ChangeState(E_FSMState.E_MOVE);
                }
                break;
            default:
                break;
        }
    }
    void ConditionEnd()
    {
    }
    /// <summary>
    /// If the run animation is already playing, it is stopped and restarted from the beginning.
    /// </summary>
    void DashBegin()
    {
        if (EnemyOwner.anim.IsPlaying(EnemyOwner.RunAnimation.name) == false)
        {
            EnemyOwner.anim.CrossFade(EnemyOwner.RunAnimation.name);
        }
        else
        {
            EnemyOwner.anim.Stop();
            EnemyOwner.anim.Play(EnemyOwner.RunAnimation.name);
        }
    }
    /// <summary>
    /// Each frame this updates the dash burst timer, attacks once within AttackRange, and otherwise
    /// steps toward the player at MoveSpeed times FSMDashSpeed on the y=0 plane.
    /// </summary>
    IEnumerator DashProc()
    {
        float Dist = 0f;

        while( true)
        {
            Dist = Vector3.Distance(transform.position, TargetPlayer.transform.position );

            if (DashStartTime == 0)
            {
                DashStartTime = Time.time;
                FSMDashSpeed = EnemyOwner.OriginDashSpeed;
            }

            if (FSMDashSpeed == EnemyOwner.OriginDashSpeed && Time.time - DashStartTime >= DashDuration)
            {
                DashStartTime = Time.time;
                StartCoroutine(DashCoolTime());
                FSMDashSpeed = 1f;
            }

            if (Dist <= AttackRange)
            {
                ChangeState(E_FSMState.E_ATTACKING);
                break;
            }

            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
            transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(TargetPlayer.transform.position.x, 0f, TargetPlayer.transform.position.z), Time.deltaTime * (EnemyOwner.EstateDto.MoveSpeed * FSMDashSpeed));

            yield return null;
        }
    }
    void DashEnd()
    {
    }
    /// <summary>
    /// Hides the model, spawns the death effect and records how long its particle system runs.
    /// </summary>
    void DeathingBegin()
    {
        EnemyOwner.Model.SetActive(false);
        GameObject DieEffect = Instantiate(EnemyOwner.DieEffect);
        DieEffect.transform.position = transform.position;
        DieEffectDuration = DieEffect.GetComponentInChildren<ParticleSystem>().duration;
    }
    /// <summary>
    /// Destroys the enemy once the effect time has passed; the effect object is separate and is not
    /// destroyed here.
    /// </summary>
    IEnumerator DeathingProc()
    {
        float DieStartFrame = Time.time;

        while (true)
        {
            if (Time.time - DieStartFrame >= DieEffectDuration)
            {
                Destroy(this.gameObject);
                break;
            }
            yield return null;
        }
    }
    void DeathingEnd()
    {
    }
    void IdleBegin()
    {
        if (EnemyOwner.anim.IsPlaying(EnemyOwner.IdleAnimation.name) == false) {
            EnemyOwner.anim.CrossFade(EnemyOwner.IdleAnimation.name);
        }
    }
    /// <summary>
    /// Makes a single decision and exits. Out of range, it picks dash for dash types and move for
    /// the rest. In range, it picks attack idle after a condition and attacking otherwise.
    /// </summary>
    IEnumerator IdleProc()
    {
        float Dist = 0f;
        if (GameManager.Instance.playerActor.IsDead == true)
        {
            yield break;
        }

        while (true)
        {
            if (TargetPlayer.IsDead == true)
            {
                yield break;
            }

            Dist = Vector3.Distance(transform.position, TargetPlayer.transform.position);

            if (Dist > AttackRange)
            {
                if( EnemyOwner.EnemyAtkType == Gloval.e_EnemyType.E_DASH) {
                    ChangeState(E_FSMState.E_ENEMY_DASH);
                    break;
                }

                ChangeState(E_FSMState.E_MOVE);
                break;
            }
            
            // Going through attack idle makes an enemy that was just hit wait for bAtkDelay
            // instead of striking at once.
            if (prevState == E_FSMState.E_CONDITION) {
                ChangeState(E_FSMState.E_ATTACK_IDLE);
                break;
            }
            ChangeState(E_FSMState.E_ATTACKING);
            break;
        }
    }
    void IdleEnd()
    {

    }
    /// <summary>
    /// If the run animation is already playing, it is stopped and restarted from the beginning.
    /// </summary>
    void MoveBegin()
    {
        if (EnemyOwner.anim.IsPlaying(EnemyOwner.RunAnimation.name) == false) {
            EnemyOwner.anim.CrossFade(EnemyOwner.RunAnimation.name);
        }
        else
        {
            EnemyOwner.anim.Stop();
            EnemyOwner.anim.Play(EnemyOwner.RunAnimation.name);
        }
    }
    /// <summary>
    /// If the player is dead, the enemy shows its idle animation and the coroutine ends, while the
    /// state stays at move.
    /// </summary>
    IEnumerator MoveProc()
    {
        if (GameManager.Instance.playerActor.IsDead == true) {
            EnemyOwner.anim.CrossFade(EnemyOwner.IdleAnimation.name);
            yield break;
        }

        float Dist = 0f;
        while( true)
        {
            Dist = Vector3.Distance(transform.position, TargetPlayer.transform.position);
            
            if (Dist <= AttackRange)
            {
                ChangeState(E_FSMState.E_ATTACKING);
                yield break;
            }
            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
            // Only mid-range, long-range and worker types step here; other types only turn toward
            // the player. Each step flattens y to 0. Example: MoveSpeed 3 at 60 frames per second
            // moves 0.05 units per frame.
            switch (EnemyOwner.EnemyAtkType)
            {
                case Gloval.e_EnemyType.E_MIDRANGE:
                case Gloval.e_EnemyType.E_LONGRANGE:
                        transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(TargetPlayer.transform.position.x, 0f, TargetPlayer.transform.position.z), Time.deltaTime * EnemyOwner.EstateDto.MoveSpeed);
                        break;
                case Gloval.e_EnemyType.E_WORKER:
                        transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(TargetPlayer.transform.position.x, 0f, TargetPlayer.transform.position.z), Time.deltaTime * EnemyOwner.EstateDto.MoveSpeed);
                        break;
            }
            yield return null;
        }
    }
    void MoveEnd()
    {
    }
    void SearchBegin()
    {
    }
    /// <summary>
    /// Yields every frame and does nothing else.
    /// </summary>
    IEnumerator SearchProc()
    {

        while( true)
        {
            yield return null;
        }
    }
    void SearchEnd()
    {
    }
}
