/*
 * Holds scene-wide UI references and selection state that other scripts reach through the static
 * Instance, such as the inventory entry currently selected and the one marked as equipped. It also
 * creates boss health gauges stacked by boss count, toggles pause through Time.timeScale and
 * toggles sound through the saved option. It starts the gold and key pickup coroutines as well.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    public GameObject UIRoot;

    public UIProfile Profile;//슬로 버튼 클릭 시 사용
    public UIInven Inven;
    public UIShop Shop;
    public UISNS LobbySns;//스크루 SNS용
    public GameObject LoadinTexture;
    public GameObject TitlePanel;
    public GameObject Controller;
    public BoxCollider MoveContolCollider;
    public BoxCollider ATKControlCollider;


    public UISprite DieTexture;
    public GameObject DieText;
    public UISprite HP;
    public UISprite MP;
    public UISprite EXP;
    public UILabel Gold;
    public UILabel Key;
    public UISprite GoldIcon;
    public UISprite KeyIcon;
    [HideInInspector]
    public GameObject CurrentDiaryObj;
    public UILabel Stage;

    public GameObject BOSSHP;
    public UISprite Boss_Gauge;

    public UIDiary DiaryPanel;
    public DQuestDTO DQuestEpisode;
    public GameObject DiaryScenePanel;

    public InvenSwitchProperty InvenEquipObjs;
    public UILabel InfoName;
    public UISprite InfoEquip;

    //인벤 클릭시 아이템넘버 저장
    //클릭 시, 선택한 인벤토리 아이템의 넘버
    //선택했다면, 장착(착용)했다면
    public long Selectuno;
    //Type은 장비의 종류 0 = 무기, 1 = 얼굴, 2 = 갑옷, 3 = 어뮬렛, 4 = 반지
    public int SelectEquipType;
    //스킬 넘버를 골랐다면
    public long SelectSkilluno;
    //능력치 넘버를 골랐다면
    public long SelectAbilityStatsuno;
    /////////////////////////////////////
    [HideInInspector]
    public GameObject CurrentSelectStatsObj;
    /// <summary>
    /// Holds the inventory entry clicked last. UIInven parses its GameObject name as an item id and
    /// reads its icon atlas name to find the item type.
    /// </summary>
    [HideInInspector]
    public GameObject CurrentSelectEquipObj;
    /// <summary>
    /// Holds the entry currently showing the equipped marker; one object is shared by all five
    /// equipment types.
    /// </summary>
    public GameObject EquipmentEquipObj;

    [HideInInspector]
    public GameObject CurrentSelectSkillObj;

    public GameObject PauseBtn;
    public GameObject ReplayBtn;

    /// <summary>
    /// Counts the gauges made by CreateBossGauge and sets each new gauge's vertical offset; nothing
    /// shown here lowers it.
    /// </summary>
    [HideInInspector]
    public int BossCount;
    public BoxCollider BGCollider;
    public GameObject ShakeBG;

    public GameObject ChestPanel;

    public Animation UICurrentAni;
    public UILabel StageName;
    public Tutorial Tutorial;

    [HideInInspector]
    public GameObject TutorialArrow;
    [HideInInspector]
    public GameObject TutorialObjArrow;

    private static UIManager _Instance = null;
    /// <summary>
    /// When no instance is set yet, instantiates the UIManager prefab from Resources. Awake also
    /// assigns _Instance, so whichever UIManager wakes last becomes the instance.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (null == _Instance)
            {
                GameObject go = Instantiate(Resources.Load("UIManager")) as GameObject;
                go.name = "InGameManager";
                _Instance = go.GetComponent<UIManager>();
            }
            return _Instance;
        }
    }

    private void Awake()
    {
        _Instance = this;

        // GameObject.Find returns only active objects, so a "Warning" object must be active in the
        // scene when this wakes, or SetActive throws NullReferenceException. The object is then
        // kept hidden.
        ShakeBG = GameObject.Find("Warning");
        ShakeBG.SetActive(false);
    }
    /// <summary>
    /// param holds a boxed start time, a delay and an animation name, in that order; the first two
    /// must be boxed as float or the unboxing casts throw. The loop checks once a frame and
    /// crossfades once when the delay has passed: with start 10 and delay 2 it fires on the first
    /// frame where Time.time reaches 12. Time.time stops while timeScale is 0, so a pause delays
    /// it.
    /// </summary>
    public IEnumerator UIObjecAni(object[] param)
    {
        while (true)
        {
            if (Time.time - (float)param[0] >= (float)param[1])
            {
                UICurrentAni.CrossFade((string)param[2]);
                break;
            }
            yield return null;
        }
    }
    public void CreateBossGauge(HighEnemyActor _BossActor)
    {
        GameObject _Gauge = Instantiate(Resources.Load(PathTable.UIPrefabPath + "BOSS")) as GameObject;

        _Gauge.transform.parent = BOSSHP.transform;
        _BossActor.spGauge = _Gauge.transform.FindChild("HP1").GetComponent<UISprite>();
        _BossActor.spGauge.fillAmount = _BossActor.CurrentLifePoint / _BossActor.EstateDto.LifeMax;

        _Gauge.transform.localPosition = Vector3.zero;
        _Gauge.transform.localScale = Vector3.one;
        // Each earlier gauge raises the new one by 40 units, so BossCount 2 places it at y 80. A
        // count of 0, or one above 5, leaves it at the origin.
        switch(BossCount)
        {
            case 1:
                _Gauge.transform.localPosition  = new Vector3(_Gauge.transform.localPosition.x, _Gauge.transform.localPosition.y + 40, _Gauge.transform.localPosition.z);
                break;
           case 2:
                _Gauge.transform.localPosition = new Vector3(_Gauge.transform.localPosition.x ,_Gauge.transform.localPosition.y + 80, _Gauge.transform.localPosition.z);
                break;
            case 3:
                _Gauge.transform.localPosition = new Vector3(_Gauge.transform.localPosition.x ,_Gauge.transform.localPosition.y + 120, _Gauge.transform.localPosition.z);
                break;
            case 4:
                _Gauge.transform.localPosition = new Vector3(_Gauge.transform.localPosition.x ,_Gauge.transform.localPosition.y + 160, _Gauge.transform.localPosition.z);
                break;
            case 5:
                _Gauge.transform.localPosition = new Vector3(_Gauge.transform.localPosition.x ,_Gauge.transform.localPosition.y + 200, _Gauge.transform.localPosition.z);
                break;
        }
        _BossActor.BossGaugeObj = _Gauge;
        // The gauge starts hidden. The counter rises afterwards so the next gauge is placed above
        // this one.
        _BossActor.BossGaugeObj.SetActive(false);
        ++BossCount;
    }

    public bool IsPause = false;
    //인게임 퍼즈 버튼
    public void InGamePause()
    {
        // Pausing sets timeScale to 0, which freezes scaled time and physics. Resuming restarts
        // each HP or MP recovery coroutine only when that stat is below its max.
        if (!IsPause)
        {
            IsPause = true;
            ReplayBtn.SetActive(true);
            PauseBtn.SetActive(false);
            Time.timeScale = 0.0f;
        }
        else
        {
            IsPause = false;
            PauseBtn.SetActive(true);
            ReplayBtn.SetActive(false);
            Time.timeScale = 1.0f;

            //체력, 마나 멈췃을 시 리젠
            PlayerActor player = InGameManager.Instance.playerActor;
            if (player.CurrentLifePoint < player.Hstatsdto.LifeMax)
            {
                player.StartCoroutine(player.RecoveryHP());
            }
            if (player.CurrentManaPoint < player.Hstatsdto.ManaMax)
            {
                player.StartCoroutine(player.RecoveryMP());
            }
        }
    }
    /// <summary>
    /// Both methods run the PathTable coroutine on this component, so it stops if this GameObject
    /// is deactivated or destroyed. SellEquipment reaches CreateGoldItem through SendMessage.
    /// </summary>
    public void CreateGoldItem()
    {
        StartCoroutine(PathTable.CreateGoldItem());
    }
    public void CreateKeyItem()
    {
        StartCoroutine(PathTable.CreateKeyItem());
    }
    //사운드 On Off버튼
    public void SoundControl()
    {
        // Option_Sound 0 becomes 1 with the volume muted, and 1 becomes 0 with full volume. Any
        // other value is left unchanged, but the option buttons are still refreshed and the option
        // is saved.
        switch (DiaryOptionManager.OptionDTO.Option_Sound)
        {
            case 0:
                DiaryOptionManager.OptionDTO.Option_Sound = 1;
                AudioListener.volume = 0.0f;
                break;
            case 1:
                DiaryOptionManager.OptionDTO.Option_Sound = 0;
                AudioListener.volume = 1.0f;
                break;
        }
        DiaryPanel.SetOptionButtons(DiaryOptionManager.OptionDTO);
        DiaryOptionManager._setOption();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
    }
}
