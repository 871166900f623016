/*
 * Boots the game as a singleton. Awake initializes the data tables and the static inventory,
 * ability, diary and option managers, applies the saved sound option, loads the NGUI atlases and
 * gives the player its first profile. Start then builds the stage returned by
 * BattleStageManager._Home: stage name, audio, theme map with merged meshes, the diary effect and
 * the tutorial state. In the lobby state it also polls the ad manager each frame until an
 * interstitial is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{
    public AdmobManager adsManager;

    private static GameManager _Instance = null;
    [HideInInspector]
    public PlayerActor playerActor;

    [HideInInspector]
    public InvenEquipmentManager EquipManager;
    [HideInInspector]
    public InvenWeaponManager WeaponManager;
    [HideInInspector]
    public InvenArmorManager ArmorManager;
    [HideInInspector]
    public InvenFaceManager FaceManager;

    [HideInInspector]
    public AbilityInventoryManager AInvenManager;
    [HideInInspector]
    public AbilityStatsManager AStatsManager;
    [HideInInspector]
    public AbilityWeaponManager AWeaponManager;

    [HideInInspector]
    public UIAtlas EquipFaceAtlas;
    [HideInInspector]
    public UIAtlas EquipWeaponAtlas;
    [HideInInspector]
    public UIAtlas EquipArmorAtlas;
    [HideInInspector]
    public UIAtlas EquipAmuletAtlas;
    [HideInInspector]
    public UIAtlas EquipRingAtlas;
    [HideInInspector]
    public UIAtlas StatsAtlas;
    [HideInInspector]
    public UIAtlas AbilitySkillAtlas;
    [HideInInspector]
    public UIAtlas InvenAtlas;


    public RewardValueDTO BillinDto = new RewardValueDTO();

    [HideInInspector]
    public DataTutorial_base DataTutorial = new DataTutorial_base();

    [HideInInspector]
    public int StageCount;

    public int CurrentMapIdx;
    public Gloval.E_GAME_STATE eGameState;

    public GameObject Theme;

    public static GameManager Instance
    {
        get
        {
            // Awake on the instantiated component also assigns _Instance; the line below takes
            // that same component.
            if (_Instance == null)
            {

                GameObject go;
                go = Instantiate(Resources.Load("SystemPrefab/GameManager")) as GameObject;
                go.name = "GameManager";
                _Instance = go.GetComponent<GameManager>();




            }

            return _Instance;
        }
    }



    void Awake()
    {

        // Sign-in to the platform's social service starts with an empty callback, so its result is
        // ignored.
        Social.localUser.Authenticate(success => { });




        Application.targetFrameRate = 30;

        _Instance = this;

        // DataTable 만들기.
        DataLoader._Init();





        // DataLoader._Init runs before these static initializers, and DiaryOptionManager._Init
        // runs before the sound switch reads OptionDTO.
        AbilityInventoryManager._Init();
        AbilityStatsManager._Init();
        AbilityWeaponManager._Init();
        InvenEquipmentManager._Init();
        InvenWeaponManager._Init();
        InvenArmorManager._Init();
        InvenFaceManager._Init();
        InvenAmuletManager._Init();
        InvenRingManager._Init();
        InvenProfileManager._Init();
        DiaryQuestManager._Init();
        DiaryStaticsManager._Init();
        BillinDto = ServiceRewardManager._getRewardValue();
        DiaryOptionManager._Init();




        // 장별 관리자 클래스 생성.
        EquipManager = new InvenEquipmentManager();
        WeaponManager = new InvenWeaponManager();
        ArmorManager = new InvenArmorManager();
        FaceManager = new InvenFaceManager();

        AInvenManager = new AbilityInventoryManager();
        AStatsManager = new AbilityStatsManager();
        AWeaponManager = new AbilityWeaponManager();



        // 0 plays at full volume, 1 mutes; any other value leaves the listener volume unchanged.
        switch (DiaryOptionManager.OptionDTO.Option_Sound)
        {

            case 0:
                AudioListener.volume = 1f;
                break;
            case 1:
                AudioListener.volume = 0f;
                break;
        }

        // Each atlas is a prefab loaded from Resources whose UIAtlas component is kept; a missing
        // prefab fails at GetComponent.
        GameObject go = null;
        go = Resources.Load("NGUI_Atlas/EquipWeapon") as GameObject;
        EquipWeaponAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/EquipArmor") as GameObject;
        EquipArmorAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/EquipFace") as GameObject;
        EquipFaceAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/EquipAmulet") as GameObject;
        EquipAmuletAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/EquipRing") as GameObject;
        EquipRingAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/AbilityStats") as GameObject;
        StatsAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/AbilitySkills") as GameObject;
        AbilitySkillAtlas = go.GetComponent<UIAtlas>();


        go = Resources.Load("NGUI_Atlas/InvenAtlas") as GameObject;
        InvenAtlas = go.GetComponent<UIAtlas>();




        // player에 Profile체크.
        playerActor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActor>();
        // The profile stored at key 0 becomes the player's; Start reads its tutorial value.
        Dictionary<int, IProfileDTO> dicPro = InvenProfileManager._getList();
        IProfileDTO proDto = InvenProfileManager._getOne(dicPro, 0);
        playerActor.Profile = proDto;

        // In the title state the title panel and background collider are turned on.
        if (Gloval.E_GAME_STATE.TITLE == eGameState )
        {
            UIManager.Instance.TitlePanel.SetActive(true);
            UIManager.Instance.BGCollider.enabled = true;

        }
        StageCount = 0;
	}

    void Start()
    {
        // Every enemy prefab is instantiated once and destroyed at once; none of these instances
        // outlive the frame.
        UnityEngine.Object[]  objPrefabs = Resources.LoadAll("Prefab/Enemy", typeof(GameObject));
        for(int i = 0 ; i < objPrefabs.Length ; i++)        
        {
            GameObject go = Instantiate(objPrefabs[i]) as GameObject;
            Destroy(go);
        }


        BattleStageDTO battledto = BattleStageManager._Home();
        UIManager.Instance.StageName.text = battledto.StageName;

        UIManager.Instance.StageName.GetComponent<TweenAlpha>().PlayReverse();
        UIManager.Instance.StageName.GetComponent<TweenAlpha>().Play();

        InGameManager.Instance.SetMainCameraAudio(battledto.StageBGM, battledto.StageFX, battledto.AudioType, battledto.AudioDelay);


        // Renamed to the prefab name so it carries no clone suffix; it must contain
        // Lobby_Obj/Diary, under which the diary effect is attached.
        Theme = Instantiate(Resources.Load("Prefab/Map/Theme/" + battledto.Prefab_Theme)) as GameObject;
        Theme.name = battledto.Prefab_Theme;
        Theme.transform.position = Vector3.zero;


        MeshFilterCombine[] finds = Theme.GetComponentsInChildren<MeshFilterCombine>();
        for(int i=0;i<finds.Length;i++)
        {
            finds[i].Merge();
        }








        UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.position.x, 1000, 0);
        UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.position.x, 0, 0);


        InGameManager.Instance.EffDairy = Instantiate(Resources.Load(PathTable.GetEffect("eff_diary_idle"))) as GameObject;
        InGameManager.Instance.EffDairy.transform.parent = Theme.transform.FindChild("Lobby_Obj").FindChild("Diary");
        InGameManager.Instance.EffDairy.transform.localPosition = Vector3.zero;



        // Exactly 4001 adds the fall-down and get-up clips and plays the fall-down idle; other
        // values below 4022 set up the tutorial with the idle animation; 4022 and above skip
        // tutorial setup.
        if (4001 == playerActor.Profile.tutorial)
        {
            // 시작 튜토리얼.
            // 기절상태.
            Animation anim = playerActor.Model.GetComponent<Animation>();

            AnimationClip clip = Resources.Load(PathTable.AnimationPath + "ani_hero_falldown_idle") as AnimationClip;
            AnimationClip clip1 = Resources.Load(PathTable.AnimationPath + "ani_hero_getup") as AnimationClip;
            anim.AddClip(clip, clip.name);
            anim.AddClip(clip1, clip1.name);

            anim.CrossFade(clip.name);
            UIManager.Instance.Tutorial.SetTutorialObject(playerActor.Profile.tutorial);
        }
        else if(4022 > playerActor.Profile.tutorial)
        {
            UIManager.Instance.Tutorial.SetTutorialObject(playerActor.Profile.tutorial);
            playerActor.anim.CrossFade(playerActor.IdleAnimation.name);

        }

        // Interstitial polling starts only in the lobby state.
        if(Instance.eGameState == Gloval.E_GAME_STATE.LOBBY)
        {
            StartCoroutine(CoInterShow());
        }

	}

    /// <summary>
    /// Asks the ad manager to show an interstitial every frame until it reports true, then ends;
    /// there is no timeout.
    /// </summary>
    IEnumerator CoInterstitialShow()
    {
        while(true)
        {
           if( adsManager.InterstiialAdmobShow())
           {
               yield break;
           }

            yield return null;
        }

    }


    /// <summary>
    /// Waits for CoInterstitialShow to finish before ending.
    /// </summary>
    public IEnumerator CoInterShow()
    {
        yield return StartCoroutine(CoInterstitialShow());

        yield break;
    }




}
