/*
 * Drives the in-game stage flow from one scene-wide instance. StageStart waits a second and asks
 * PortalManager for the stage type. It then loads that type's stage data, sets the game state,
 * music and stage name, and replaces the map theme prefab. Battle and tutorial stages then spawn
 * enemies after a further second, while chest and shop stages open at once. GotoLobby swaps in the
 * lobby theme and, after one second, restores the controls, music and tutorial guide objects. Both
 * flows share InGameTheme, which holds the current map so the next swap can destroy it, and both
 * route music through SetMainCameraAudio.
 */
using System;
using System.Collections;
using UnityEngine;


public class InGameManager : MonoBehaviour 
{
    //일기장 이펙트
    [HideInInspector]
	public GameObject EffDairy;

    private static InGameManager _Instance;
	/// <summary>
	/// Returns the instance set in Awake; if none exists yet, one is created from the
	/// SystemPrefab/InGameManager resource.
	/// </summary>
	public static InGameManager Instance 
	{			
		get 
		{
			if(_Instance==null)
			{
				// Instantiating an active prefab already runs its Awake, which sets _Instance; the
				// assignment below then stores the same component again.
				GameObject go = Instantiate(Resources.Load("SystemPrefab/InGameManager")) as GameObject;
				go.name = "InGameManager";
				_Instance = go.GetComponent<InGameManager>();
			}
			return _Instance;
		}
	}

	public PlayerActor playerActor;
	public EnemyPathManager enemyManager;
    public GameObject InGameTheme;

	/// <summary>
	/// StartPortal transform of the current theme, set by StageStart from a child path that differs
	/// per stage type.
	/// </summary>
	public Transform StageCleartran;

    public ChestStageDTO ChestStagedto;
    public ShopStageDTO  ShopStagedto;

    /// <summary>
    /// The three stage totals are reset to zero at every StageStart.
    /// </summary>
    public int StageGold;
    public int StageEXP;
    public int StageKey;

    public bool ShopExclusiveState;
    /// <summary>
    /// Number of Chest-tagged objects found when a chest stage opens; each of them is renamed to
    /// its index.
    /// </summary>
    public int CurrentChestCount;
    [HideInInspector]
    public GameObject CurrentChestObj;

    [HideInInspector]
    public GameObject EffDropGold;

    [HideInInspector]
    public GameObject EffDropKey;

    [HideInInspector]
    public GameObject EffDropHp;

    [HideInInspector]
    public GameObject EffDropMp;

    [HideInInspector]
    public GameObject EffDropExp;
    
   
    /// <summary>
    /// Whichever instance awakes last becomes the singleton.
    /// </summary>
    void  Awake()
	{
		_Instance = this;
	}

	void Start()
	{
        
		// Needs an object tagged Player that carries PlayerActor; FindGameObjectWithTag returns
		// null without one, and this line then throws.
		playerActor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActor>();
		// The idle clip is only cross-faded in when it is not already playing, so a running idle
		// is not restarted.
		if(!playerActor.anim.IsPlaying("ani_hero_idle"))
		{
			playerActor.anim.CrossFade("ani_hero_idle");
		}

        // Each drop effect prefab is loaded once here; a missing path or a non-GameObject asset
        // leaves the field null.
        EffDropGold = Resources.Load("Prefab/Effect/eff_drop_gold_2") as GameObject;
        EffDropHp = Resources.Load("Prefab/Effect/eff_drop_hp") as GameObject;
        EffDropMp = Resources.Load("Prefab/Effect/eff_drop_mp") as GameObject;
        EffDropKey = Resources.Load("Prefab/Effect/eff_drop_key") as GameObject;
        EffDropExp = Resources.Load("Prefab/Effect/eff_drop_exp") as GameObject;
       
	}

	public IEnumerator StageStart()
    {
        // The one-second wait comes before the stage totals are reset, so anything added to them
        // during the wait is cleared.
        yield return new WaitForSeconds(1.0f);

        StageEXP = 0;
        StageGold = 0;
        StageKey = 0;

        UIManager.Instance.Stage.text = "# " + GameManager.Instance.playerActor.Profile.StageLevel.ToString();
                   
        // StageType selects the case below; any value other than 1 to 4 matches no case, leaving
        // StageName empty and eGameState as it was.
        PortalDTO portalDto = PortalManager._Init();


        // Only the battle and tutorial cases replace this default; the battle setup further down
        // reads it after the delay.
        BattleStageDTO battledto = new BattleStageDTO();
        string StageName = string.Empty;

        switch (portalDto.StageType)
        {
            case 1://전투스테이지
                playerActor.Navigator.SetActive(false);
                battledto = BattleStageManager._Init();
                StageName = battledto.Prefab_Theme;
                GameManager.Instance.eGameState = Gloval.E_GAME_STATE.BATTLE;
                SetMainCameraAudio(battledto.StageBGM, battledto.StageFX, battledto.AudioType, battledto.AudioDelay);
                UIManager.Instance.StageName.text = battledto.StageName;
            break;

            case 2://보물상자 스테이지
                // Chest and shop stages load reward values into GameManager before their own stage
                // data.
                GameManager.Instance.BillinDto = ServiceRewardManager._getRewardValue();
                ChestStagedto = ChestStageManager._Init();
                StageName = ChestStagedto.Prefab_Theme;
                GameManager.Instance.eGameState = Gloval.E_GAME_STATE.CHEST;
                SetMainCameraAudio(ChestStagedto.StageBGM, ChestStagedto.StageFX, ChestStagedto.AudioType, ChestStagedto.AudioDelay);
                UIManager.Instance.StageName.text = ChestStagedto.StageName;
            break;

            case 3: //상점 스테이지

                GameManager.Instance.BillinDto = ServiceRewardManager._getRewardValue();
                ShopStagedto = ShopStageManager._init();
                StageName = ShopStagedto.Prefab_Theme;
                GameManager.Instance.eGameState = Gloval.E_GAME_STATE.SHOP;
                SetMainCameraAudio(ShopStagedto.StageBGM, ShopStagedto.StageFX, ShopStagedto.AudioType, ShopStagedto.AudioDelay);
            	UIManager.Instance.StageName.text = ShopStagedto.StageName;
                break;

            case 4: //튜토리얼 스테이지

                // The tutorial stage writes 4013 into the profile and then runs as a battle stage,
                // with data from the tutorial loader.
                GameManager.Instance.playerActor.Profile.tutorial = 4013;
                playerActor.Navigator.SetActive(false);
                battledto = BattleStageManager._tutorial();
				StageName = battledto.Prefab_Theme;
				GameManager.Instance.eGameState = Gloval.E_GAME_STATE.BATTLE;
                SetMainCameraAudio(battledto.StageBGM, battledto.StageFX, battledto.AudioType, battledto.AudioDelay);
            	UIManager.Instance.StageName.text = battledto.StageName;
				break;
        }

        // Assets are unloaded and the garbage collector run on every fifth stage: StageCount 5, 10
        // or 15 qualifies, 7 does not, and 0 is excluded by this outer check because 0 % 5 is also
        // 0.
        if (GameManager.Instance.StageCount > 0)
        {
            if (GameManager.Instance.StageCount % 5 == 0)
            {
                AsyncOperation async = Resources.UnloadUnusedAssets();
                // When unloading has not finished, the coroutine waits on it so GC.Collect runs
                // only after the unused assets are released.
                if (async.isDone == true)
                {
                    GC.Collect();
                }
                else
                {
                    yield return async;
                    GC.Collect();
                }
            }
        }

        // The controller is moved to height 1000 and the loading texture to 0 while the theme is
        // replaced; the chest and shop branches below swap these heights back.
        UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.position.x, 1000, 0);
        UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.position.x, 0, 0);

        // Both theme references are destroyed first so only the newly loaded map remains in the
        // scene.
        if (null != GameManager.Instance.Theme)
        {
            Destroy(GameManager.Instance.Theme);
        }
        if (null != Instance.InGameTheme)
        {
            Destroy(Instance.InGameTheme);
        }

        // The prefab path comes from the stage data's Prefab_Theme, so the switch above must have
        // set StageName.
        GameObject Theme = Instantiate(Resources.Load("Prefab/Map/Theme/" + StageName)) as GameObject;
        Theme.name = StageName;
        Theme.transform.position = Vector3.zero;
        Instance.InGameTheme = Theme;
	
     	
	    // Battle setup polls once per frame until one second has passed since the theme was
	    // created: a theme made at Time.time 10.2 is set up on the first frame at or after 11.2.
	    float DelayTime = Time.time;

	    if(GameManager.Instance.eGameState == Gloval.E_GAME_STATE.BATTLE)
	    {
	        while (true)
	        {
	            if (Time.time - DelayTime >= 1.0f)
	            {
	                // Spawn positions are set before InitEnemySpawn and the AI coroutine, which
	                // then receive the stage data and its SpawnCount.
	                EnemyPathManager.Instance.SetEnemySpawnPos();
                    StageCleartran = InGameTheme.transform.FindChild("StartPortal");
	                EnemyPathManager.Instance.InitEnemySpawn(battledto);
					StartCoroutine(EnemyPathManager.Instance.EnemyStartAI(battledto.SpawnCount));
	                UIManager.Instance.HP.transform.parent.gameObject.SetActive(true);
					playerActor.RefrashGauge();

	                break;
	            }
	            yield return null;
	        }

	    }
	    //보물상자 스테이지일때
        else if (GameManager.Instance.eGameState == Gloval.E_GAME_STATE.CHEST)
	    {
            // The chest theme must contain Chest_Obj_1 with a StartPortal child; FindChild returns
            // null otherwise and the second lookup throws.
            StageCleartran = InGameTheme.transform.FindChild("Chest_Obj_1").FindChild("StartPortal");
            playerActor.Navigator.SetActive(true);

            //상자갯수만큼 0부터 넘버링하자(고아네)
            GameObject[] goChest = GameObject.FindGameObjectsWithTag("Chest");
            CurrentChestCount = goChest.Length;
            for (int i = 0; i < CurrentChestCount; i++)
            {
                // Chests are named "0", "1", "2" and so on, in the order FindGameObjectsWithTag
                // returns them.
                goChest[i].name = i.ToString();
            }


            // Chest and shop stages open without the one-second wait used for battles.
            StartCoroutine(GameManager.Instance.CoInterShow());

            UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.position.x, 1000, 0);
            UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.position.x, 0, 0);
            UIManager.Instance.StageName.GetComponent<TweenAlpha>().ResetToBeginning();
            UIManager.Instance.StageName.GetComponent<TweenAlpha>().Play();
	    }
        else if (GameManager.Instance.eGameState == Gloval.E_GAME_STATE.SHOP)
        {
            StageCleartran = InGameTheme.transform.FindChild("Shop_Obj").FindChild("StartPortal");
            playerActor.Navigator.SetActive(true);

            StartCoroutine(GameManager.Instance.CoInterShow());

            UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.position.x, 1000, 0);
            UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.position.x, 0, 0);
            UIManager.Instance.StageName.GetComponent<TweenAlpha>().ResetToBeginning();
            UIManager.Instance.StageName.GetComponent<TweenAlpha>().Play();
        }
        
	}

    public IEnumerator GotoLobby()
    {
        // The player is moved to a fixed lobby position and facing before the old theme is
        // removed.
        playerActor.transform.position = new Vector3(13.51f,0.0f,15.38f);
        playerActor.transform.rotation = Quaternion.Euler(0.0f,152.0f,0.0f);

		if(null != GameManager.Instance.Theme)
		{
			Destroy(GameManager.Instance.Theme);
		}

		if(null != Instance.InGameTheme)
		{
			Destroy(Instance.InGameTheme);
		}

		GameObject Theme = Instantiate(Resources.Load("Prefab/Map/Theme/Lobby_a0")) as GameObject;
		Theme.name = "LOBBY";
		Theme.transform.position = Vector3.zero;
		Instance.InGameTheme = Theme;

	    // The lobby set-up runs on the first frame at least one second after the lobby theme was
	    // created.
	    float DelayTime = Time.time;

		while(true)
		{
			if(Time.time - DelayTime >= 1.0f)
			{
	            UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.localPosition.x, 1000, 0);
	            UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.localPosition.x, 0, 0);

		        playerActor.Navigator.SetActive(false);

                UIManager.Instance.PauseBtn.SetActive(false);

		        GameManager.Instance.eGameState = Gloval.E_GAME_STATE.LOBBY;
		        // Passing "-1" as the effect makes SetMainCameraAudio play the lobby track alone,
		        // and audio type 1 loops it.
		        SetMainCameraAudio("bgm_lobby_1", "-1", 1, 0.0f);

                //Home Stage Name
                UIManager.Instance.StageName.text = "LOBBY";
                //tweenAlpha Effect Flash
                UIManager.Instance.StageName.GetComponent<TweenAlpha>().ResetToBeginning();
                UIManager.Instance.StageName.GetComponent<TweenAlpha>().Play();
                //최초1회 튜토리얼 메시지 설정
                GameManager.Instance.DataTutorial._set(4017);

                UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
                UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);

                // GameObject.Find only returns active objects, so the references are stored before
                // the objects are deactivated below; Profile is found but left active.
                UIManager.Instance.Tutorial.Inven = GameObject.Find("Inven");
                UIManager.Instance.Tutorial.Diary = GameObject.Find("Diary");
                UIManager.Instance.Tutorial.Portal = GameObject.Find("StartPortal");
                UIManager.Instance.Tutorial.Profile = GameObject.Find("Profile");

                UIManager.Instance.Tutorial.Inven.SetActive(false);
                UIManager.Instance.Tutorial.Diary.SetActive(false);
                UIManager.Instance.Tutorial.Portal.SetActive(false);


                //튜터리얼 가이드 화살표 이펙트 1회
                if(null == UIManager.Instance.TutorialObjArrow)
                {
                    UIManager.Instance.TutorialObjArrow = Instantiate(Resources.Load(PathTable.EffectPath + "eff_tutorial_guide")) as GameObject;
                }

                UIManager.Instance.TutorialObjArrow.transform.position = new Vector3(12.22f,-0.511f,16.22f);
                UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
                UIManager.Instance.TutorialObjArrow.transform.localScale = new Vector3(2.0f,2.0f,1.0f);

                break;
			}
			yield return null;
		}
    }

    /// <summary>
    /// Needs a MainSoundControl under the main camera. Audio type 1 loops the main source and any
    /// other value plays it once. The main clip is loaded from Prefab/Sound/bgm and started in
    /// every case. A second clip is loaded only when the effect name lacks "-1"; this method
    /// assigns it to the second source and stores the delay on MainSoundControl, but does not start
    /// it.
    /// </summary>
    public void SetMainCameraAudio(string _MainBGN, string _StageFX, int _AudioType, float _AudioDelay)
    {
        MainSoundControl Sound = Camera.main.GetComponentInChildren<MainSoundControl>();

        Sound.SecondAudioDelay = _AudioDelay;

        if (_AudioType == 1)
        {
            Sound.MainAudioSource.loop = true;
        }
        else
        {
            Sound.MainAudioSource.loop = false;
        }

        AudioClip MainAudio = Resources.Load("Prefab/Sound/bgm/" + _MainBGN) as AudioClip;

        // Contains is used rather than equality, so any effect name holding "-1" counts as no
        // effect.
        if (_StageFX.Contains("-1"))
        {
            Sound.MainAudioSolo = true;

            // Both branches restart the main source with the new clip; when the main source was
            // not playing, the second source is stopped instead.
            if (Sound.MainAudioSource.isPlaying)
            {
                Sound.MainAudioSource.Stop();
                Sound.MainAudioSource.clip = MainAudio;
                Sound.MainAudioSource.Play();
            }
            else
            {
                Sound.SecondAudioSource.Stop();
                Sound.MainAudioSource.clip = MainAudio;
                Sound.MainAudioSource.Play();
            }
        }
        else
        {
            Sound.MainAudioSolo = false;

            AudioClip FXAudio = Resources.Load("Prefab/Sound/bgm/" + _StageFX) as AudioClip;

            // As in the solo case, only the main source is started; the second source gets its
            // clip and is stopped only when the main one was not playing.
            if (Sound.MainAudioSource.isPlaying)
            {
                Sound.MainAudioSource.Stop();

                Sound.MainAudioSource.clip = MainAudio;
                Sound.SecondAudioSource.clip = FXAudio;

                Sound.MainAudioSource.Play();
            }
            else
            {
                Sound.SecondAudioSource.Stop();

                Sound.MainAudioSource.clip = MainAudio;
                Sound.SecondAudioSource.clip = FXAudio;

                Sound.MainAudioSource.Play();
            }
        }                
    }

	/// <summary>
	/// Lowers the follow camera's MoveZoneCamera_Fov each frame until it reaches 0, then raises it
	/// until it is clamped at 60 and the coroutine ends. The step is Time.time / 3, not a per-frame
	/// delta, so it grows with play time: at Time.time 30 each frame moves the value by 10.
	/// </summary>
	private IEnumerator CameraPhase()
    {
        // bajeon flips to true once, when the value reaches 0, and switches the loop from lowering
        // to raising.
        bool bajeon = false;
		TargetFollowCamera camera = Camera.main.GetComponent<TargetFollowCamera>();

		yield return new WaitForSeconds(0.1f);

        while(true)
        {
            if(0 < camera.MoveZoneCamera_Fov && false == bajeon)
            {
                camera.MoveZoneCamera_Fov = camera.MoveZoneCamera_Fov-(Time.time/3.0f);

                if(0 >= camera.MoveZoneCamera_Fov)
                {
                    bajeon = true;
                }
            }
            if(true == bajeon)
            {
                camera.MoveZoneCamera_Fov = camera.MoveZoneCamera_Fov+(Time.time/3.0f);
                if(camera.MoveZoneCamera_Fov >= 60)
                {
                    camera.MoveZoneCamera_Fov = 60;
                    break;
                }
            }
            yield return null;
        }
    }
}
