/*
 * Runs the diary screen: switching between the diary list and the options, playing diary scenes,
 * the sound option, the stats panel and platform links. A scene is a prefab under DiaryScenePanel
 * plus chat text that DiaryStory splits into DiaryLabel. CurrentDiaryScenePrefabCount is the index
 * of the next scene in DquestDto.QuestDtos. A load method must run first to set DquestDto and show
 * scene 0. Each SkipLoadDiaryScenePrefab call then shows the next scene, until the last one closes
 * the scene view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIDiary : MonoBehaviour 
{
    public GameObject OptionPanel;
    
    public GameObject       DiaryViewBtn;

    public DiaryStory       Diarystroy;
    public UILabel          DiaryLabel;
    public GameObject       DiaryListPanel;
    public UIToggle         DiaryToggle;
    public BoxCollider      DiaryStoryNextCollider;
    
    public GameObject       SkipBtn;

    [HideInInspector]
    public int  DiaryChatMaxCount;
    [HideInInspector]
    public int  CurrentDiaryChatCount;
    [HideInInspector]
    public int  CurrentDiaryScenePrefabCount;
    [HideInInspector]
    public int  CurrentDiaryTutorialScenePrefabCount;
    
    [HideInInspector]
    public DataQuest_base   _QuestBase = new DataQuest_base();
    [HideInInspector]
    public DQuestDTO        DquestDto;

    [HideInInspector]
    public GameObject           ScanePrefab;
    [HideInInspector]
    public GameObject   EffDairy;

    [HideInInspector]
    public STATSTICGrid Statstic;
    
    /// <summary>
    /// Awake sets this, and many methods go through Instance rather than this, so they act on the
    /// most recently awoken UIDiary.
    /// </summary>
    public static UIDiary Instance;

    void Awake() {
		Instance = this;

    }

    void Start()
    {
        // Once tutorials are finished (4022 or above), both counters start at zero;
        // InitCameraPhase also resets the scene counter at step 4001.
        if( 4022 <= GameManager.Instance.playerActor.Profile.tutorial )
        {
          CurrentDiaryChatCount = 0;
          CurrentDiaryScenePrefabCount = 0;
        }
    }
    
    public void InitDiary()
    {
        // The list panel is created and filled only on first open; later opens just reactivate it.
        if( null == Instance.DiaryListPanel )
        {
            Instance.DiaryListPanel = PathTable.UIPrefabCreateDiaryListPanel();
            Instance.DiaryListPanel.GetComponentInChildren<DQuestGrid>().SetDQuestGrid();
            
        }
        else
        {
            Instance.DiaryListPanel.SetActive( true );
        }

        DiaryViewBtn.SetActive( true );
    }
    
    public void SetSwiching(GameObject _Name)
    {
        // Buttons are told apart by their GameObject name; names other than "Diary" and "Option"
        // do nothing.
        switch( _Name.name )
        {
            case "Diary":
                            
                if( OptionPanel.activeInHierarchy )
                {
                    OptionPanel.SetActive(false);
                }
                InitDiary();
            break;			
            
            case "Option":
                Instance.DiaryListPanel.SetActive( false );
                OptionPanel.SetActive( true );
                SetOptionButtons( DiaryOptionManager.OptionDTO );
                DiaryViewBtn.SetActive( false );
            break;
        }
    }

    public void ResetSwiching( string _Name )
    {
        switch( _Name )
        {
            case "Diary": 
                            
                if( OptionPanel.activeInHierarchy )
                {
                    OptionPanel.SetActive(false);
                }
                
                DiaryToggle.value = true;
           break;

        }
    }

    public void SkipLoadDiaryScenePrefab()
    {
        // The current scene object is destroyed before either ending the sequence or loading the
        // next scene.
        if( null != ScanePrefab ) Destroy(Instance.ScanePrefab);
        
        // With 3 scenes, the counter is 1 after the load and becomes 2 and then 3 after two skips;
        // the third skip sees 3 == 3 and closes the view, resetting the counters and chat.
        if( CurrentDiaryScenePrefabCount == DquestDto.QuestDtos.Count)
        {
            Destroy(Instance.ScanePrefab);
            Instance.CurrentDiaryScenePrefabCount = 0;
            Diarystroy.DiaryChat.Clear();
            Instance.CurrentDiaryChatCount = 0;
            Instance.DiaryStoryNextCollider.enabled = true;
            UIManager.Instance.DiaryScenePanel.SetActive(false);

            // Undoes the 1000-unit upward shift that the load methods use to move the diary panel
            // out of view.
            UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3( 0.0f, 0.0f,0.0f);
            UIManager.Instance.Controller.SetActive( true );
            return;
        }
        
        // The counter is the index of the scene being shown and is incremented afterwards, so it
        // always points at the next scene.
        LoadScanePrefab(DquestDto.QuestDtos[CurrentDiaryScenePrefabCount].Scane_Prefab);
        Diarystroy.DiaryChat.Clear();
        CurrentDiaryChatCount = 0;
        DiaryLabel.text = string.Empty;
        Diarystroy.DiaryChatSplit(DquestDto.QuestDtos[CurrentDiaryScenePrefabCount].Scane_Text, DiaryLabel);
        CurrentDiaryScenePrefabCount++;
    }

    public void LoadDiaryScenePrefab()
    {
        UIManager.Instance.Controller.SetActive( false );
        // The diary panel is moved out of view rather than deactivated.
        UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3( 0.0f, 1000, 0.0f);

        UIManager.Instance.DiaryScenePanel.SetActive( true );

        Dictionary<long, DQuestDTO> _DquestDto = DiaryQuestManager._getList();
        // The quest key is parsed from the name of CurrentDiaryObj, so that name must be a numeric
        // string or long.Parse throws.
        DquestDto = DiaryQuestManager._getOne(_DquestDto, long.Parse(UIManager.Instance.CurrentDiaryObj.name));
        
        // Unlike the other loaders, this does not clear the chat or reset the counter; it starts
        // at the current counter value, which the end branch of SkipLoadDiaryScenePrefab sets back
        // to 0.
        LoadScanePrefab(DquestDto.QuestDtos[CurrentDiaryScenePrefabCount].Scane_Prefab);
        Diarystroy.DiaryChatSplit(DquestDto.QuestDtos[CurrentDiaryScenePrefabCount].Scane_Text, DiaryLabel);
        CurrentDiaryScenePrefabCount++;
    }

    public void TutorialLoadDiaryScenePrefab( string _Uno )
    {
        UIManager.Instance.Controller.SetActive( false );
        UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3( 0.0f, 1000, 0.0f);
        
        UIManager.Instance.DiaryScenePanel.SetActive( true );
        // Tutorial scenes hide the skip button.
        UIManager.Instance.DiaryPanel.SkipBtn.SetActive(false);

        Dictionary<long, DQuestDTO> _DquestDto = DiaryQuestManager._getList();
        DquestDto = DiaryQuestManager._getOne( _DquestDto, long.Parse(_Uno));
        
        LoadScanePrefab(DquestDto.QuestDtos[CurrentDiaryScenePrefabCount].Scane_Prefab);
        Diarystroy.DiaryChat.Clear();
        CurrentDiaryChatCount = 0;
        Diarystroy.DiaryChatSplit(DquestDto.QuestDtos[CurrentDiaryScenePrefabCount].Scane_Text, DiaryLabel);
        CurrentDiaryScenePrefabCount++;
    }
    
    public void TutorialLoadDiaryScenePrefab( int _Index )
    {
        UIManager.Instance.Controller.SetActive( false );
        UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3( 0.0f, 1000, 0.0f);
        
        UIManager.Instance.DiaryScenePanel.SetActive( true );
        UIManager.Instance.DiaryPanel.SkipBtn.SetActive(false);
        // This local variable hides the field of the same name; the scene comes from a single base
        // record set from _Index rather than from DquestDto.
        DataQuest_base _QuestBase = new DataQuest_base();
        _QuestBase._set(_Index);
        LoadScanePrefab(_QuestBase.Scane_Prefab);
        Diarystroy.DiaryChat.Clear();
        CurrentDiaryChatCount = 0;
        Diarystroy.DiaryChatSplit(_QuestBase.Scane_Text, DiaryLabel);
        CurrentDiaryScenePrefabCount++;
    }

    public void LoadScanePrefab( string _ScanePrefab )
    {
        // The prefab path is PathTable.DQuestPath plus the scene name; if Resources.Load finds
        // nothing, the cast yields null and the lines below throw.
        ScanePrefab = Instantiate(Resources.Load(PathTable.DQuestPath + _ScanePrefab )) as GameObject;
        ScanePrefab.transform.parent = UIManager.Instance.DiaryScenePanel.transform;
        ScanePrefab.transform.localPosition = Vector3.zero;
        ScanePrefab.transform.localScale = Vector3.one;
    }

    public void DiaryLabelTween()
    {
        // Taps cannot advance the chat during the fade; NextDiaryChat turns the collider back on
        // when the fade is done.
        DiaryStoryNextCollider.enabled = false;
        DiaryLabel.GetComponent<TweenAlpha>().ResetToBeginning();
        DiaryLabel.GetComponent<TweenAlpha>().Play();
        StartCoroutine(NextDiaryChat(DiaryLabel.GetComponent<TweenAlpha>() ));
    }

    public void SetStasticInfoGrid()
    {
        // The previous stats panel is destroyed first so that only one exists.
        if( null != Statstic )
            Destroy( Statstic.gameObject );
        
        Statstic = PathTable.UIStatsticInfoPanel();
        Statstic.SetStatsticInfo();
    }
    
    IEnumerator NextDiaryChat( TweenAlpha _TweenAlpha )
    {
        float StartTime = Time.time;
        while( true )
        {
            // Polls each frame until the tween's duration has passed since the start, then resets
            // the fade, clears the label and shows the rest of the chat.
            if( _TweenAlpha.duration <= Time.time - StartTime)
            {
                DiaryLabel.GetComponent<TweenAlpha>().ResetToBeginning();
                DiaryLabel.text = string.Empty;
                
                Diarystroy.DiaryremainChat(DiaryLabel);
                DiaryStoryNextCollider.enabled = true;
                yield break;
            }
            
            yield return null;
        }
    }

    public void OptionButton(UIProperty _Uiproperty)
    {
        // A shown icon means Option_Sound is 0, matching SetOptionButtons; each click flips
        // between 0 and 1 and saves through _setOption.
        if( _Uiproperty.IconSprite.enabled )
        {
            _Uiproperty.IconSprite.enabled = false;
            _Uiproperty.SelectSprite.enabled = true;

            DiaryOptionManager.OptionDTO.Option_Sound = 1;
        }
        else
        {
            _Uiproperty.IconSprite.enabled = true;
            _Uiproperty.SelectSprite.enabled = false;
            DiaryOptionManager.OptionDTO.Option_Sound = 0;
        }

        DiaryOptionManager._setOption();
    }
    
    public void SetOptionButtons( DOptionDTO _Doptions )
    {
        Option _Option = OptionPanel.GetComponent<Option>();

        // Option_Sound 0 shows the icon sprite, and any other value shows the select sprite
        // instead.
        if( 0 == _Doptions.Option_Sound )
        {
            _Option.SOUND.GetComponent<UIProperty>().SelectSprite.enabled = false;
            _Option.SOUND.GetComponent<UIProperty>().IconSprite.enabled = true;
        }
        else
        {
            _Option.SOUND.GetComponent<UIProperty>().SelectSprite.enabled = true;
            _Option.SOUND.GetComponent<UIProperty>().IconSprite.enabled = false;
        }
        
    }

    public void SetGoolgleAchive()
    {
        Social.ShowAchievementsUI();
    }
    
    public void SetGoogleRank()
    {
        Social.ShowLeaderboardUI();
    }
    
    public void SetGoogleRate()
    {
        Application.OpenURL("market://details?id=com.example.game");
    }
}
