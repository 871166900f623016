/*
 * Drives the player character. On Start it pulls equipment and ability lists from the inventory
 * managers, loads hero stats, and swaps armor and weapon models according to tutorial progress. It
 * then sets animation clips and skill effects and fills the HP, MP and EXP gauges. Damage arrives
 * through GeneralDamage and SkillDamage, which subtract combat results from CurrentLifePoint, may
 * start HP regeneration, and kill the player at zero or below. RecoveryHP and RecoveryMP add a
 * fixed share per frame until the maximum, guarded by isHpRecovery and isMpRecovery. Picked-up
 * drops change gold, keys, HP, MP or experience, and enough experience levels the player up and
 * refills the gauges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Actor subclass holding the hero's data snapshots (stats, profile, equipment and ability
/// dictionaries), its current skill setup and the UI feedback references used by the methods below.
/// </summary>
public class PlayerActor : Actor
{
    /// <summary>
    /// Hand type codes; NONE is -1, so the first real value, One_Hand, is 0.
    /// </summary>
    public enum e_Weapon_Hand_Type
    {
        NONE = -1,
        One_Hand,
        Two_Hand
    }

    /// <summary>
    /// Weapon category codes start at 301 rather than following on from e_None; _MAX sits one past
    /// e_Wand, the last category.
    /// </summary>
    public enum e_Weapon_Type
    {
        e_None = 0,
        e_Sword = 301,//검
        e_Blunt = 302,//둔기
        e_Spear = 303,//창
        e_Staff = 304,//지팡이
        e_Wand = 305,//완드
        _MAX = 306,
    }

    /// <summary>
    /// Hero StatsDto
    /// </summary>
    [HideInInspector]
    public HeroStatsDTO Hstatsdto = null;

    /// <summary>
    /// PlayerDto
    /// </summary>
    [HideInInspector]
    public IProfileDTO Profile;

    /// <summary>
    /// HeroEquipmentDto
    /// </summary>
    [HideInInspector]
    public Dictionary<int, IEquipDTO> IequipList = new Dictionary<int, IEquipDTO>();

    /// <summary>
    /// AbilyInventoryDto
    /// </summary>
    [HideInInspector]
    public Dictionary<long, AInvenDTO> AInvenList = new Dictionary<long, AInvenDTO>();

    /// <summary>
    ///  AbilityStatsDto
    /// </summary>
    [HideInInspector]
    public Dictionary<long, AStatsDTO> AstatsList = new Dictionary<long, AStatsDTO>();

    /// <summary>
    /// AbilityWeaponDto
    /// </summary>
    [HideInInspector]
    public Dictionary<long, AWeaponDTO> AweaponList = new Dictionary<long, AWeaponDTO>();

    /// <summary>
    /// EquipDto
    /// </summary>
    [HideInInspector]
    public IEquipDTO equipdto = new IEquipDTO();

    /// <summary>
    /// BackUP HeroModel
    /// </summary>
    [HideInInspector]
    public GameObject BackupModel = null;

    /// <summary>
    /// Player State
    /// </summary>
    [HideInInspector]
    public PlayerStateFSMGeneral StateFSM;

    /// <summary>
    /// Weapon SkillAnimation
    /// </summary>
    [HideInInspector]
    public AnimationClip SkillAnimation = null;

    /// <summary>
    /// Projectile Effect
    /// </summary>
    [HideInInspector]
    public GameObject ProjectileEffect = null;

    /// <summary>
    /// Projectile Hit Effect
    /// </summary>
    [HideInInspector]
    public GameObject ProjectileHitEffect = null;

    /// <summary>
    /// Production Projectile DamageCount
    /// </summary>
    public int ProjectilDamageCount = 0;

    /// <summary>
    /// Player SkinMesh
    /// </summary>
    [HideInInspector]
    public SkinnedMeshRenderer HeadSkinMesh = null;
    [HideInInspector]
    public SkinnedMeshRenderer ArmorSkinMesh = null;
    [HideInInspector]
    public SkinnedMeshRenderer FaceSkinMesh = null;

    /// <summary>
    /// Skill Property
    /// </summary>
    [HideInInspector]
    public SKillProperty skillProperty = null;

    /// <summary>
    /// Skill Style
    /// </summary>
    public Gloval.E_SKILL_STYLE ESkillStyle;

    /// <summary>
    /// Gereral Damage Etffect
    /// </summary>
    [HideInInspector]
    public GameObject GeneralDamageEffect;

    public List<GameObject> listHitenemys = new List<GameObject>();

    /// <summary>
    /// True while a RecoveryMP coroutine runs; the coroutine sets it on entry and clears it when
    /// mana is already full or becomes full.
    /// </summary>
    public bool isMpRecovery = false;
    /// <summary>
    /// Same guard for RecoveryHP; GeneralDamage starts a new HP coroutine only while this is false,
    /// so it does not start a second one while the flag is set.
    /// </summary>
    private bool isHpRecovery = false;

    /// <summary>
    /// Direction marker child; Start creates one from the eff_navigator effect if none is assigned,
    /// and Update turns it toward the stage-clear point while it is active.
    /// </summary>
    public GameObject Navigator = null;
    public Vector3 SkillMovePos = Vector3.zero;

    /// <summary>
    /// Mana regeneration multiplier; RecoveryMP overwrites it every frame, to 1 while attacking or
    /// in attack-idle and to 10 otherwise, so an inspector value does not last through
    /// regeneration.
    /// </summary>
    public float NatualRecovery = 10.0f;
    private float HPRecoveryStartTime;
    private float MPRecoveryStartTime;
    private float RecoveryTime = 1f;

    /// <summary>
    /// While bShake is set, the UIManager ShakeBG overlay stays on until the TweenColor duration
    /// has passed since ShakeTime, which each damage call resets to the hit time.
    /// </summary>
    public bool bShake;
    public float ShakeTime;
    public Transform SkillEffStartPos;
    public AudioSource SFXAudio;
    public AudioClip GetRecoveryItemClip;
    public AudioClip GetPropertyItemClip;
    /// <summary>
    /// The HP background tween is restarted on every damage call to flash the HP gauge.
    /// </summary>
    public TweenAlpha TweenAlphaHPBG;
    public TweenAlpha TweenalplaMPBG;

    void Update()
    {
        // The forward vector is the normalized offset from the player to InGameManager's
        // StageCleartran, so the navigator points straight at it, including any height difference.
        if (Navigator.activeInHierarchy && InGameManager.Instance.StageCleartran != null)
        {
            Navigator.transform.forward = (InGameManager.Instance.StageCleartran.position - transform.position).normalized;
        }

        if (bShake)
        {
            // The overlay stays on while Time.time - ShakeTime is under the tween duration; e.g. a
            // hit at 5.0 with duration 0.5 turns it off from 5.5 on, and a hit during the shake
            // moves ShakeTime forward and extends it.
            if (Time.time - ShakeTime >= UIManager.Instance.ShakeBG.GetComponent<TweenColor>().duration)
            {
                bShake = false;
                UIManager.Instance.ShakeBG.SetActive(false);
            }

            else
            {
                UIManager.Instance.ShakeBG.SetActive(true);
            }
        }
    }


    /// <summary>
    /// state recovery HP
    /// </summary>
    /// <returns></returns>
    public IEnumerator RecoveryHP()
    {
        // Set first, so a caller checking isHpRecovery sees the coroutine as running even if it
        // exits on the full check below.
        isHpRecovery = true;

        // Regeneration per frame is a thirtieth of LifeRecovery; e.g. LifeRecovery 60 adds 2
        // points every frame, which at 30 frames per second equals LifeRecovery per second.
        float Recovertframerate = Hstatsdto.LifeRecovery / (30.0f);

        if (CurrentLifePoint >= Hstatsdto.LifeMax)
        {
            isHpRecovery = false;
            yield break;
        }

        while (true)
        {

            // A pause ends the coroutine outright rather than suspending it.
            if (UIManager.Instance.IsPause)
            {
                yield break;
            }

            // A dead player gets HP forced to 0 before the coroutine stops.
            if (IsDead)
            {
                CurrentLifePoint = 0f;
                yield break;
            }

            CurrentLifePoint += Recovertframerate;
            // On reaching LifeMax the value is clamped, the gauge is refreshed once more and the
            // flag is cleared, so the next hit can restart regeneration.
            if (CurrentLifePoint >= Hstatsdto.LifeMax)
            {
                CurrentLifePoint = Hstatsdto.LifeMax;
                GetHP();
                isHpRecovery = false;
                yield break;
            }
            GetHP();
            yield return null;
        }
    }

    /// <summary>
    /// state recovery MP
    /// </summary>
    /// <returns></returns>
    public IEnumerator RecoveryMP()
    {
        isMpRecovery = true;
        MPRecoveryStartTime = Time.time;

        if (CurrentManaPoint >= Hstatsdto.ManaMax)
        {
            isMpRecovery = false;
            yield break;
        }

        // Base per-frame mana gain is a thirtieth of ManaRecovery, scaled each frame by
        // NatualRecovery.
        float Recovertframerate = Hstatsdto.ManaRecovery / (30.0f);

        while (true)
        {

            if (UIManager.Instance.IsPause)
            {
                yield break;
            }

            if (IsDead)
            {
                CurrentManaPoint = 0f;
                yield break;
            }

            // Regeneration is ten times slower in the attacking and attack-idle states; e.g.
            // ManaRecovery 30 gives 1 per frame while attacking and 10 per frame otherwise.
            if (StateFSM.state == FSMState.E_FSMState.E_ATTACKING || StateFSM.state == FSMState.E_FSMState.E_ATTACK_IDLE)
            {
                NatualRecovery = 1f;
            }

            else
            {
                NatualRecovery = 10f;
            }

            CurrentManaPoint += Recovertframerate * NatualRecovery;

            // On reaching ManaMax the value is clamped and the flag cleared, so RecoveryMP can be
            // started again.
            if (CurrentManaPoint >= Hstatsdto.ManaMax)
            {
                GetMP();
                CurrentManaPoint = Hstatsdto.ManaMax;
                isMpRecovery = false;
                yield break;
            }

            GetMP();

            yield return null;
        }
    }


    void Start()
    {
        // Falls back to this object's Rigidbody only when none was assigned.
        if (null == Rigid)
            Rigid = GetComponent<Rigidbody>();

        // The manager lists must be pulled before SetStats, which looks up slot 0 of IequipList.
        GetRefrashDto();
        // The model is the child carrying the Animation component; BackupModel keeps a reference
        // to it so ChangeFaceParts can take its face object later.
        BackupModel = Model = GetComponentInChildren<Animation>().gameObject;

        StateFSM = GetComponent<PlayerStateFSMGeneral>();

        anim = Model.GetComponent<Animation>();

        CollCapsule = GetComponent<CapsuleCollider>();

        //캐릭터 스텟
        SetStats();

        // Tutorial progress below 4022 is handed to the tutorial data object; the same threshold
        // also gates gauge setup further down.
        if (Profile.tutorial < 4022)
        {
            GameManager.Instance.DataTutorial._set(Profile.tutorial);
        }

        //애니메이션 할당
        GetAnimationClip();

        //장착된 장비 바디아머 변경
        if (4007 < Profile.tutorial) EquipmenetArmor();

        // Past 4022 the clips are fetched again and the idle clip is cross-faded in; armor is
        // swapped only past 4007 and the weapon only past 4006.
        if (4022 < Profile.tutorial)
        {
            GetAnimationClip();
            anim.CrossFade(IdleAnimation.name);
        }

        //장착된 무기 변경
        if (4006 < Profile.tutorial) EquipmenetWeapon();
        //무기 콜라이더 할당
        GetWeaponCollider();

        // HPMP
        if (Profile.tutorial < 4022)
        {
            // Gauges are initialised here only below 4022; SetStats has already filled HP and MP,
            // so both start full.
            SetGauge(UIManager.Instance.HP, UIManager.Instance.MP, UIManager.Instance.EXP);
        }

        if (null == Navigator)
        {
            // The navigator is created once as a child at the player's origin with no rotation,
            // and kept hidden until activated.
            Navigator = Instantiate(Resources.Load(PathTable.GetEffect("eff_navigator"))) as GameObject;
            Navigator.transform.parent = this.transform;
            Navigator.transform.localPosition = Vector3.zero;
            Navigator.transform.localRotation = Quaternion.identity;
            Navigator.SetActive(false);
        }
    }

    /// <summary>
    /// Refrash 비동기화 방지
    /// </summary>
    public void GetRefrashDto()
    {
        // Replaces the four cached dictionaries with the managers' current lists, so later lookups
        // read the state the managers hold at call time.
        IequipList = InvenEquipmentManager._getList();
        AInvenList = AbilityInventoryManager._getList();
        AstatsList = AbilityStatsManager._getList();
        AweaponList = AbilityWeaponManager._getList();
    }

    /// <summary>
    /// Player Stats Attachment
    /// </summary>
    private void SetStats()
    {
        // Slot 0 of the equipment list is the equipment record used by the armor, weapon and face
        // changes.
        equipdto = InvenEquipmentManager._getOne(IequipList, 0);

        //Stats
        Hstatsdto = HeroStatsManager._Init();
        // HP and MP start full from the freshly initialised hero stats.
        CurrentLifePoint = Hstatsdto.LifeMax;
        CurrentManaPoint = Hstatsdto.ManaMax;

        //원소스탯
        UIManager.Instance.Gold.text = Profile.Gold.ToString();
        UIManager.Instance.Key.text = Profile.Key.ToString();
        // The stage label reads as "# " plus the stage level, e.g. "# 12".
        UIManager.Instance.Stage.text = "# " + Profile.StageLevel.ToString();
    }

    /// <summary>
    /// 직업변경 외모바꾸기 테스트
    /// </summary>
    public void ChangeFaceParts()
    {
        // The equipment record is rewritten with its own face_uno before the face item is looked
        // up; with a matching record the face mesh is swapped via PathTable, otherwise the face
        // object from BackupModel is moved onto the current model.
        equipdto = InvenEquipmentManager._changeEquip(equipdto, "face", equipdto.face_uno);

        Dictionary<long, IFaceDTO> ifacelist = InvenFaceManager._getList();
        IFaceDTO ifaceDTO = InvenFaceManager._getOne(ifacelist, equipdto.face_uno);

        if (ifaceDTO != null)
        {
            PathTable.ChangeFaceSkinMesh(Model.GetComponent<AnimationEvent>().EquipFace, ifaceDTO.Prefab);
        }

        else
        {
            // The backup's first face child is reparented before BackupModel is destroyed, so it
            // survives the Destroy; its local position, rotation and scale are then reset to sit
            // exactly on the new mount.
            GameManager.Instance.playerActor.BackupModel.GetComponent<AnimationEvent>().EquipFace.GetChild(0).parent = Model.GetComponent<AnimationEvent>().EquipFace;
            Model.GetComponent<AnimationEvent>().EquipFace.GetChild(0).localPosition = Vector3.zero;
            Model.GetComponent<AnimationEvent>().EquipFace.GetChild(0).localRotation = Quaternion.identity;
            Model.GetComponent<AnimationEvent>().EquipFace.GetChild(0).localScale = Vector3.one;
            Destroy(GameManager.Instance.playerActor.BackupModel);
        }
    }

    /// <summary>
    /// 장착 장비 변경 갑옷
    /// </summary>
    public void EquipmenetArmor()
    {
        // armor_uno is written back through _changeEquip, then its armor record supplies the
        // prefab whose skinned mesh replaces the one on the model's EquipArmor mount; an armor
        // record must exist for that armor_uno.
        equipdto = InvenEquipmentManager._changeEquip(equipdto, "armor", equipdto.armor_uno);

        Dictionary<long, IArmorDTO> iarmorlist = InvenArmorManager._getList();
        IArmorDTO iarmorDTO = InvenArmorManager._getOne(iarmorlist, equipdto.armor_uno);

        AnimationEvent animationEvent = Model.GetComponent<AnimationEvent>();
        PathTable.ChangeArmorSkinMesh(animationEvent.EquipArmor, iarmorDTO.Prefab, false);
    }

    /// <summary>
    /// 무기 이펙트 프리팹 설정
    /// </summary>
    /// <param name="_MainWeaponInfo">무기정보</param>
    public void SetEffectPrafb(IWeaponDTO _MainWeaponInfo)
    {
        // Loads the pickup sounds that GetDropValue plays.
        GetRecoveryItemClip = Resources.Load(PathTable.SoundPathSFX + PathTable.GetRecoveryItem) as AudioClip;
        GetPropertyItemClip = Resources.Load(PathTable.SoundPathSFX + PathTable.GetProertyItem) as AudioClip;

        // ESkillStyle still holds the previous weapon's style here; only the laser style
        // instantiates FireEffect into the scene, so only that instance is destroyed before the
        // new setup replaces it.
        if (null != skillProperty && ESkillStyle.Equals(Gloval.E_SKILL_STYLE.STYLE_LAZER))
            Destroy(skillProperty.FireEffect);

        skillProperty = new SKillProperty();
        // The weapon's numeric Skill_Style is cast straight to the enum.
        ESkillStyle = (Gloval.E_SKILL_STYLE)_MainWeaponInfo.Skill_Style;

        // Every listed style shares the basic projectile and hit effects; a style outside the list
        // keeps whatever effects were loaded before.
        switch (ESkillStyle)
        {
            case Gloval.E_SKILL_STYLE.STYLE_MELEE:
            case Gloval.E_SKILL_STYLE.STYLE_DIRECTION:
            case Gloval.E_SKILL_STYLE.STYLE_GUIDE:
            case Gloval.E_SKILL_STYLE.STYLE_SPLASH:
            case Gloval.E_SKILL_STYLE.STYLE_CHAIN:
            case Gloval.E_SKILL_STYLE.STYLE_LAZER:
                ProjectileEffect = Resources.Load(PathTable.GetEffect(PathTable.BasicProjectileEffect)) as GameObject;
                ProjectileHitEffect = Resources.Load(PathTable.GetEffect(PathTable.BasicProjectileHitEffect)) as GameObject;
                break;
        }

        //스킬 애니메이션 루프 횟수
        skillProperty.AniLoopCount = _MainWeaponInfo.Skill_Ani_Loop;

        //필수이팩트 소비될 이펙트
        if (!_MainWeaponInfo.Skill_Eff_Onhit.Equals("-1"))
            skillProperty.SkillDamageEffect = Resources.Load(PathTable.GetEffect(_MainWeaponInfo.Skill_Eff_Onhit)) as GameObject;

        //필수이팩트 기본 이펙트
        skillProperty.FireEffect = Resources.Load(PathTable.GetEffect(_MainWeaponInfo.Skill_Eff)) as GameObject;
        // The scale is set on the loaded prefab, so objects later instantiated from it start at
        // Skill_Eff_Size on every axis; a Skill_Eff_Onhit of "-1" above means no on-hit effect is
        // loaded.
        skillProperty.FireEffect.transform.localScale = new Vector3(_MainWeaponInfo.Skill_Eff_Size, _MainWeaponInfo.Skill_Eff_Size, _MainWeaponInfo.Skill_Eff_Size);

        //이펙트 횟수
        ProjectilDamageCount = skillProperty.DamageEffectCount = _MainWeaponInfo.Skill_Eff_Count;

        //공격 이펙트
        GeneralDamageEffect = Resources.Load(PathTable.GetEffect("eff_hero_hit")) as GameObject;

        // For a laser, the fire effect becomes one scene instance attached to the player, 0.5 up
        // and 1 ahead, with z scale 0.5 overriding the size above; it starts hidden and its
        // EffectColliderControl is handed to the state machine as MeleeEffect.
        if (ESkillStyle.Equals(Gloval.E_SKILL_STYLE.STYLE_LAZER))
        {
            skillProperty.FireEffect = Instantiate(skillProperty.FireEffect);

            skillProperty.FireEffect.transform.parent = this.transform;
            skillProperty.FireEffect.transform.localRotation = Quaternion.identity;
            skillProperty.FireEffect.transform.localPosition = new Vector3(0f, 0.5f, 1f);
            skillProperty.FireEffect.transform.localScale = new Vector3(1, 1, 0.5f);
            skillProperty.FireEffect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_LAZER;

            skillProperty.FireEffect.SetActive(false);
            StateFSM.MeleeEffect = skillProperty.FireEffect.GetComponent<EffectColliderControl>();
        }
    }

    /// <summary>
    /// 장착 장비 변경 무기 기본공격 및 스킬
    /// </summary>
    public void EquipmenetWeapon()
    {
        // The weapon in slot weapon_a_uno supplies the hand type, the right and left prefabs, the
        // skill clip and the effects; the model is attached last, after the clip and effect setup.
        Dictionary<long, IWeaponDTO> iweaponlist = InvenWeaponManager._getList();
        IWeaponDTO iweaponDTO = InvenWeaponManager._getOne(iweaponlist, equipdto.weapon_a_uno);

        int equipType = iweaponDTO.HandType;

        // Index 0 holds the right-hand prefab and index 1 the left-hand one.
        string[] weapons = new string[2];// 1 is rightHand 2 is leftHand;
        weapons[0] = iweaponDTO.Prefab_R;
        weapons[1] = iweaponDTO.Prefab_L;

        SetCurrentWeaponAniClip(equipdto);
        SetEffectPrafb(iweaponDTO);

        PathTable.SetWeaponModel(weapons, this, equipType);
    }

    /// <summary>
    /// 일반데미시지 계산식
    /// </summary>
    /// <param name="_EnemyActor">공격하는 적</param>
    public void GeneralDamage(Actor _EnemyActor)
    {
        // Combat results come from CombatStatsManager._Attack with the attacker's stat record and
        // the hero stats.
        CombatStatsManager cmanager = new CombatStatsManager();
        CombatStatsDTO combatStatsDTO;

        // 컨디션 액터 할당
        StateFSM.ConditionActor = _EnemyActor;

        // The type is matched exactly: only an EnemyActor itself takes the first branch, and any
        // other actor is cast to HighEnemyActor, so callers must pass one of those two types.
        if (_EnemyActor.GetType().Equals(typeof(EnemyActor)))
        {
            combatStatsDTO = cmanager._Attack(((EnemyActor)_EnemyActor).EstateDto, Hstatsdto);
        }

        else
        {
            combatStatsDTO = cmanager._Attack(((HighEnemyActor)_EnemyActor).EstateDto, Hstatsdto);
        }

        // The HP background flash plays even when the tutorial check below skips the damage.
        TweenAlphaHPBG.ResetToBeginning();
        TweenAlphaHPBG.PlayForward();

        //튜토리얼 진행중일때는 리턴
        if (4023 > Profile.tutorial)
            return;

        // Below tutorial 4023 the method has already returned, so the player takes no HP loss or
        // condition during those steps.
        CurrentLifePoint -= combatStatsDTO.Damage;

        // The condition type from the combat result is stored on the player.
        eCondition = (Gloval.E_CONDITION)combatStatsDTO.Cond_Type;

        GetHP();

        // Any hit that leaves HP under the maximum starts regeneration, unless a RecoveryHP run is
        // already flagged.
        if (CurrentLifePoint < Hstatsdto.LifeMax && !isHpRecovery)
        {
            StartCoroutine(RecoveryHP());
        }

        // At zero or below, the body SphereCollider is switched off, the player is marked dead and
        // the state machine kills it at once; a running RecoveryHP then sets HP to 0 and stops.
        if (0f >= CurrentLifePoint)
        {
            GetComponentInChildren<PlayerBodyCollider>().GetComponent<SphereCollider>().enabled = false;
            IsDead = true;

            StateFSM.DieImmediatly();
        }

        // Restarts the shake timer that Update compares against the tween duration.
        ShakeTime = Time.time;
    }

    /// <summary>
    /// 스킬 데미지
    /// </summary>
    /// <param name="_EnemyActor"></param>
    public void SkillDamage(EnemyActor _EnemyActor)
    {
        // Unlike GeneralDamage, this takes only an EnemyActor, has no tutorial exemption and
        // starts no HP regeneration.
        CombatStatsManager cmanager = new CombatStatsManager();
        CombatStatsDTO combatStatsDTO = cmanager._Attack(_EnemyActor.EstateDto, Hstatsdto);

        CurrentLifePoint -= combatStatsDTO.Damage;
        TweenAlphaHPBG.ResetToBeginning();
        TweenAlphaHPBG.PlayForward();

        // Condition Enemy Default
        StateFSM.ConditionActor.eCondition = (Gloval.E_CONDITION)combatStatsDTO.Cond_Type;


        // The result's condition is written on StateFSM.ConditionActor, the actor last stored
        // there (GeneralDamage stores its attacker), not on the player; knockback lasts Cond_Value
        // times 6.6, e.g. 0.5 gives 3.3.
        if (StateFSM.ConditionActor.eCondition == Gloval.E_CONDITION.E_KNOCKBACK)
        {
            StateFSM.ConditionActor.ConditionDuration = combatStatsDTO.Cond_Value * 6.6f;
        }

        // Death handling matches GeneralDamage.
        if (0f >= CurrentLifePoint)
        {
            GetComponentInChildren<PlayerBodyCollider>().GetComponent<SphereCollider>().enabled = false;
            IsDead = true;

            StateFSM.DieImmediatly();
        }

        ShakeTime = Time.time;
    }

    /// <summary>
    /// 이펙트 장조 변경
    /// </summary>
    /// <param name="_Iequipdto"></param>
    public void SetCurrentWeaponAniClip(IEquipDTO _Iequipdto)
    {
        // Looks up the equipped weapon record, has PathTable load its Skill_Ani into
        // SkillAnimation, then re-reads the base clips from the animation component.
        Dictionary<long, IWeaponDTO> iweaponlist = InvenWeaponManager._getList();
        IWeaponDTO iweaponDTO = InvenWeaponManager._getOne(iweaponlist, _Iequipdto.weapon_a_uno);

        PathTable.GetWeaponAniClip(this, ref SkillAnimation, iweaponDTO.Skill_Ani);
        GetAnimationClip();
    }

    /// <summary>
    /// Weapon-record overload: besides the clip, it refreshes the skill loop count, effects and
    /// damage count on the existing skillProperty, so SetEffectPrafb must have run first; the style
    /// stays the one SetEffectPrafb stored.
    /// </summary>
    public void SetCurrentWeaponAniClip(IWeaponDTO _Iweapondto)
    {
        PathTable.GetWeaponAniClip(this, ref SkillAnimation, _Iweapondto.Skill_Ani);
        GetAnimationClip();

        skillProperty.AniLoopCount = _Iweapondto.Skill_Ani_Loop;

        // With "-1" no on-hit effect is loaded and the previous SkillDamageEffect is kept.
        if (!_Iweapondto.Skill_Eff_Onhit.Equals("-1"))
            skillProperty.SkillDamageEffect = Resources.Load(PathTable.GetEffect(_Iweapondto.Skill_Eff_Onhit)) as GameObject;

        skillProperty.FireEffect = Resources.Load(PathTable.GetEffect(_Iweapondto.Skill_Eff)) as GameObject;
        skillProperty.FireEffect.transform.localScale = new Vector3(_Iweapondto.Skill_Eff_Size, _Iweapondto.Skill_Eff_Size, _Iweapondto.Skill_Eff_Size);
        ProjectilDamageCount = skillProperty.DamageEffectCount = _Iweapondto.Skill_Eff_Count;


        // Same laser setup as in SetEffectPrafb, decided by the stored ESkillStyle.
        if (ESkillStyle.Equals(Gloval.E_SKILL_STYLE.STYLE_LAZER))
        {
            skillProperty.FireEffect = Instantiate(skillProperty.FireEffect);

            skillProperty.FireEffect.transform.parent = this.transform;
            skillProperty.FireEffect.transform.localRotation = Quaternion.identity;
            skillProperty.FireEffect.transform.localPosition = new Vector3(0f, 0.5f, 1f);
            skillProperty.FireEffect.transform.localScale = new Vector3(1, 1, 0.5f);
            skillProperty.FireEffect.GetComponent<Projectile>().ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_LAZER;

            skillProperty.FireEffect.SetActive(false);
            StateFSM.MeleeEffect = skillProperty.FireEffect.GetComponent<EffectColliderControl>();
        }
    }

    /// <summary>
    /// 애니메이션 클립 얻기
    /// </summary>
    public void GetAnimationClip()
    {
        // Base clips are fetched by name from the model's Animation; ConditionAnimation reuses the
        // idle clip.
        RunAnimation = anim.GetClip("ani_hero_run");
        IdleAnimation = anim.GetClip("ani_hero_idle");
        DieAnimation = anim.GetClip("ani_hero_die");
        ConditionAnimation = anim.GetClip("ani_hero_idle");
    }

    /// <summary>
    /// 무기 Collider 얻어서 저장.
    /// </summary>
    private void GetWeaponCollider()
    {
        // The weapon hit sphere comes from the first PlayerWeaponCollider under the player and
        // starts disabled; ActiveWeaponCollider and DeActiveWeaponCollider toggle it.
        WeaponCollider = this.GetComponentInChildren<PlayerWeaponCollider>().GetComponent<SphereCollider>();
        WeaponCollider.enabled = false;
    }

    public override void SetState()
    {
    }

    public override void ActiveWeaponCollider()
    {
        WeaponCollider.enabled = true;
    }

    public override void DeActiveWeaponCollider()
    {
        WeaponCollider.enabled = false;
    }

    /// <summary>
    /// MP 게이지 갱신
    /// </summary>
    public void GetMP()
    {
        // The MP fill is current over maximum, e.g. 30 of 120 mana gives 0.25.
        UIManager.Instance.MP.fillAmount = CurrentManaPoint / Hstatsdto.ManaMax;
    }

    /// <summary>
    /// HP 게이지 갱신
    /// </summary>
    public void GetHP()
    {
        // The HP fill is current over maximum, e.g. 75 of 100 gives 0.75.
        UIManager.Instance.HP.fillAmount = CurrentLifePoint / Hstatsdto.LifeMax;
    }

    /// <summary>
    /// EXP 게이지 갱신
    /// </summary>
    public void GetEXP()
    { 
        // Once CurExp reaches MaxExp, this plays the level-up effect, levels up the profile, drops
        // a burst of experience orbs and refreshes the gauges, and that SetGauge call zeroes
        // CurExp if it is still at or above MaxExp.
        if (Profile.CurExp >= Profile.MaxExp)
        {
            PathTable.LevelUpEffect();
            AbilityStatsManager._ProfileLevelUp();
            // Random.Range with int bounds excludes 21, so 10 to 20 orbs are requested; null drops
            // are skipped.
            for (int i = Random.Range(10, 21),count = 0; count < i; ++count )
            {
                GameObject GoEXPOrb = PathTable.GetDropItem((int)Gloval.e_ItemType.E_EXP, 0.0f);
                
                if(null != GoEXPOrb)
                {
                    // Each orb lands within 2 units of the player horizontally, at a fixed height
                    // of 0.15.
                    Vector3 dropPos = this.transform.position + (Random.insideUnitSphere * 2.0f);
                    GoEXPOrb.transform.position = new Vector3(dropPos.x, 0.15f , dropPos.z) ;
                }
            }

            RefrashGauge();
        }

        // The float casts keep the ratio fractional; e.g. 30 of 120 gives 0.25 rather than an
        // integer 0.
        UIManager.Instance.EXP.fillAmount = (float)Profile.CurExp / (float)Profile.MaxExp;
    }


    /// <summary>
    /// 게이지 초기화
    /// </summary>
    public void SetGauge(UISprite _Hp, UISprite _Mp, UISprite _Exp)
    {
        // Fills the three sprites passed in; experience at or above the maximum is reset to 0
        // before the EXP fill is computed.
        _Hp.fillAmount = CurrentLifePoint / Hstatsdto.LifeMax;
        _Mp.fillAmount = CurrentManaPoint / Hstatsdto.ManaMax;
        if (Profile.CurExp >= Profile.MaxExp)
        {
            Profile.CurExp = 0;
        }
        _Exp.fillAmount = (float)Profile.CurExp / (float)Profile.MaxExp;
    }


    /// <summary>
    ///  스테이지 시작할때 몬스터를 캐싱한다.
    /// </summary>
    /// <param name="_battledto"></param>
    public IEnumerator StageMonsterCache(BattleStageDTO _battledto)
    {
        // Each spawn entry's prefab is loaded, instantiated at height 1000 out of play and
        // destroyed at once, so its resources are loaded ahead of the stage; the only yield is the
        // final break, so the whole loop runs in the first step.
        for (int i = 0; i < _battledto.SpawnList.Count; i++)
        {
            GameObject GoEnemy = Instantiate(Resources.Load(PathTable.GetEnemyPrefabName(_battledto.SpawnList[i].Prefab))) as GameObject;
            GoEnemy.transform.position = new Vector3(0, 1000, 0);
            Object.DestroyObject(GoEnemy);
        }
        yield break;
    }


    /// <summary>
    /// 플레이어가 드랍 아이템을 획득했을 멈 
    /// </summary>
    /// <param name="_DropItemValue"></param>
    public void GetDropValue(DropItemProperty _DropItemValue)
    {
        // Plays the pickup sound and applies the drop by type; gold and keys count only when the
        // drop's stage is BATTLE, though their icon tween plays either way.
        switch ((Gloval.e_ItemType)_DropItemValue.DropItemType)
        {
            case Gloval.e_ItemType.E_GOLD:
                SFXAudio.clip = GetPropertyItemClip;
                SFXAudio.Play();
                if (_DropItemValue.eDItemStage == Gloval.E_GAME_STATE.BATTLE)
                {
                    InGameManager.Instance.StageGold += (int)_DropItemValue.Value;
                    Profile.Gold += (int)_DropItemValue.Value;
                    UIManager.Instance.Gold.text = Profile.Gold.ToString();
                }
                UIManager.Instance.GoldIcon.GetComponent<TweenScale>().ResetToBeginning();
                UIManager.Instance.GoldIcon.GetComponent<TweenScale>().PlayForward();
                break;
            case Gloval.e_ItemType.E_KEY:
                SFXAudio.clip = GetPropertyItemClip;
                SFXAudio.Play();
                if (_DropItemValue.eDItemStage == Gloval.E_GAME_STATE.BATTLE)
                {
                    InGameManager.Instance.StageKey += (int)_DropItemValue.Value;
                    Profile.Key += (int)_DropItemValue.Value;
                    UIManager.Instance.Key.text = Profile.Key.ToString();
                }
                UIManager.Instance.KeyIcon.GetComponent<TweenScale>().ResetToBeginning();
                UIManager.Instance.KeyIcon.GetComponent<TweenScale>().PlayForward();
                break;
            // HP and MP pickups add the value, clamp at the maximum and refresh the gauge.
            case Gloval.e_ItemType.E_HP:
                SFXAudio.clip = GetRecoveryItemClip;
                SFXAudio.Play();
                CurrentLifePoint += _DropItemValue.Value;

                UIManager.Instance.HP.GetComponent<TweenScale>().ResetToBeginning();
                UIManager.Instance.HP.GetComponent<TweenScale>().PlayForward();

                if (CurrentLifePoint >= Hstatsdto.LifeMax)
                {
                    CurrentLifePoint = Hstatsdto.LifeMax;
                }
                GetHP();
                break;
            case Gloval.e_ItemType.E_MP:
                SFXAudio.clip = GetRecoveryItemClip;
                SFXAudio.Play();
                CurrentManaPoint += _DropItemValue.Value;
                UIManager.Instance.MP.GetComponent<TweenScale>().ResetToBeginning();
                UIManager.Instance.MP.GetComponent<TweenScale>().PlayForward();

                if (CurrentManaPoint >= Hstatsdto.ManaMax)
                {
                    CurrentManaPoint = Hstatsdto.ManaMax;
                }
                GetMP();
                break;
            // Experience goes to both the stage total and the profile, and GetEXP may then level
            // the player up.
            case Gloval.e_ItemType.E_EXP:
                SFXAudio.clip = GetPropertyItemClip;
                SFXAudio.Play();
                InGameManager.Instance.StageEXP += (int)_DropItemValue.Value;
                Profile.CurExp += (int)_DropItemValue.Value;
                GetEXP();
                break;
        }

        // The drop object is destroyed for every type, including one that matched no case.
        Destroy(_DropItemValue.gameObject);
    }

    /// <summary>
    /// Hp , MP Refrash
    /// </summary>
    public void RefrashGauge()
    {
        // Re-reads hero stats, refills HP and MP to the new maxima and redraws all three gauges.
        Hstatsdto = HeroStatsManager._Init();
        CurrentLifePoint = Hstatsdto.LifeMax;
        CurrentManaPoint = Hstatsdto.ManaMax;
        SetGauge(UIManager.Instance.HP, UIManager.Instance.MP, UIManager.Instance.EXP);
    }
}
