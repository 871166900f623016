/*
 * Sets up a regular enemy from its stats and drop data, and applies player damage to it.
 * StartActor must run first: it fills life, mana, drops, effects, components and attack range.
 * Both damage methods compute damage through CombatStatsManager, write the resulting condition
 * onto the attacking player, and enter the condition state once. At zero life they disable
 * colliders and trigger death.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyActor : Actor
{
    public int SpawnIdx = 0;    
    
    public EnemyStateFSMGeneral StateFSM;
    public float AttackRange = 0.0f;

    public EnemyStatsDTO EstateDto;

    public GameObject GeneralDamageEffect;
    public GameObject DieEffect;
    public GameObject EnemyProjectile;

    public int DropType = -1;
    public float DropValue = 0.0f;
	public List<GameObject> listDropItem = new List<GameObject>();

    public Gloval.e_EnemyType EnemyAtkType = Gloval.e_EnemyType.E_WORKER;
    
    public AnimationClip HitAnimation;

    public float OriginDashSpeed = 3.0f;
    

    /// <summary>
    /// EstateDto must be stored before anything reads it. Model and anim must be found before
    /// GetAnimationClip, which reads its clips from anim.
    /// </summary>
    public void StartActor(EnemyStatsDTO _EstatsDto, DropDTO _Dropdto)
    {
        EstateDto = _EstatsDto;

        CurrentLifePoint = EstateDto.LifeMax;
        CurrentManaPoint = EstateDto.ManaMax;
		
		DropType = _Dropdto.DropType;
        DropValue = _Dropdto.DropValue;

        

        // Only a positive DropValue creates an extra drop. That object is deactivated at once and
        // kept in listDropItem.
        if(0.0f < DropValue) //악세사리 드랍
		{
			GameObject objDrop = PathTable.GetDropItem(DropType, DropValue);
			objDrop.SetActive(false);
			listDropItem.Add( objDrop );
		}		

		//로그라이크모드 경험치 드랍
		PathTable.CreateEXPPrefab(EstateDto.Drop_Exp, listDropItem);

		GeneralDamageEffect = Resources.Load( PathTable.GetEffect(EstateDto.Eff_Hit) ) as GameObject;
		DieEffect = Resources.Load( PathTable.GetEffect(EstateDto.Eff_Die) ) as GameObject;

        if (null == Rigid)
        {
            Rigid = this.GetComponent<Rigidbody>();
        }

        // GetComponentInChildren also checks this object itself. The model's name later decides
        // the attack range.
        Model = GetComponentInChildren<Animation>().gameObject;

		EnemyAtkType = (Gloval.e_EnemyType)EstateDto.Type;

        StateFSM = GetComponent<EnemyStateFSMGeneral>();

        // Attack range by type: 4.0 for mid range and 5.5 for long range. Worker and dash get 1.2
        // if the model name contains "spider", otherwise 0.8. Any other type keeps the state
        // machine's current range.
        switch(EnemyAtkType)
        {
            case Gloval.e_EnemyType.E_MIDRANGE:
                StateFSM.AttackRange = 4.0f;
                EnemyProjectile = Model.GetComponent<AnimationEvent>().EquipFace.gameObject;
                
                break;
            case Gloval.e_EnemyType.E_LONGRANGE:
                StateFSM.AttackRange = 5.5f;                
                //이펙트 발사구에서 투사체 배출
                EnemyProjectile = Model.GetComponent<AnimationEvent>().EquipFace.gameObject;
                break;
            case Gloval.e_EnemyType.E_WORKER:
            case Gloval.e_EnemyType.E_DASH:
                if(Model.name.Contains("spider"))
                {
                    StateFSM.AttackRange = 1.2f;
                }
                else
                {
                    StateFSM.AttackRange = 0.8f;
                }
                break;
        }

        // This runs after the switch, so any model whose name contains "4" ends at 2.0. For
        // example, a worker whose name contains both "spider" and "4" gets 2.0, not 1.2.
        if(Model.name.Contains("4"))
        {
            StateFSM.AttackRange = 2.0f;
        }

        anim = Model.GetComponent<Animation>();

        CollCapsule = GetComponent<CapsuleCollider>();

        // SetState is empty in this class, so this call has no effect.
        SetState();

        GetAnimationClip();
        GetWeaponCollider();
    }
    private void GetWeaponCollider()
    {
        // Uses the SphereCollider on the first child that has EnemyWeaponColiider, and starts it
        // disabled.
        WeaponCollider = GetComponentInChildren<EnemyWeaponColiider>().GetComponent<SphereCollider>();
        WeaponCollider.enabled = false;
    }
    public void GetAnimationClip()
    {
        // Clips are looked up by the names stored in the stats. A name that anim does not hold
        // gives a null clip.
        DieAnimation = anim.GetClip(EstateDto.Ani_Die);
        RunAnimation = anim.GetClip(EstateDto.Ani_Run);
        IdleAnimation = anim.GetClip(EstateDto.Ani_Idle);
        BasicWeaponAnimation = anim.GetClip(EstateDto.Ani_Attack);
		HitAnimation = anim.GetClip(EstateDto.Ani_Hit);
    }
    public void GeneralDamage(PlayerActor _PlayerActor)
    {
        // Damage comes from the player's stats against this enemy's stats, with no weapon. The
        // condition result is written onto the player, not onto this enemy.
        CombatStatsManager Combts = new CombatStatsManager();
        CombatStatsDTO tempstats = Combts._Attack(_PlayerActor.Hstatsdto, EstateDto);

		CurrentLifePoint -= tempstats.Damage;

		_PlayerActor.eCondition = (Gloval.E_CONDITION)tempstats.Cond_Type;
		_PlayerActor.ConditionDuration = tempstats.Cond_Value;

        // IsCondition keeps later hits from re-entering the condition state while the flag is set.
        if(false == IsCondition)
        {
            IsCondition = true;
            StateFSM.ChangeState(FSMState.E_FSMState.E_CONDITION);
        }

        // At zero or below, for example 10 life hit for 10, the capsule and every child body
        // sphere collider are disabled before the death call.
        if(0.0f >= CurrentLifePoint)
        {
            CollCapsule.enabled = false;

            //자식 콜라이더 모두 비활성
            EnemyBodyCollider[] bodycolarr = GetComponentsInChildren<EnemyBodyCollider>();

            Debug.Log("Body Coll Count  :: " + bodycolarr.Length + " : " + Model.name);
            for(int i = 0; i < bodycolarr.Length; ++i)
            {
                bodycolarr[i].GetComponent<SphereCollider>().enabled = false;
            }

            IsDead = true;
            StateFSM.DieImmediatly();
        }
    }
    /// <summary>
    /// Follows the same flow as GeneralDamage, but is skipped once IsDead is set.
    /// </summary>
    public void SkillDamage(PlayerActor _PlayerActor)
    {
            //이미 사망하지 않았으면
        if(true != IsDead)
        {
        
            CombatStatsManager Combts = new CombatStatsManager();

            // The weapon is found through the weapon_a_uno of the first equipment entry and passed
            // to _Attack as a third argument.
            IEquipDTO temp_item = InvenEquipmentManager._getOne( _PlayerActor.IequipList , 0);
            Dictionary<long, IWeaponDTO>   temp_list = InvenWeaponManager._getList();
            IWeaponDTO                     temp_Weapon = InvenWeaponManager._getOne( temp_list, temp_item.weapon_a_uno );

			CombatStatsDTO tempstats = Combts._Attack(_PlayerActor.Hstatsdto, EstateDto, temp_Weapon );

			CurrentLifePoint -= tempstats.Damage;

			_PlayerActor.eCondition = (Gloval.E_CONDITION)tempstats.Cond_Type;
			_PlayerActor.ConditionDuration = tempstats.Cond_Value;

            if(false == IsCondition)
            {
                IsCondition = true;
                StateFSM.ChangeState(FSMState.E_FSMState.E_CONDITION);
            }

            //피가 0이하가 되면
            if(0.0f >= CurrentLifePoint)
            {
                CollCapsule.enabled = false;

                EnemyBodyCollider[] bodycolarr = GetComponentsInChildren<EnemyBodyCollider>();

                for(int i = 0; i < bodycolarr.Length; ++i)
                {
                    bodycolarr[i].GetComponent<SphereCollider>().enabled = false;
                }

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
