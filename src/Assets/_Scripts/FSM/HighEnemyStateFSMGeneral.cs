/*
 * Drives a boss enemy as a coroutine-based state machine built on FSMState. StartAi must run
 * first: it binds the HighEnemyActor, switches the camera music, shows the boss gauge and enters
 * idle, and until then ChangeState ignores every request. Control cycles from idle to the chase
 * state (E_ENEMY_DASH), then to attacking, then back to the chase. Update clears bAttack once the
 * current skill's cooldown has passed and picks the next skill, which lets the chase launch
 * another attack. Most status effects hand control back to the chase when they end. Death reports
 * the stage result once the wave count reaches zero and ends in a terminal deathing state that
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HighEnemyStateFSMGeneral : FSMState 
{
    //몬스터
    [HideInInspector]
    public HighEnemyActor           HighEnemyOwner;

    public float AttackRange = 1.5f;
    /// <summary>
    /// Set when an attack starts and cleared by Update once the skill's cooldown has passed; while
    /// it is true, DashProc keeps chasing instead of attacking.
    /// </summary>
    [HideInInspector]
    public bool bAttack = false;
    /// <summary>
    /// AttackStartTime and AtkDelayTime are timestamps written by AttakcingProc: the first is when
    /// the attack began, the second is that time plus the animation length, and Update measures the
    /// skill's DelayTime from the second.
    /// </summary>
    [HideInInspector]
    public float AttackStartTime = 0f;
    //다음 공격 딜레이
    public float AtkDelayTime = 3f;
    public EffectColliderControl MeleeEffect;
    /// <summary>
    /// OnPullCondition stops early once the boss is within 0.5 of this point.
    /// </summary>
    public Vector3 ConditioPullPos;

    /// <summary>
    /// Multiplier on HighEnemyMoveSpeed for DashProc movement and dash-style attacks: the code sets
    /// 1 for a normal approach or attack, 3 when chasing after a new skill is picked, and 6 for a
    /// dash-style skill.
    /// </summary>
    public float FSMDashSpeed = 1f;

    public float Distance = 0;

    /// <summary>
    /// Index into HighEnemyOwner.SkillSet that every skill lookup here uses; IdleProc and Update
    /// choose it at random.
    /// </summary>
    public int CurrentSkillIdx = 0;
    public float ConditionDuration = 0;

    /// <summary>
    /// When 0 or greater, Update uses this index instead of its random pick; IdleProc still picks
    /// at random.
    /// </summary>
    public int TempCurrentSkillIdex = -1;

    /// <summary>
    /// Cooldown check, active only while bAttack is set. Example: an attack starting at t=10 with a
    /// 2 s animation leaves AtkDelayTime at 12, so with a DelayTime of 3 the next skill is picked
    /// once t reaches 15. The DelayTime read is that of the skill just used.
    /// </summary>
    void Update()
    {
        //AI가 공격했는가?
        if(true == bAttack)
        {
            //적이 다음에 사용할 공격은 무엇인가?
            if((Time.time - AtkDelayTime) >= HighEnemyOwner.SkillSet[CurrentSkillIdx].DelayTime)
            {
                // Integer Random.Range excludes the upper bound, so every SkillSet index can be
                // chosen; SkillSet must hold at least one skill for the lookups that follow.
                CurrentSkillIdx = Random.Range(0, HighEnemyOwner.SkillSet.Length);
                if(-1 < TempCurrentSkillIdex)
                {
                   CurrentSkillIdx = TempCurrentSkillIdex; 
                }
                // A newly picked skill restarts the chase at triple speed.
                FSMDashSpeed = 3f;
                bAttack = false;
            }
        }
    }

    /// <summary>
    /// Must run before anything else: ChangeState does nothing while HighEnemyOwner is null, and
    /// the other methods dereference it and TargetPlayer.
    /// </summary>
    public override void StartAi()
    {
        isStartAi = true;
        HighEnemyOwner = GetComponent<HighEnemyActor>();

        // Stops the main camera's AudioSource, swaps in a boss track loaded from Resources and
        // plays it.
        Camera.main.GetComponent<AudioSource>().Stop();
        Camera.main.GetComponent<AudioSource>().clip = Resources.Load(PathTable.SoundPathBGM + "bgm_boss_1") as AudioClip;
        Camera.main.GetComponent<AudioSource>().Play();

        HighEnemyOwner.BossGaugeObj.SetActive(true);

        TargetPlayer = InGameManager.Instance.playerActor;

        ChangeState(E_FSMState.E_IDLE);
    }

    /// <summary>
    /// Refuses every request once the boss is in E_DEATHING, so death is terminal, and before
    /// StartAi. Otherwise it runs the leaving state's End hook and stops its coroutine, then runs
    /// the entering state's Begin hook and starts its coroutine; asking for the current state
    /// restarts it. States without a case here (E_MOVE, E_SEARCH, E_REVIVAL, E_NONE) are stored but
    /// start nothing.
    /// </summary>
    public override void ChangeState(E_FSMState stateWill)
    {
        if(state == E_FSMState.E_DEATHING)
        {
            return;
        }
        if(null == HighEnemyOwner)
        {
            return;
        }
        prevState = state;
        // Coroutines are stopped by the same string names they are started with, so each name pair
        // must match; coroutines started with an IEnumerator, such as OnPoision, are not stopped
        // here and keep running across state changes.
        switch(state)
        {
        case E_FSMState.E_IDLE:         IdleEnd();                      StopCoroutine("IdleProc");                  break;
        case E_FSMState.E_ATTACK_IDLE:  AttackIdleEnd();                StopCoroutine("AttackIdleProc");            break;
        case E_FSMState.E_ATTACKING:    AttackingEnd();                 StopCoroutine("AttakcingProc");             break;
        case E_FSMState.E_CONDITION:    ConditionEnd();                 StopCoroutine("ConditionProc");             break;
        case E_FSMState.E_DEATHING:     DeathingEnd();                  StopCoroutine("DeathingProc");              break;
        case E_FSMState.E_ENEMY_DASH:   DashEnd();                      StopCoroutine("DashProc");                  break;
        }
        state = stateWill;
        switch(stateWill)
        {
        case E_FSMState.E_IDLE:         IdleBegin();                    StartCoroutine("IdleProc");                 break;
        case E_FSMState.E_ATTACK_IDLE:  AttackIdleBegin();              StartCoroutine("AttackIdleProc");           break;
        case E_FSMState.E_ATTACKING:    AttackingBegin();               StartCoroutine("AttakcingProc");            break;
        case E_FSMState.E_CONDITION:    ConditionBegin();               StartCoroutine("ConditionProc");            break;
        case E_FSMState.E_DEATHING:     DeathingBegin();                StartCoroutine("DeathingProc");             break;
        case E_FSMState.E_ENEMY_DASH:   DashBegin();                    StartCoroutine("DashProc");                 break;
        }
    }

    /// <summary>
    /// Unregisters the boss from the path manager and the player's hit list, decrements the wave
    /// and boss counts and destroys the boss gauge. If that empties the wave, it reports a win
    /// before entering E_DEATHING.
    /// </summary>
    public override void DieImmediatly()
    {
        EnemyPathManager.Instance.RemoveEnemy(gameObject);

        // The presence check matches by name, while Remove takes the object itself.
        if(true == InGameManager.Instance.playerActor.listHitenemys.Exists(x => x.name == HighEnemyOwner.name))
        {
            InGameManager.Instance.playerActor.listHitenemys.Remove(HighEnemyOwner.gameObject);
        }

        EnemyPathManager.Instance.OnceWaveCount--;
        UIManager.Instance.BossCount--;
        Destroy(HighEnemyOwner.BossGaugeObj);

        // When TargetPlayer is null, the same stage-clear steps run with InGameManager's
        // playerActor in its place and without a KillCount, followed by E_DEATHING.
        if(null == TargetPlayer)
        {
            Debug.Log("Player Actor  :: " + InGameManager.Instance.playerActor.name);
            Debug.Log("me me  :: " + transform.name);
            Debug.Log("Why Player Empty!!!");

            if(0 >= EnemyPathManager.Instance.OnceWaveCount)
            {
                InGameManager.Instance.StageCleartran.position = new Vector3(
                    InGameManager.Instance.StageCleartran.position.x,
                    0.3f,
                    InGameManager.Instance.StageCleartran.position.z);

                EnemyPathManager.Instance.DicEnemySpawnPos.Clear();

                BattleResultDTO _resultdto = new BattleResultDTO();
                _resultdto.GetExp = InGameManager.Instance.StageEXP;
                _resultdto.GetGold = InGameManager.Instance.StageGold;
                _resultdto.GetKey = InGameManager.Instance.StageKey;
                _resultdto.Result = 1;

                InGameManager.Instance.playerActor.Navigator.SetActive(true);
                BattleStageManager._Finish (_resultdto);

                Dictionary <int, IProfileDTO> _profilelist = InvenProfileManager._getList();
                IProfileDTO _profiledto = InvenProfileManager._getOne(_profilelist, 0);

                InGameManager.Instance.playerActor.Profile = _profiledto;
            }

            ChangeState(E_FSMState.E_DEATHING);
            return;
        }

        // Wave cleared: the clear marker moves to y=0.3, spawn positions are cleared and a result
        // with Result = 1 and the stage rewards goes to BattleStageManager._Finish.
        if(0 >= EnemyPathManager.Instance.OnceWaveCount)
        {
            InGameManager.Instance.StageCleartran.position = new Vector3(
                InGameManager.Instance.StageCleartran.position.x,
                0.3f,
                InGameManager.Instance.StageCleartran.position.z);

            EnemyPathManager.Instance.DicEnemySpawnPos.Clear();

            BattleResultDTO _resultdto = new BattleResultDTO();
            _resultdto.GetExp = InGameManager.Instance.StageEXP;
            _resultdto.GetGold = InGameManager.Instance.StageGold;
            _resultdto.GetKey = InGameManager.Instance.StageKey;
            _resultdto.Result = 1;
            // Only reached when OnceWaveCount is 0 or below; for example, a total of 10 with a
            // count of 0 gives a KillCount of 10.
            _resultdto.KillCount = EnemyPathManager.Instance.StageTotalCount - EnemyPathManager.Instance.OnceWaveCount;

            TargetPlayer.Navigator.SetActive(true);
            BattleStageManager._Finish (_resultdto);

            // Gives the player the profile stored under key 0 of the inventory profile list.
            Dictionary <int, IProfileDTO> _profilelist = InvenProfileManager._getList();
            IProfileDTO _profiledto = InvenProfileManager._getOne(_profilelist, 0);

            TargetPlayer.Profile = _profiledto;
        }
        // Has no effect if the boss is already in E_DEATHING, so the death animation and drops
        // start only once.
        ChangeState(E_FSMState.E_DEATHING);
    }

    /// <summary>
    /// Freezes physics by making the rigidbody kinematic for DurationTime seconds, then clears the
    /// owner's condition and resumes the chase.
    /// </summary>
    public override IEnumerator OnStiffCondition(float DurationTime)
    {
        HighEnemyOwner.Rigid.isKinematic = true;

        yield return new WaitForSeconds(DurationTime);

        HighEnemyOwner.Rigid.isKinematic = false;

        HighEnemyOwner.eCondition = Gloval.E_CONDITION.NONE;

        ChangeState(E_FSMState.E_ENEMY_DASH);
    }

    /// <summary>
    /// Pushes the boss away from the player for 0.2 s with its capsule set to trigger: each frame
    /// adds an impulse of strength DurationTime along -forward and re-aims forward at the player.
    /// It is skipped while a force is active or the owner's condition is already knockback.
    /// </summary>
    public override IEnumerator OnPushCondition(float DurationTime, Vector3 Force)
    {
        if(true == HighEnemyOwner.isForce || Gloval.E_CONDITION.E_KNOCKBACK == HighEnemyOwner.eCondition)
            yield break;
        
        HighEnemyOwner.CollCapsule.isTrigger = true;
        HighEnemyOwner.isForce = true;
        float _DelayTime = Time.time;

        while (true)
        {
            // After 0.2 s all motion is cleared and the rigidbody sleeps at the transform's pose
            // so the impulses stop carrying it; then the trigger and isForce flags are restored.
            if((Time.time - _DelayTime) > 0.2f)
            {
                HighEnemyOwner.Rigid.velocity = Vector3.zero;
                HighEnemyOwner.Rigid.angularVelocity = Vector3.zero;
                HighEnemyOwner.Rigid.position = transform.position;
                HighEnemyOwner.Rigid.rotation = transform.rotation;
                HighEnemyOwner.Rigid.Sleep();
                HighEnemyOwner.CollCapsule.isTrigger = false;

                HighEnemyOwner.eCondition = Gloval.E_CONDITION.NONE;

                HighEnemyOwner.isForce = false;

                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }
            HighEnemyOwner.Rigid.AddForce(-transform.forward * DurationTime, ForceMode.Impulse);
            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
            // yield return 0 waits one frame, the same as yield return null.
            yield return 0;
        }
    }

    /// <summary>
    /// Mirror of the push: the impulse goes along +forward, which is re-aimed at the player each
    /// frame, and the loop ends after 0.2 s or within 0.5 of ConditioPullPos. DurationTime is
    /// reassigned below, so each impulse has strength 3.
    /// </summary>
    public override IEnumerator OnPullCondition(float DurationTime, Vector3 Force)
    {
        if(true == HighEnemyOwner.isForce || Gloval.E_CONDITION.E_PULL == HighEnemyOwner.eCondition)
            yield break;
        
        HighEnemyOwner.CollCapsule.isTrigger = true;
        HighEnemyOwner.isForce = true;
        float _DelayTime = Time.time;
        DurationTime = 3f;

        while (true)
        {
            if((Time.time - _DelayTime) > 0.2f
                || Vector3.Distance(transform.position, ConditioPullPos) <= 0.5f)
            {
                HighEnemyOwner.Rigid.velocity = Vector3.zero;
                HighEnemyOwner.Rigid.angularVelocity = Vector3.zero;
                HighEnemyOwner.Rigid.position = transform.position;
                HighEnemyOwner.Rigid.rotation = transform.rotation;
                HighEnemyOwner.Rigid.Sleep();
                HighEnemyOwner.CollCapsule.isTrigger = false;

                HighEnemyOwner.eCondition = Gloval.E_CONDITION.NONE;

                HighEnemyOwner.isForce = false;

                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }
            HighEnemyOwner.Rigid.AddForce(transform.forward * DurationTime, ForceMode.Impulse);
            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
            yield return 0;
        }
    }

    /// <summary>
    /// Halves HighEnemyMoveSpeed (e.g. 4 becomes 2) for DurationTime seconds, then restores the
    /// value saved at the start and clears IsCondition. It changes no state, so it runs alongside
    /// whatever state is active.
    /// </summary>
    public override IEnumerator OnSlowCondition(float DurationTime)
    {
        float OriginSpeed = HighEnemyOwner.HighEnemyMoveSpeed;

        HighEnemyOwner.HighEnemyMoveSpeed = HighEnemyOwner.HighEnemyMoveSpeed * 0.5f;

        float StartTime = Time.time;
        while(true)
        {
            if((Time.time - StartTime) > DurationTime)
            {
                HighEnemyOwner.HighEnemyMoveSpeed = OriginSpeed;
                HighEnemyOwner.IsCondition = false;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Damage over time for 10 s: whenever more than 1 s has passed since the last tick,
    /// CurrentLifePoint drops by Damage, about one tick per second. At 0 or less it disables the
    /// capsule and body sphere colliders, marks the owner dead and calls DieImmediatly.
    /// </summary>
    public override IEnumerator OnPoision(float Damage)
    {
        float CurrentTime = Time.time;
        float StartTime = Time.time;
        float DamageInterval = 1f;

        while(true)
        {
            if((Time.time - StartTime) > 10f)
            {
                HighEnemyOwner.IsCondition = false;
                yield break;
            }

            if((Time.time - CurrentTime) > DamageInterval)
            {
                CurrentTime = Time.time;
                HighEnemyOwner.CurrentLifePoint -= Damage;

                HighEnemyOwner.IsCondition = false;

                if(0f >= HighEnemyOwner.CurrentLifePoint)
                {
                    HighEnemyOwner.CollCapsule.enabled = false;
                    GetComponentInChildren<EnemyBodyCollider>().GetComponent<SphereCollider>().enabled = false;
                    HighEnemyOwner.IsDead = true;

                    DieImmediatly();
                    yield break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Spawns the current skill's effect as a child of the boss at local zero, facing the boss's
    /// forward, and keeps its EffectColliderControl in MeleeEffect.
    /// </summary>
    public void CreateMeleeSkillEffect()
    {
        GameObject Effect = Instantiate(HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillEffect);
        Effect.transform.position = new Vector3(transform.position.x,0.3f,transform.position.z);
        Effect.transform.parent = transform;
        Effect.transform.localPosition = Vector3.zero;

        Effect.transform.forward = transform.forward;

        MeleeEffect = Effect.GetComponent<EffectColliderControl>();
    }

    /// <summary>
    /// Fire point, aiming transform and offset handed to a projectile's coroutine.
    /// </summary>
    public class ProjectilePos
    {
        public Transform FireTran;
        public Transform DirectionTran;
        public float Euler;
    }

    /// <summary>
    /// One shared instance is passed to every projectile; each loop iteration overwrites its fields
    /// before the next projectile is launched.
    /// </summary>
    public ProjectilePos projectilePos = new ProjectilePos();

    /// <summary>
    /// Spawns ProjectileCount projectiles of the current skill, spread with DirectionMultyEuler;
    /// for example, a count of 3 uses offsets 0, 20 and -20. Skills of any other style spawn
    /// nothing here.
    /// </summary>
    public void CreateProjectileEffect()
    {
        GameObject Effect = null;

        switch (HighEnemyOwner.SkillSet[CurrentSkillIdx].ESkillStyle)
        {
        case Gloval.E_SKILL_STYLE.STYLE_DIRECTION:
            {
                for(int i = 0; i < HighEnemyOwner.SkillSet[CurrentSkillIdx].ProjectileCount; ++i)
                {
                    Effect = Instantiate(HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillEffect);
                    // Parenting at local zero and identity, then unparenting, puts the projectile
                    // at SkillEffStartPos's world pose without making it follow that transform
                    // afterwards.
                    Effect.transform.parent = HighEnemyOwner.SkillEffStartPos;
                    Effect.transform.localPosition = Vector3.zero;
                    Effect.transform.localRotation = Quaternion.identity;

                    Effect.transform.parent = null;

                    Effect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_DIRECTION;

                    Effect.GetComponent<Projectile>().Target = gameObject;
                    projectilePos.FireTran = HighEnemyOwner.SkillEffStartPos;
                    projectilePos.DirectionTran = transform;

                    // This coroutine runs on the boss component, so its lifetime follows the boss
                    // rather than the projectile.
                    StartCoroutine(Effect.GetComponent<Projectile>().HighEnemyProjectileDirectionMulty(projectilePos, DirectionMultyEuler(i)));
                }
            }
            break;

        case Gloval.E_SKILL_STYLE.STYLE_GUIDE:
            {
                for(int i = 0; i < HighEnemyOwner.SkillSet[CurrentSkillIdx].ProjectileCount; ++i)
                {
                    Effect = Instantiate(HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillEffect);
                    Effect.transform.parent = HighEnemyOwner.SkillEffStartPos;
                    Effect.transform.localPosition = Vector3.zero;
                    Effect.transform.localRotation = Quaternion.identity;

                    Effect.transform.parent = null;

                    Effect.GetComponent<Projectile>().Target = gameObject;
                    projectilePos.FireTran = HighEnemyOwner.SkillEffStartPos;
                    projectilePos.Euler = DirectionMultyEuler(i);
                    projectilePos.DirectionTran = transform;

                    Effect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_GUIDE;

                    // The guided coroutine is started by name on the projectile itself and
                    // receives the shared projectilePos.
                    Effect.GetComponent<Projectile>().StartCoroutine("HighEnemyProjectileGuide", projectilePos);
                }
            }
            break;
        }

    }


    #region FSM Proc
    //AI상태 전환용
    private void AttackIdleBegin()    {   }
    private IEnumerator AttackIdleProc() 
    {
        yield break;
    }
    private void AttackIdleEnd()      {  }

    private void AttackingBegin() 
    {
    }

    /// <summary>
    /// Attack state. It leaves without a state change if the player is dead, which keeps the boss
    /// in E_ATTACKING. Otherwise it faces the player once, starts the attack when bAttack is clear,
    /// and returns to the chase once AniTime has passed.
    /// </summary>
    private IEnumerator AttakcingProc() 
    {
        if(GameManager.Instance.playerActor.IsDead)
        {
            yield break;
        }

        transform.forward = (TargetPlayer.transform.position - transform.position).normalized;

        float AniTime = 0f;
        while(true)
        {
            if(TargetPlayer.IsDead)
            {
                yield break;
            }

            // If bAttack is still set from an earlier attack, AniTime stays 0, so the timing check
            // below passes on the first frame and the boss goes back to chasing without attacking.
            if(false == bAttack)
            {
                bAttack = true;
                AttackStartTime = Time.time;
                // With the addition of AniTime below, AtkDelayTime ends up at the time the attack
                // animation finishes, which is where Update starts counting the cooldown.
                AtkDelayTime = Time.time;
                if(false == HighEnemyOwner.anim.IsPlaying(HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillAni.name))
                {
                    HighEnemyOwner.anim.CrossFade(HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillAni.name);
                }

                Gloval.E_SKILL_STYLE _style = HighEnemyOwner.SkillSet[CurrentSkillIdx].ESkillStyle;

                // Dash skills use their configured AniTime; all other styles use the clip length.
                if(Gloval.E_SKILL_STYLE.STYLE_DASH == _style)
                {
                    AniTime = HighEnemyOwner.SkillSet[CurrentSkillIdx].AniTime;
                }
                else
                {
                    AniTime = HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillAni.length;
                }
                AtkDelayTime += AniTime;
            }

            if(Gloval.E_SKILL_STYLE.STYLE_DASH == HighEnemyOwner.SkillSet[CurrentSkillIdx].ESkillStyle)
            {
                // Dash skills set velocity along the facing every frame; for example, move speed 2
                // with FSMDashSpeed 6 gives 12 units per second.
                HighEnemyOwner.Rigid.velocity = transform.forward * (HighEnemyOwner.HighEnemyMoveSpeed * FSMDashSpeed);
            }
            if(Time.time - AttackStartTime > AniTime)
            {
                FSMDashSpeed = 1f;
                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }
            yield return null;
        }
    }

    private void AttackingEnd() 
    {
    }

    private void ConditionBegin() 
    {
        if(false == HighEnemyOwner.anim.IsPlaying(HighEnemyOwner.HitAnimation.name))
        {
            HighEnemyOwner.anim.CrossFade(HighEnemyOwner.HitAnimation.name);
        }
    }

    /// <summary>
    /// Applies the condition stored on TargetPlayer, not on the owner, using the player's
    /// ConditionDuration as a duration, an impulse strength or damage per tick depending on the
    /// case. A condition with no case here ends the coroutine without a state change, leaving the
    /// boss in E_CONDITION.
    /// </summary>
    private IEnumerator ConditionProc()
    {
        switch(TargetPlayer.eCondition)
        {
        case Gloval.E_CONDITION.E_STIFF:
            {
                HighEnemyOwner.Rigid.isKinematic = true;

                yield return new WaitForSeconds(TargetPlayer.ConditionDuration);

                HighEnemyOwner.Rigid.isKinematic = false;
                HighEnemyOwner.eCondition = Gloval.E_CONDITION.NONE;
                HighEnemyOwner.IsCondition = false;

                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }

        case Gloval.E_CONDITION.E_KNOCKBACK:
            {
                // Same skip rule and 0.2 s impulse loop as OnPushCondition, with IsCondition also
                // cleared at the end.
                if(true == HighEnemyOwner.isForce || Gloval.E_CONDITION.E_KNOCKBACK == HighEnemyOwner.eCondition)
                {
                    ChangeState(E_FSMState.E_ENEMY_DASH);
                    yield break;
                }

                HighEnemyOwner.CollCapsule.isTrigger = true;
                HighEnemyOwner.isForce = true;
                float _DelayTime = Time.time;

                while (true)
                {
                    if((Time.time - _DelayTime) > 0.2f)
                    {
                        HighEnemyOwner.Rigid.velocity = Vector3.zero;
                        HighEnemyOwner.Rigid.angularVelocity = Vector3.zero;
                        HighEnemyOwner.Rigid.position = transform.position;
                        HighEnemyOwner.Rigid.rotation = transform.rotation;
                        HighEnemyOwner.Rigid.Sleep();
                        HighEnemyOwner.CollCapsule.isTrigger = false;

                        HighEnemyOwner.eCondition = Gloval.E_CONDITION.NONE;

                        HighEnemyOwner.isForce = false;
                        HighEnemyOwner.IsCondition = false;

                        ChangeState(E_FSMState.E_ENEMY_DASH);
                        yield break;
                    }
                    HighEnemyOwner.Rigid.AddForce(-transform.forward * TargetPlayer.ConditionDuration, ForceMode.Impulse);
                    transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
                    yield return 0;
                }
            }

        case Gloval.E_CONDITION.E_DOT:
            {
                // Poison runs as its own coroutine, which ChangeState does not stop, so damage
                // continues while the boss chases.
                StartCoroutine(OnPoision(TargetPlayer.ConditionDuration));

                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }

        case Gloval.E_CONDITION.E_PULL:
            {
                // Unlike OnPullCondition, this pull does not re-aim at the player and ends only on
                // the 0.2 s limit.
                if(true == HighEnemyOwner.isForce || Gloval.E_CONDITION.E_PULL == HighEnemyOwner.eCondition)
                {
                    ChangeState(E_FSMState.E_ENEMY_DASH);
                    yield break;
                }

                HighEnemyOwner.CollCapsule.isTrigger = true;
                HighEnemyOwner.isForce = true;
                float _PULLDelayTime = Time.time;

                while (true)
                {
                    if((Time.time - _PULLDelayTime) > 0.2f)
                    {
                        HighEnemyOwner.Rigid.velocity = Vector3.zero;
                        HighEnemyOwner.Rigid.angularVelocity = Vector3.zero;
                        HighEnemyOwner.Rigid.position = transform.position;
                        HighEnemyOwner.Rigid.rotation = transform.rotation;
                        HighEnemyOwner.Rigid.Sleep();
                        HighEnemyOwner.CollCapsule.isTrigger = false;

                        HighEnemyOwner.eCondition = Gloval.E_CONDITION.NONE;

                        HighEnemyOwner.isForce = false;
                        HighEnemyOwner.IsCondition = false;

                        ChangeState(E_FSMState.E_ENEMY_DASH);
                        yield break;
                    }
                    HighEnemyOwner.Rigid.AddForce(transform.forward * TargetPlayer.ConditionDuration, ForceMode.Impulse);
                    yield return null;
                }
            }

        case Gloval.E_CONDITION.E_SLOW:
            {
                StartCoroutine(OnSlowCondition(TargetPlayer.ConditionDuration));

                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }
        }
    }

    private void ConditionEnd() 
    {
    }

    /// <summary>
    /// Restarts the run animation from the beginning if it is already playing; otherwise it blends
    /// into it.
    /// </summary>
    private void DashBegin() 
    {
        if(true == HighEnemyOwner.anim.IsPlaying(HighEnemyOwner.RunAnimation.name))
        {
            HighEnemyOwner.anim.Stop();
            HighEnemyOwner.anim.Play(HighEnemyOwner.RunAnimation.name);
        }
        else
        {
            HighEnemyOwner.anim.CrossFade(HighEnemyOwner.RunAnimation.name);
        }
    }

    /// <summary>
    /// Chase state. Each frame, once bAttack is clear, it attacks if the player is inside the
    /// skill's range, or at once for a dash-style skill at any distance; otherwise it keeps facing
    /// and moving toward the player. While bAttack is set the boss only chases, even inside range.
    /// </summary>
    private IEnumerator DashProc()
    {
        float Dist = 0f;

        while(true)
        {
            Dist = Vector3.Distance(transform.position, TargetPlayer.transform.position);

            if(false == bAttack)
            {
                if(Dist <= HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillRange)
                {
                    FSMDashSpeed = 1f;

                    ChangeState(E_FSMState.E_ATTACKING);
                    yield break;
                }

                if(Gloval.E_SKILL_STYLE.STYLE_DASH == HighEnemyOwner.SkillSet[CurrentSkillIdx].ESkillStyle)
                {
                    FSMDashSpeed = 6f;
                    ChangeState(E_FSMState.E_ATTACKING);
                    yield break;
                }
            }

            transform.forward = (TargetPlayer.transform.position - transform.position).normalized;
            // Moves on the ground plane, with both points' y forced to 0; the step is frame time ×
            // move speed × FSMDashSpeed, e.g. 1/60 × 2 × 3 = 0.1 units.
            transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(TargetPlayer.transform.position.x, 0, TargetPlayer.transform.position.z), Time.deltaTime * (HighEnemyOwner.HighEnemyMoveSpeed * FSMDashSpeed));

            yield return null;
        }
    }

    private void DashEnd() 
    {
    }

    /// <summary>
    /// Plays the death animation and attaches the common death effect at the boss's origin.
    /// </summary>
    private void DeathingBegin() 
    {
        HighEnemyOwner.anim.CrossFade(HighEnemyOwner.DieAnimation.name);
        GameObject _dieCommon = Instantiate(HighEnemyOwner.DieCommonEffect);
        _dieCommon.transform.parent = this.transform;
        _dieCommon.transform.localPosition = Vector3.zero;
        _dieCommon.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Runs to completion because ChangeState refuses to leave E_DEATHING. After 2 s it spawns the
    /// death effect at the boss, moves each drop item to a random point within 2 units horizontally
    /// at height 0.15, activates it and plays its sound, then destroys the boss.
    /// </summary>
    private IEnumerator DeathingProc()
    {
        float DieStartTime = Time.time;
        Vector3 DropPos = Vector3.zero;
        while (true)
        {
            if((Time.time - DieStartTime) >= 2f)
            {
                GameObject _dieEffect = Instantiate(HighEnemyOwner.DieEffect);
                
                for(int i = 0; i < HighEnemyOwner.listDropItem.Count; i++)
                {
                    HighEnemyOwner.listDropItem[i].SetActive(true);
                    DropPos = this.transform.position + Random.insideUnitSphere * 2f;
                    DropPos = new Vector3(DropPos.x, 0.15f, DropPos.z);
                    HighEnemyOwner.listDropItem[i].transform.position = DropPos;
                    HighEnemyOwner.listDropItem[i].GetComponent<AudioSource>().Play();
                }
                
                _dieEffect.transform.position = this.transform.position;
                Destroy(this.gameObject);
                yield break;
            }
            yield return null;
        }
    }

    private void DeathingEnd() 
    {
    }

    private void IdleBegin() 
    {
        if(false == HighEnemyOwner.anim.IsPlaying(HighEnemyOwner.IdleAnimation.name))
        {
            HighEnemyOwner.anim.CrossFade(HighEnemyOwner.IdleAnimation.name);
        }
    }

    /// <summary>
    /// Picks a random skill and leaves at once: to the chase at speed 3 if the player is beyond
    /// that skill's range, otherwise straight to attacking. It exits without a state change if the
    /// player is dead, and every path through the loop ends in yield break, so the loop body runs
    /// once.
    /// </summary>
    private IEnumerator IdleProc()
    {
        float Dist = 0f;

        if(GameManager.Instance.playerActor.IsDead)
        {
            yield break;
        }

        while(true)
        {
            if(TargetPlayer.IsDead)
            {
                yield break;
            }

            Dist = Vector3.Distance(transform.position, TargetPlayer.transform.position);

            CurrentSkillIdx = Random.Range(0, HighEnemyOwner.SkillSet.Length);

            if(Dist > HighEnemyOwner.SkillSet[CurrentSkillIdx].SkillRange)
            {
                FSMDashSpeed = 3f;

                ChangeState(E_FSMState.E_ENEMY_DASH);
                yield break;
            }

            ChangeState(E_FSMState.E_ATTACKING);
            yield break;
        }
    }

    private void IdleEnd() 
    {
    }

    #endregion
}
