/*
 * Sets up a boss-type enemy and applies player damage to it, keeping an optional life gauge in
 * step. StartActor must run first: it copies stats, builds hidden drops from the boss drop set,
 * loads effects, finds components, and builds the skill table. Both damage methods compute damage
 * through CombatStatsManager and update the gauge. At zero life they disable colliders and trigger
 * death.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighEnemyActor : Actor
{
    public int SpawnIdx = 0;    
    
    public HighEnemyStateFSMGeneral StateFSM;
    public float AttackRange = 0.0f;

    public EnemyStatsDTO EstateDto;
    public float HighEnemyMoveSpeed;
    public GameObject GeneralDamageEffect;
    public GameObject DieEffect;
    public GameObject DieCommonEffect;
    public GameObject EnemyProjectile;

    public int DropType = -1;
    public float DropValue = 0.0f;
	public List<GameObject> listDropItem = new List<GameObject>();

    public Gloval.e_EnemyType EnemyAtkType = Gloval.e_EnemyType.E_BOSS;
    /// <summary>
    /// SetHighEnemySkill replaces this with an array sized to the usable skill entries.
    /// </summary>
    public HighEnemySkillSet[] SkillSet = new HighEnemySkillSet[1];
    
    public AnimationClip HitAnimation;

    public Transform SkillEffStartPos = null;

    /// <summary>
    /// Optional. When it is assigned, its fill tracks current life over LifeMax.
    /// </summary>
    public UISprite spGauge = null;
    public GameObject BossGaugeObj = null;
    
    public float OriginDashSpeed = 3.0f;
    
    public void StartActor(EnemyStatsDTO _EstatsDto, DropDTO _Dropdto)
    {
        EstateDto = _EstatsDto;

        CurrentLifePoint = EstateDto.LifeMax;
        CurrentManaPoint = EstateDto.ManaMax;
		
        HighEnemyMoveSpeed = EstateDto.MoveSpeed;

        //보스의 경우 드랍은 보스 드랍셋
        for(int i = 0; i < EstateDto.BossDropSet.Count; ++i)
        {
            // Entries with DropType -1 add nothing. Every other entry adds DropCount inactive
            // objects; for example, counts of 2 and 1 give three objects.
            if(-1 == EstateDto.BossDropSet[i].DropType)
            {
                continue;
            }

            for(int j = 0; j < EstateDto.BossDropSet[i].DropCount; ++j) //악세사리 드랍
		    {
                GameObject objDrop = PathTable.GetDropItem(EstateDto.BossDropSet[i].DropType, EstateDto.BossDropSet[i].DropValue);
			    objDrop.SetActive(false);
			    listDropItem.Add( objDrop );
            }
        }

        //로그라이크모드 경험치 드랍
        PathTable.CreateEXPPrefab(EstateDto.Drop_Exp, listDropItem);
		
		// These values are only stored here. Unlike the regular enemy, this single drop record
		// creates no object.
		DropType = _Dropdto.DropType;
        DropValue = _Dropdto.DropValue;

		GeneralDamageEffect = Resources.Load( PathTable.GetEffect(EstateDto.Eff_Hit) ) as GameObject;
		DieEffect = Resources.Load( PathTable.GetEffect(EstateDto.Eff_Die) ) as GameObject;
		// A shared boss death effect is loaded by fixed name, on top of the per-enemy one.
		DieCommonEffect = Resources.Load( PathTable.GetEffect("eff_common_boss_die") ) as GameObject;

        if (null == Rigid)
        {
            Rigid = this.GetComponent<Rigidbody>();
        }

        Model = GetComponentInChildren<Animation>().gameObject;

		EnemyAtkType = (Gloval.e_EnemyType)EstateDto.Type;

        StateFSM = GetComponent<HighEnemyStateFSMGeneral>();
     
        anim = Model.GetComponent<Animation>();

        CollCapsule = GetComponent<CapsuleCollider>();

        // SetHighEnemySkill needs anim, so it must follow the lookup above. SetState is empty in
        // this class.
        SetState();

        SetHighEnemySkill();
        GetWeaponCollider();
    }
    private void GetWeaponCollider()
    {
        WeaponCollider = GetComponentInChildren<EnemyWeaponColiider>().GetComponent<SphereCollider>();
        WeaponCollider.enabled = false;
    }

    /// <summary>
    /// Works in two passes. The first pass counts the entries whose Ani_Name lacks "-1" to size
    /// SkillSet. The second fills the array through a separate idx, so skipped entries leave no
    /// gaps. For example, five entries with two skipped give slots 0 to 2.
    /// </summary>
    public void SetHighEnemySkill()
    {
        // The skill effect origin is the transform of the first child that has
        // SkillEffectStartScript.
        SkillEffStartPos = GetComponentInChildren<SkillEffectStartScript>().transform;

        int count = 0;

        for(int i = 0; i < EstateDto.EnemySkillSet.Count; ++i)
        {
            if(true != EstateDto.EnemySkillSet[i].Ani_Name.Contains("-1"))
            {
                count++;
            }
        }

        SkillSet = new HighEnemySkillSet[count];

        int idx = 0;
        for(int i = 0; i < EstateDto.EnemySkillSet.Count; ++i)
        {
            if(EstateDto.EnemySkillSet[i].Ani_Name.Contains("-1"))
            {
                continue;
            }
            SkillSet[idx] = new HighEnemySkillSet();
            SkillSet[idx].ESkillStyle = (Gloval.E_SKILL_STYLE)EstateDto.EnemySkillSet[i].Set_Type;
            SkillSet[idx].SkillRange = EstateDto.EnemySkillSet[i].Set_Range;
            SkillSet[idx].DelayTime = EstateDto.EnemySkillSet[i].Set_Delay;
            // Each skill clip is loaded from Resources and added to anim under its own name,
            // beside the base clips.
            SkillSet[idx].SkillAni = Resources.Load(PathTable.AnimationPath + EstateDto.EnemySkillSet[i].Ani_Name) as AnimationClip;
            anim.AddClip(SkillSet[idx].SkillAni, SkillSet[idx].SkillAni.name);
            SkillSet[idx].AniTime = EstateDto.EnemySkillSet[i].Ani_time;
            SkillSet[idx].SkillEffect = Resources.Load(PathTable.EffectPath + EstateDto.EnemySkillSet[i].Eff_Name) as GameObject;
            SkillSet[idx].ProjectileCount = EstateDto.EnemySkillSet[i].Eff_Count;
            SkillSet[idx].ConditionType = (Gloval.E_CONDITION)EstateDto.EnemySkillSet[i].Cond_Type;
            SkillSet[idx].ConditionValue = EstateDto.EnemySkillSet[i].Cond_Value;
            idx++;
        }
        
        DieAnimation = anim.GetClip(EstateDto.Ani_Die);
        RunAnimation = anim.GetClip(EstateDto.Ani_Run);
        IdleAnimation = anim.GetClip(EstateDto.Ani_Idle);
        BasicWeaponAnimation = anim.GetClip(EstateDto.Ani_Attack);
        HitAnimation = anim.GetClip(EstateDto.Ani_Hit);
    }

    public void GeneralDamage(PlayerActor _PlayerActor)
    {
        // Boss damage uses stats only. Unlike the regular enemy, it sets no condition on the
        // player.
        CombatStatsManager Combts = new CombatStatsManager();
        CombatStatsDTO tempstats = Combts._Attack(_PlayerActor.Hstatsdto, EstateDto);
        CurrentLifePoint -= tempstats.Damage;

        if(null != spGauge)
        {
            // The fill is life divided by LifeMax; for example, 300 of 1200 gives 0.25.
            spGauge.fillAmount = CurrentLifePoint / EstateDto.LifeMax;
        }


        //피가 0이하가 되면
        if(0.0f >= CurrentLifePoint)
        {
             CollCapsule.enabled = false;

            // Only the first child HighEnemyBodyCollider has its sphere disabled.
            GetComponentInChildren<HighEnemyBodyCollider>().GetComponent<SphereCollider>().enabled = false;
            

            IsDead = true;
            
            StateFSM.DieImmediatly();
        }
    }
    /// <summary>
    /// Skipped once IsDead is set. The weapon from the first equipment entry's weapon_a_uno is
    /// added to the damage calculation.
    /// </summary>
    public void SkillDamage(PlayerActor _PlayerActor)
    {
        
            //이미 사망하지 않았으면
        if(true != IsDead)
        {
        
            CombatStatsManager Combts = new CombatStatsManager();
            

            IEquipDTO temp_item = InvenEquipmentManager._getOne( _PlayerActor.IequipList , 0);
            Dictionary<long, IWeaponDTO>   temp_list = InvenWeaponManager._getList();
            IWeaponDTO                     temp_Weapon = InvenWeaponManager._getOne( temp_list, temp_item.weapon_a_uno );

			CombatStatsDTO tempstats = Combts._Attack(_PlayerActor.Hstatsdto, EstateDto, temp_Weapon );

			CurrentLifePoint -= tempstats.Damage;

            if(null != spGauge)
            {
                spGauge.fillAmount = CurrentLifePoint / EstateDto.LifeMax;
            }
            //피가 0이하가 되면
            if(0.0f >= CurrentLifePoint)
            {
                CollCapsule.enabled = false;

                GetComponentInChildren<HighEnemyBodyCollider>().GetComponent<SphereCollider>().enabled = false;
                

                IsDead = true;
                StateFSM.DieImmediatly();
            }
        }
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

}
