/*
 * Holds the Resources folder paths and asset names, plus helpers that build a path, load and
 * instantiate the prefab, and attach it under a given parent with a reset local transform. Every
 * path builder reuses the one static StringBuilder and clears it before appending, so only the
 * returned string is meaningful. Drop helpers clone prefabs held by InGameManager instead of
 * loading them. Costume swaps run in a fixed order: ChangeArmorSkinMesh keeps the old body in
 * BackupModel, can move weapons across, and rebinds clips through AgainAniClip. ChangeFaceSkinMesh
 * destroys whatever BackupModel holds. The static coroutines have to be started by a
 * MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public static class PathTable
{
    /// <summary>
    /// Shared scratch buffer for every path built here. Each user clears it with Remove(0, Length)
    /// before appending, so its contents between calls carry no meaning and callers keep only the
    /// string from ToString.
    /// </summary>
    public static StringBuilder sb = new StringBuilder();

    //Effect Parent :: Effect/
    public static string EffectPath = "Prefab/Effect/";
    //Animation Parent :: Animation/
    public static string AnimationPath = "Prefab/Animation/";
    //Player Parent :: Player/
    public static string CharacterPath = "Prefab/Model/";
    // Map Parent :: Map/
    public static string MapPath = "Prefab/Map/";
    //sound Parent :: Sound/      
    public static string SoundPath = "Prefab/Sound/";

    // EnemyCommonEffectPath Parent :: Under 
    public static string EnemyCommonEffectPath = "Prefab/Enemy/Common/";
    // UI Prefab  Parent :: UIPrefab/
    public static string UIPrefabPath = "Prefab/UIPrefab/";

    /// <summary>
    /// The sound subfolders are written as full paths and are not built from SoundPath.
    /// </summary>
    public static string SoundPathBGM = "Prefab/Sound/bgm/";
    public static string SoundPathSFX = "Prefab/Sound/wmv/effect/";

    public static string DQuestPath = "Prefab/Sprite/Quest/";

    //Player Base Effct
    public static readonly string BasicProjectileEffect = "eff_attack_missile_1";
    /// <summary>
    /// Holds the same asset name as CommonDamageEffecName.
    /// </summary>
    public static readonly string BasicProjectileHitEffect = "eff_attack_onhit_1";

    public static readonly string CommonDamageEffecName = "eff_attack_onhit_1";

    public static readonly string EquipWeaponAtlas_0 = "EquipWeapon";
    public static readonly string EquipArmorAtlas_0 = "EquipArmor";
    public static readonly string EquipFaceAtlas_0 = "EquipFace";
    /// <summary>
    /// Bare UI prefab names that the UI creation helpers below append to UIPrefabPath.
    /// </summary>
    public static readonly string UIShopInfoPanel = "ShopInfomationPanel";
    public static readonly string UIEquipInfoPanel = "EquipInfomationPanel";
    public static readonly string UIStatsInfoPanel = "StatsInfomationPanel";
    public static readonly string UIEquiPanel = "EquipmentListPanel";
    public static readonly string UIShopPanel = "ShopInvenListPanel";
    public static readonly string UIStatsicPanel = "STATSTICPanel";

    public static readonly string UIProfile = "Profile";
    public static readonly string UIInven = "Inven";
    public static readonly string UIShop = "Shop";
    

    public static readonly string ChestDestroyEffect = "eff_chest_destroy";
    public static readonly string GetRecoveryItem = "snd_get_item_2";
    public static readonly string GetProertyItem = "snd_get_item_1";

    /// <summary>
    /// Clones the drop prefab that InGameManager holds for the given item type and stamps its
    /// DropItemProperty with the type and value. E_NONE and any type without a case return null, so
    /// callers must check the result.
    /// </summary>
    public static GameObject GetDropItem(int _Type, float _Value)
    {
        GameObject obj = null;

        // The int is cast straight to e_ItemType, so a number outside the enum matches no case.
        switch ((Gloval.e_ItemType)_Type)
        {
            // Gold
            case Gloval.e_ItemType.E_GOLD:
                    obj = InGameManager.Instance.EffDropGold;
                break;
            // Key
            case Gloval.e_ItemType.E_KEY:
                 obj = InGameManager.Instance.EffDropKey;
                break;
            // Mp
            case Gloval.e_ItemType.E_MP:
                obj = InGameManager.Instance.EffDropMp;
                break;
            // Hp
            case Gloval.e_ItemType.E_HP:
                obj = InGameManager.Instance.EffDropHp;
                break;
            case Gloval.e_ItemType.E_EXP:
                obj = InGameManager.Instance.EffDropExp;
                break;
            case Gloval.e_ItemType.E_NONE:
                // Only clears the shared buffer; obj stays null.
                sb.Remove(0, sb.Length);
                break;
        }
        
       
        
        if (null != obj)
        {
            //Instance 생성 후 리턴
            obj = GameObject.Instantiate(obj);

            // Type and value are written on the clone, not the prefab, so each dropped item
            // carries its own amount.
            obj.GetComponent<DropItemProperty>().DropItemType = _Type;
            obj.GetComponent<DropItemProperty>().Value = _Value;
        }
        return obj;
    }

    /// <summary>
    /// Makes one inactive EXP drop per point of _EXP, each worth 1, and appends them to the
    /// caller's list. For example, _EXP 3 adds three objects, and 0 or less adds none.
    /// </summary>
    public static void CreateEXPPrefab(int _EXP, List<GameObject> _ListDropItem)
    {
        GameObject obj = InGameManager.Instance.EffDropExp;

        for (int i = 0; i < _EXP; ++i)
        {
            obj = GameObject.Instantiate(InGameManager.Instance.EffDropExp);

            obj.GetComponent<DropItemProperty>().DropItemType = (int)Gloval.e_ItemType.E_EXP;
            obj.GetComponent<DropItemProperty>().Value = 1;

            //Active = false 상태로 변환후 add list
            obj.SetActive(false);

            // The objects are added inactive, so nothing appears until the caller turns them on
            // and places them.
            _ListDropItem.Add(obj);
        }
    }

    /// <summary>
    /// Returns EffectPath plus the name, e.g. Prefab/Effect/eff_attack_missile_1. Nothing is loaded
    /// here.
    /// </summary>
    public static string GetEffect(string _EffectName)
    {
        sb.Remove(0, sb.Length);
        sb.Append(EffectPath);
        sb.Append(_EffectName);

        return sb.ToString();
    }

    /// <summary>
    /// Seven costume slots numbered 0 to 6; _MAX equals 7, the number of slots before it.
    /// </summary>
    public enum E_PLAYER_COSTUM_PARAM
    {
        E_WEAPON = 0,
        E_ARMOR,
        E_FACE,
        E_AURA,
        E_ANIMATION,
        E_EFFECT,
        E_MODEl,
        _MAX,
    }
    
    /// <summary>
    /// Loads the first _EquipCount names from CharacterPath and attaches each one to the matching
    /// EquipTrans socket of the actor's current model. Both arrays must hold at least _EquipCount
    /// entries.
    /// </summary>
    public static void SetWeaponModel(string[] _ModelName, PlayerActor _PlayerActor, int _EquipCount)
    {
        // The sockets come from the model's AnimationEvent, so Model must already be the active
        // body.
        AnimationEvent _PlayerAniEvent = _PlayerActor.Model.GetComponent<AnimationEvent>();

        for (int i = 0; i < _EquipCount; ++i)
        {
            sb.Remove(0, sb.Length);
            sb.Append(CharacterPath);
            sb.Append(_ModelName[i]);

            GameObject weapon = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

            // The first weapon's SkillEffectStartScript child becomes the point where skill
            // effects start, so that prefab must contain one.
            if (i == 0)
            {
                _PlayerActor.SkillEffStartPos = weapon.GetComponentInChildren<SkillEffectStartScript>().transform;
            }
            
            // Zeroing local position and rotation after parenting snaps the weapon onto its
            // socket.
            weapon.transform.parent = _PlayerAniEvent.EquipTrans[i];
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localRotation = Quaternion.identity;
        }
       
    }

    /// <summary>
    /// Loads the clip named _Name from AnimationPath, hands it back through _AniClip, and registers
    /// it on the actor's Animation under the clip's own name.
    /// </summary>
    public static void GetWeaponAniClip(PlayerActor _Actor, ref AnimationClip _AniClip, string _Name)
    {
        sb.Remove(0, sb.Length);
        sb.Append(AnimationPath);
        sb.Append(_Name);

        // If any state name contains ani_hero_skill, the clip named after the current
        // SkillAnimation is removed first, so the new skill clip replaces the old one.
        foreach (AnimationState state in _Actor.anim)
        {
            if (state.name.Contains("ani_hero_skill"))
            {
                _Actor.anim.RemoveClip(_Actor.SkillAnimation.name);
            }
        }

        // When the actor's own SkillAnimation is passed by ref, its old name has already been read
        // above before this line overwrites it.
        _AniClip = Resources.Load(sb.ToString()) as AnimationClip;

        _Actor.anim.AddClip(_AniClip, _AniClip.name);
    }

    /// <summary>
    /// Points the player actor at a new model. Model and anim are switched first. Then each of the
    /// four core clips is looked up on the new Animation by the name it had before, falling back to
    /// a default idle, die or run name when none was set.
    /// </summary>
    public static void AgainAniClip(AnimationEvent _Child)
    {
        PlayerActor actor = GameManager.Instance.playerActor;

        actor.Model = _Child.gameObject;

        actor.anim = _Child.GetComponent<Animation>();

        if (null != actor.IdleAnimation)
        {
            actor.IdleAnimation = _Child.GetComponent<Animation>().GetClip(actor.IdleAnimation.name);
        }
        else
        {
            actor.IdleAnimation = _Child.GetComponent<Animation>().GetClip("ani_hero_idle");
        }

        if (null != actor.ConditionAnimation)
        {
            actor.ConditionAnimation = _Child.GetComponent<Animation>().GetClip(actor.ConditionAnimation.name);
        }
        else
        {
            // With no previous clip, the condition clip falls back to the idle clip.
            actor.ConditionAnimation = _Child.GetComponent<Animation>().GetClip("ani_hero_idle");
        }

        if (null != actor.DieAnimation)
        {
            actor.DieAnimation = _Child.GetComponent<Animation>().GetClip(actor.DieAnimation.name);
        }
        else
        {
            actor.DieAnimation = _Child.GetComponent<Animation>().GetClip("ani_hero_die");
        }

        if (null != actor.RunAnimation)
        {
            actor.RunAnimation = _Child.GetComponent<Animation>().GetClip(actor.RunAnimation.name);
        }
        else
        {
            actor.RunAnimation = _Child.GetComponent<Animation>().GetClip("ani_hero_run");
        }

        // The skill clip is reloaded for the weapon whose uno is weapon_a_uno, and that weapon
        // must exist in the weapon inventory. GetWeaponAniClip then works on the anim assigned
        // above.
        Dictionary<long, IWeaponDTO> mlist = InvenWeaponManager._getList();
        IWeaponDTO dto = InvenWeaponManager._getOne(mlist, actor.equipdto.weapon_a_uno);

        GetWeaponAniClip(GameManager.Instance.playerActor, ref GameManager.Instance.playerActor.SkillAnimation, dto.Skill_Ani);
    }

    /// <summary>
    /// Replaces the face piece under _FaceParent with a fresh instance from CharacterPath on the
    /// parent's layer, then destroys the body that ChangeArmorSkinMesh stored in BackupModel.
    /// </summary>
    public static void ChangeFaceSkinMesh(Transform _FaceParent, string _Name)
    {
        sb.Remove(0, sb.Length);
        sb.Append(CharacterPath);
        sb.Append(_Name);

        // Only the first child is removed, so the face socket is expected to hold at most one
        // piece.
        if (0 < _FaceParent.childCount)
        {
            GameObject.Destroy(_FaceParent.GetChild(0).gameObject);
        }

        GameObject skinparten = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;
        // Copying the layer keeps the new face on the same layer as its socket, which
        // UiModelFaceChange does not do.
        skinparten.layer = _FaceParent.gameObject.layer;
        skinparten.transform.parent = _FaceParent.transform;
        skinparten.transform.localPosition = Vector3.zero;
        skinparten.transform.localScale = Vector3.one;
        skinparten.transform.localRotation = Quaternion.identity;
        GameObject.Destroy(GameManager.Instance.playerActor.BackupModel);
    }
    /// <summary>
    /// Does the same face swap for a UI model, but copies no layer and leaves BackupModel alone.
    /// </summary>
    public static void UiModelFaceChange(Transform _FaceParent, string _Name)
    {
        sb.Remove(0, sb.Length);
        sb.Append(CharacterPath);
        sb.Append(_Name);

        if (0 < _FaceParent.childCount)
        {
            GameObject.Destroy(_FaceParent.GetChild(0).gameObject);
        }

        GameObject skinparten = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;
        skinparten.transform.parent = _FaceParent.transform;
        skinparten.transform.localPosition = Vector3.zero;
        skinparten.transform.localScale = Vector3.one;
        skinparten.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 외형 및  무기 체인지 하는 곳
    /// </summary>
    public static void ChangeArmorSkinMesh(Transform _ArmorParent, string _Name, bool isSwap)
    {
        // The full swap runs in a fixed order: instantiate, back up the current Model, switch
        // Model and anim, parent, optionally move weapons, rebind clips, then refresh face parts.
        sb.Remove(0, sb.Length);
        sb.Append(CharacterPath);
        sb.Append(_Name);

        GameObject skinparten = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        // Must come before the Model assignment; otherwise the old body reference is lost and
        // WeaponTranslate cannot reach its sockets.
        GameManager.Instance.playerActor.BackupModel = GameManager.Instance.playerActor.Model;

        GameManager.Instance.playerActor.Model = skinparten;
        GameManager.Instance.playerActor.anim = skinparten.GetComponent<Animation>();

        // Parenting to the root of _ArmorParent places the new body under the same top object as
        // the old one. Its scale is left as the prefab's.
        skinparten.transform.parent = _ArmorParent.root;
        
        skinparten.transform.localPosition = Vector3.zero;
        skinparten.transform.localRotation = Quaternion.identity;

        // With isSwap false, the weapons stay on the old body and the new sockets start empty.
        if (isSwap)
        {
            WeaponTranslate(GameManager.Instance.playerActor.BackupModel.GetComponent<AnimationEvent>().EquipTrans, skinparten.GetComponent<AnimationEvent>().EquipTrans);
        }
        
        // AgainAniClip relies on the Model and anim set above, since it looks up clips on the new
        // Animation by name.
        AgainAniClip(skinparten.GetComponent<AnimationEvent>());

        GameManager.Instance.playerActor.ChangeFaceParts();
    }

    /// <summary>
    /// Moves the first child of each old socket to the socket at the same index and snaps it to
    /// zero local position and rotation. Empty old sockets are skipped, and _After must be at least
    /// as long as _Before.
    /// </summary>
    public static void WeaponTranslate(Transform[] _Before, Transform[] _After)
    {
        for(int i= 0;i< _Before.Length; ++i)
        {
            if(0 < _Before[i].childCount)
            {
                _Before[i].GetChild(0).parent = _After[i];

                _After[i].GetChild(0).localPosition = Vector3.zero;
                _After[i].GetChild(0).localRotation = Quaternion.identity;
            }
        }              
    }

    /// <summary>
    /// Builds HandType weapons from the DTO. Index 0 takes Prefab_R and any later index takes
    /// Prefab_L, and each goes into the EquipTrans of the same index after the old piece there is
    /// destroyed.
    /// </summary>
    public static void ChangeWeapon(AnimationEvent _AniEvent, IWeaponDTO _WeaponDto)
    {
        string EquipWeaponName = string.Empty;

        for (int i = 0; i < _WeaponDto.HandType; ++i)
        {
            sb.Remove(0, sb.Length);
            sb.Append(CharacterPath);

            if (i == 0)
            {
               EquipWeaponName = _WeaponDto.Prefab_R;
            }
            else
            {
                EquipWeaponName = _WeaponDto.Prefab_L;
            }

            sb.Append(EquipWeaponName);
            GameObject weapon = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

            if (i == 0)
            {
                GameManager.Instance.playerActor.SkillEffStartPos = weapon.GetComponentInChildren<SkillEffectStartScript>().transform;
            }

            // A one-handed weapon also clears the next socket. For example, HandType 1 destroys
            // the children of EquipTrans[1] and EquipTrans[0] before attaching the right-hand
            // piece, so a left piece from a two-handed weapon is removed. EquipTrans therefore
            // needs at least two entries.
            if(_WeaponDto.HandType == 1 && 0 < _AniEvent.EquipTrans[i+1].childCount)
            {
                GameObject.Destroy(_AniEvent.EquipTrans[i + 1].GetChild(0).gameObject);
            }

            // Unity's Destroy takes effect at the end of the frame, so the old piece briefly
            // coexists with the new one.
            if (0 < _AniEvent.EquipTrans[i].childCount)
            {
                GameObject.Destroy(_AniEvent.EquipTrans[i].GetChild(0).gameObject);
            }
            
            weapon.transform.parent = _AniEvent.EquipTrans[i];
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localRotation = Quaternion.identity;

        }
    }

    /// <summary>
    /// Enemy prefabs share CharacterPath with player models; only the path string is returned.
    /// </summary>
    public static string GetEnemyPrefabName(string _Name)
    {
        sb.Remove(0, sb.Length);
        sb.Append(CharacterPath);
        sb.Append(_Name);

        return sb.ToString();
    }

    /// <summary>
    /// The UI helpers load a prefab from UIPrefabPath, parent it under a UIManager transform, and
    /// reset its local position and scale. The ones that replace a panel destroy the old one first,
    /// then store the new panel and its grid on the owner.
    /// </summary>
    public static UIInven UIPrefabUIInvenCreate()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIInven);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIInven);
        }


        obj.transform.parent = UIManager.Instance.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
       
        return obj.GetComponent<UIInven>();
    }
    public static UIShop UIPrefabUIShopCreate()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIShop);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIShop);
        }


        obj.transform.parent = UIManager.Instance.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj.GetComponent<UIShop>();
    }
    public static void UIPrefabShopInfomationCreate()
    {
        // The previous info panel is destroyed before the new one is stored, so the shop
        // references only the latest panel.
        if (null != UIManager.Instance.Shop.InfoPanel)
        {
            GameObject.Destroy(UIManager.Instance.Shop.InfoPanel);
        }

        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIShopInfoPanel);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIShopInfoPanel);
        }
        obj.transform.parent = UIManager.Instance.Shop.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        UIManager.Instance.Shop.InfoPanel = obj;

        UIManager.Instance.Shop.InfoGrid = obj.GetComponentInChildren<OptionGrid>();
    }

    public static void UIPrefabEquipInfomationCreate()
    {
        // Inven is checked only around the destroy; the parenting below still needs Inven to be
        // set.
        if(null != UIManager.Instance.Inven)
        {
            if (null != UIManager.Instance.Inven.InfoPanel)
            {
                GameObject.Destroy(UIManager.Instance.Inven.InfoPanel);
            }
        }
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIEquipInfoPanel);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIEquipInfoPanel);
        }


        obj.transform.parent = UIManager.Instance.Inven.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        UIManager.Instance.Inven.InfoPanel = obj;

        // The grid is taken from the new panel's children, so InfoGrid is set together with the
        // panel just stored.
        UIManager.Instance.Inven.InfoGrid = obj.GetComponentInChildren<OptionGrid>();
    }

    public static void UIPrefabEquipmentListPanelCreate()
    {
        // Any existing equipment list is destroyed and replaced, and EquipmentGrid is taken from
        // the new one.
        if (null != UIManager.Instance.Inven.EquipInven)
        {
            GameObject.Destroy(UIManager.Instance.Inven.EquipInven);
        }
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIEquiPanel);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIEquiPanel);
        }
        

        obj.transform.parent = UIManager.Instance.Inven.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        UIManager.Instance.Inven.EquipInven = obj;

        UIManager.Instance.Inven.EquipmentGrid = obj.GetComponentInChildren<EquipGrid>();
    }

    public static void UIPrefabShopListPaneCreate()
    {
        if (null != UIManager.Instance.Shop.ShopInven)
        {
            GameObject.Destroy(UIManager.Instance.Shop.ShopInven);
        }
sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIShopPanel);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIShopPanel);
        }
        

        obj.transform.parent = UIManager.Instance.Shop.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        UIManager.Instance.Shop.ShopInven = obj;

        UIManager.Instance.Shop.ShopEquipmentGrid = obj.GetComponentInChildren<EquipGrid>();
    }


    public static UIProfile UIPrefabProfilePanel()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIProfile);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + UIProfile);
        }

        obj.transform.parent = UIManager.Instance.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj.GetComponent<UIProfile>();
    }

    /// <summary>
    /// Spawns the level-up effect as a child of the player actor at its origin, so it follows the
    /// actor. Nothing here removes it.
    /// </summary>
    public static void LevelUpEffect()
    {
        sb.Remove(0, sb.Length);
        sb.Append(EffectPath);
        sb.Append("eff_levelup_1");

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found levelup Prefab :: Finde Prefab Name :: " + " eff_levelup");
        }
        
        obj.transform.parent = InGameManager.Instance.playerActor.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Plays the first clip whose name contains open1. Each frame it then checks whether that
    /// clip's length has passed since the start, and if so plays the first clip containing open2
    /// and ends. For example, a 0.5 s open1 clip hands over on the first frame at or after 0.5 s.
    /// </summary>
    public static IEnumerator UIObjAnimationOpenCtrl(Animation _Ani)
    {
        float StartAniTime = Time.time;
        AnimationClip currentclip = null;

        foreach (AnimationState State in _Ani)
        {
            if (State.clip.name.Contains("open1"))
            {
                currentclip = State.clip;
                _Ani.Play(State.clip.name);
                break;
            }
        }
        while(true)
        {

            if (Time.time - StartAniTime >= currentclip.length)
            {

                foreach (AnimationState State in _Ani)
                {
                    if (State.clip.name.Contains("open2"))
                    {
                        currentclip = State.clip;
                        _Ani.Play(State.clip.name);
                        yield break;
                    }
                }
            }
            yield return null;
        }
        
    }
    /// <summary>
    /// Runs the same two-step sequence for closing: the first clip containing close, then, once its
    /// length has passed, the first clip containing idle.
    /// </summary>
    public static IEnumerator UIObjAnimationCloseCtrl(Animation _Ani)
    {
        float StartAniTime = Time.time;
        AnimationClip currentclip = null;

        foreach (AnimationState State in _Ani)
        {
            if (State.clip.name.Contains("close"))
            {
                currentclip =  State.clip;
                _Ani.Play(State.clip.name);
                break;
            }
        }
        while(true)
        {
            if (Time.time - StartAniTime >= currentclip.length)
            {
                foreach (AnimationState State in _Ani)
                {
                    if (State.clip.name.Contains("idle"))
                    {
                        currentclip = State.clip;
                        _Ani.Play(State.clip.name);
                        yield break;
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// The diary list and episode panels are created under DiaryPanel and returned as GameObjects;
    /// nothing here tracks or replaces them.
    /// </summary>
    public static GameObject UIPrefabCreateDiaryListPanel()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append("DiaryListPanel");

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + sb.ToString());
        }

        obj.transform.parent = UIManager.Instance.DiaryPanel.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj;
    }

    public static GameObject UIPrefabCreateDiaryEpisodePanel()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append("DiaryEpisodePanel");

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + sb.ToString());
        }

        obj.transform.parent = UIManager.Instance.DiaryPanel.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj;
    }

    public static UIDiary UIPrefabCreateDiaryPanel()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append("DiaryPanel");

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + sb.ToString());
        }

        obj.transform.parent = UIManager.Instance.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj.GetComponent<UIDiary>();
    }

    /// <summary>
    /// Creates the statistic panel under the diary's OptionPanel and returns the STATSTICGrid found
    /// among its children.
    /// </summary>
    public static STATSTICGrid UIStatsticInfoPanel()
    {
        sb.Remove(0, sb.Length);
        sb.Append(UIPrefabPath);
        sb.Append(UIStatsicPanel);

        GameObject obj = GameObject.Instantiate(Resources.Load(sb.ToString())) as GameObject;

        if (null == obj)
        {
            Debug.Log("Not Found UI Prefab :: Finde Prefab Name :: " + sb.ToString());
        }
        obj.transform.parent = UIManager.Instance.DiaryPanel.OptionPanel.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;



        return obj.GetComponentInChildren<STATSTICGrid>();
    }

    /// <summary>
    /// Drops 10 to 20 gold items, because integer Random.Range excludes the upper bound 21. One
    /// drop appears every 0.05 s, so 20 drops take about one second.
    /// </summary>
    public static IEnumerator CreateGoldItem()
    {
        int GoldCount = UnityEngine.Random.Range(10, 21);

        Vector3 DropPos = Vector3.zero;
        Transform ActorTran = InGameManager.Instance.playerActor.transform;

        for (int i = 0; i < GoldCount; ++i)
        {

            GameObject GogoldEff = PathTable.GetDropItem((int)Gloval.e_ItemType.E_GOLD, 0);
            // Each drop lands within one unit of the actor, with its height then fixed at 0.15.
            // The actor's position is read on every step, so drops follow a moving player.
            DropPos = ActorTran.position + UnityEngine.Random.insideUnitSphere;
            DropPos = new Vector3(DropPos.x, 0.15f, DropPos.z);

            GogoldEff.transform.position = DropPos;

            yield return new WaitForSeconds(0.05f);
        }
    }
    /// <summary>
    /// Does the same as CreateGoldItem, but with key drops.
    /// </summary>
    public static IEnumerator CreateKeyItem()
    {
        int KeyCount = UnityEngine.Random.Range(10, 21);

        Vector3 DropPos = Vector3.zero;
        Transform ActorTran = InGameManager.Instance.playerActor.transform;

        for (int i = 0; i < KeyCount; ++i)
        {

            GameObject GoKeyEff = PathTable.GetDropItem((int)Gloval.e_ItemType.E_KEY, 0);
            DropPos = ActorTran.position + UnityEngine.Random.insideUnitSphere;
            DropPos = new Vector3(DropPos.x, 0.15f, DropPos.z);

            GoKeyEff.transform.position = DropPos;

            yield return new WaitForSeconds(0.05f);
        }
    }
}
