/*
 * Drives the profile dialog's two tabs: stats mastery and skill mastery. SwichAbilityPanel picks a
 * tab and fills it from the ability managers. Each filled label's parent object is renamed to its
 * dictionary key, and the upgrade and level-up handlers later parse that name back into the key.
 * ActiveUpgradeBtn or ActiveSkillMasteryUpgradBtn must run before AbilityStatsLevelUp or
 * SkillLevelUp, because they store the clicked UIProperty and the stat entry that the level-up
 * reads. When the player is short of gold, the billing handlers grant gold through an in-app
 * purchase or a rewarded ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class UIProfile : MonoBehaviour {
    public GameObject AbilityPanel;
    public GameObject AbilityStatsMasteryPanel;
    public GameObject AbilityStatsInfoPanel;
    public GameObject AbilityStatsComfirmBtnsPanel;
    public GameObject SkillMasteryListPanel;
    public GameObject SkillInfoPanel;
    public GameObject SKillComfirmBtnsPanel;
    public GameObject StatsUpGradeBtn;
    public GameObject BillingBtn;
    public GameObject SkillUpGradeBtn;
    public GameObject SkillBillingBtn;
    public SkillDescGrid SkillInfoGrid;

    /// <summary>
    /// Ability stat entries keyed by id. Filled only by ActiveUpgradeBtn and then read by
    /// AbilityStatsLevelUp; SetStatsMastery uses its own local copy and leaves this field
    /// untouched.
    /// </summary>
    Dictionary<long, AStatsDTO> dicAstats;
    /// <summary>
    /// Skill entries keyed by id. Filled by SetSkillMastery and read by ActiveSkillMasteryUpgradBtn
    /// and SkillLevelUp, so the skill tab must be built before either of those runs.
    /// </summary>
    Dictionary<long, AWeaponDTO> dicAweapon;
    /// <summary>
    /// Skill currently shown in the info panel. It is set by the start-active toggle in
    /// SetSkillMastery, by the clicked entry in ActiveSkillMasteryUpgradBtn, and again after a
    /// level-up.
    /// </summary>
    AWeaponDTO aWeapondto;

    AStatsDTO aStatsdto;
    /// <summary>
    /// New level returned by the last stat or skill level-up. Both level-up methods share it, and a
    /// value of zero or less means nothing was upgraded.
    /// </summary>
    int AStatsLevel;

    /// <summary>
    /// Records which tab is showing. SwichAbilityPanel and SetStatsInfo write it; it is public, so
    /// other code can read it.
    /// </summary>
    public e_Ui_Depth eUiDepthState = e_Ui_Depth.e_None;

    /// <summary>
    /// Clicked upgrade slot, stored only when the player can afford the upgrade. The level-up
    /// methods parse its object name as the entry key and write the new level into its IconLevel
    /// label.
    /// </summary>
    UIProperty UiProperty;

    public enum e_Ui_Depth
    {
        e_None = 0,
        e_Stats = 1,
        e_Skill = 2,
    }

    /// <summary>
    /// 
    /// 스킬정보 초기화
    /// 
    /// </summary>
    void InitSkillInfo()
    {
        // MeleeA's parent name is used as a number below; int.Parse throws unless SetSkillMastery
        // has already renamed that object to a numeric key.
        UISkillMasteryValue MasteryValue = SkillMasteryListPanel.GetComponentInChildren<UISkillMasteryValue>();

        // The grid is refreshed only when the selected skill's Type equals that parsed number;
        // otherwise the grid keeps its current contents.
        if (aWeapondto.Type == int.Parse(MasteryValue.MeleeA.transform.parent.name))
        {
            SkillInfoGrid.SetSkillGrid(aWeapondto.DescLIST);
        }
    }

    /// <summary>
    /// 
    /// 스킬 Mastery 목록 표시
    /// 
    /// </summary>
    public void InitSkillPanel()
    {
        // Building the mastery list also selects a default skill and fills the info panel, through
        // SetSkillMastery's final call to SetSkillInfo.
        SetSkillMastery();
    }

    /// <summary>
    /// 
    /// 스텟 Mastery 목록 표시
    /// 
    /// </summary>
    public void InitStatsPanel()
    {
        // Both panels carry a UIStatsMateryValue component, but the info panel gets actual hero
        // stat values and the mastery panel gets upgrade levels.
        SetStatsInfo();
        SetStatsMastery();
    }

    /// <summary>
    /// Fills the info panel with the name, icon and description rows of aWeapondto, which must
    /// already be set by SetSkillMastery or ActiveSkillMasteryUpgradBtn.
    /// </summary>
    public void SetSkillInfo()
    {
        if (!SkillInfoPanel.activeInHierarchy)
        {
            SkillInfoPanel.SetActive(true);
        }

        SkillMasteryInfo SkillInfoValue = SkillInfoPanel.GetComponent<SkillMasteryInfo>();

        SkillInfoValue.SkillMasteryInfoTitleName.text = aWeapondto.Name;
        SkillInfoValue.SkillMasteryIntoTitleTexture.spriteName = aWeapondto.Icon;

        SkillInfoGrid.SetSkillGrid(aWeapondto.DescLIST);
    }

    /// <summary>
    /// Takes the given entry as the selection only if its toggle starts active, which makes that
    /// toggle's skill the default shown after the list is built. Entries whose toggle does not
    /// start active leave aWeapondto as it was.
    /// </summary>
    private void SetSkillMasterData(UIToggle _uiToggle, AWeaponDTO _Aweapondto)
    {
        if (_uiToggle.startsActive)
        {
            aWeapondto = _Aweapondto;
        }
    }

    /// <summary>
    /// 
    /// 스킬 목록 표시
    /// 
    /// </summary>
    public void SetSkillMastery()
    {
        // The panel is activated first so GetComponentInChildren can find the value component,
        // since that lookup skips inactive children by default.
        if (!SkillMasteryListPanel.activeInHierarchy)
        {
            SkillMasteryListPanel.SetActive(true);
        }

        UISkillMasteryValue MasteryValue = SkillMasteryListPanel.GetComponentInChildren<UISkillMasteryValue>();
        // Keeps the fetched dictionary in the field so that later upgrade clicks resolve keys
        // against the same data.
        dicAweapon = AbilityWeaponManager._getList();

        foreach (KeyValuePair<long, AWeaponDTO> AweaponEvent in dicAweapon)
        {
            // Each skill type maps to one fixed label slot. The label shows the level, and its
            // parent is renamed to the key for later lookup. Types with no case are skipped. If
            // two entries share a type, the one visited last sets the label.
            switch ((Gloval.E_SKILL_MASTERY_TYPE)AweaponEvent.Value.Type)
            {
                case Gloval.E_SKILL_MASTERY_TYPE.E_MELEE_SLASH:
                    SetSkillMasterData(MasteryValue.MeleeA.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.MeleeA.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.MeleeA.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_MELEE_THRUST:
                    SetSkillMasterData(MasteryValue.MeleeB.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.MeleeB.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.MeleeB.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_MELEE_BASH:
                    SetSkillMasterData(MasteryValue.MeleeC.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.MeleeC.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.MeleeC.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_MELEE_SWING:
                    SetSkillMasterData(MasteryValue.MeleeD.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.MeleeD.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.MeleeD.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_FIRE_FIREBALL:
                    SetSkillMasterData(MasteryValue.FireA.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.FireA.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.FireA.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_FIRE_METEOR:
                    SetSkillMasterData(MasteryValue.FireB.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.FireB.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.FireB.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_WIND_LIGHTNING:
                    SetSkillMasterData(MasteryValue.WindA.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.WindA.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.WindA.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_WIND_TORNADO:
                    SetSkillMasterData(MasteryValue.WindB.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.WindB.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.WindB.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_ARCANE_MAGICBOLT:
                    SetSkillMasterData(MasteryValue.ArcaneA.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.ArcaneA.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.ArcaneA.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
                case Gloval.E_SKILL_MASTERY_TYPE.E_ARCANE_DISRUPTION:
                    SetSkillMasterData(MasteryValue.ArcaneB.transform.parent.GetComponent<UIToggle>(), AweaponEvent.Value);
                    MasteryValue.ArcaneB.text = AweaponEvent.Value.Level.ToString();
                    MasteryValue.ArcaneB.transform.parent.name = AweaponEvent.Key.ToString();
                    break;
            }
        }

        // Runs after the loop so the info panel shows whichever skill SetSkillMasterData picked
        // during the loop.
        SetSkillInfo();

    }


    public void SetStatsInfo()
    {
        // Sets the stats tab as current here as well, because AbilityStatsLevelUp calls this
        // method directly to refresh the shown values.
        eUiDepthState = e_Ui_Depth.e_Stats;

        if (!AbilityStatsInfoPanel.activeInHierarchy)
        {
            AbilityStatsInfoPanel.SetActive(true);
        }

        UIStatsMateryValue MasteryValue = AbilityStatsInfoPanel.GetComponentInChildren<UIStatsMateryValue>();

        PlayerActor pActor = InGameManager.Instance.playerActor;

        // Reads the stats object before the gauge refresh. AbilityStatsLevelUp replaces Hstatsdto
        // with a freshly built one before calling here, so the values shown reflect the upgrade.
        HeroStatsDTO hStats = pActor.Hstatsdto;

        pActor.RefrashGauge();

        MasteryValue.ATKValue.text = hStats.AttackPoint.ToString();
        MasteryValue.DefValue.text = hStats.DefencePoint.ToString();

        MasteryValue.LifeValue.text = hStats.LifeMax.ToString();
        // Recovery, magnet and speed values use "F1", which gives one decimal place; for example,
        // 3 becomes "3.0".
        MasteryValue.LifeRecoveryValue.text = hStats.LifeRecovery.ToString("F1");

        MasteryValue.ManaValue.text = hStats.ManaMax.ToString();
        MasteryValue.ManaRecoveryValue.text = hStats.ManaRecovery.ToString("F1");


        MasteryValue.MagnetValue.text = hStats.MagnetPoint.ToString("F1");
        MasteryValue.MoveSpeedValue.text = hStats.MoveSpeed.ToString("F1");
    }

    public void SetStatsMastery()
    {
        if (!AbilityStatsMasteryPanel.activeInHierarchy)
        {
            AbilityStatsMasteryPanel.SetActive(true);
        }

        UIStatsMateryValue MasteryValue = AbilityStatsMasteryPanel.GetComponentInChildren<UIStatsMateryValue>();

        // Only levels and keys are written here. The stat values themselves come from SetStatsInfo
        // on the other panel.
        Dictionary<long, AStatsDTO> _dicAstats = AbilityStatsManager._getList();

        foreach (KeyValuePair<long, AStatsDTO> AstatsEvent in _dicAstats)
        {
            // Same pattern as the skill list: show the level and rename the parent to the key,
            // which ActiveUpgradeBtn later parses back with long.Parse.
            switch ((Gloval.E_ABILITY_STATS)AstatsEvent.Value.Type)
            {
                case Gloval.E_ABILITY_STATS.E_ATTACK_POINT:
                    MasteryValue.ATKValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.ATKValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_DEFENCE_POINT:
                    MasteryValue.DefValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.DefValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_LIFE_POINT:
                    MasteryValue.LifeValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.LifeValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_LIFE_RECOVER:
                    MasteryValue.LifeRecoveryValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.LifeRecoveryValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_MANA_POINT:
                    MasteryValue.ManaValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.ManaValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_MANA_RECOVER:
                    MasteryValue.ManaRecoveryValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.ManaRecoveryValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_MAGNET_POINT:
                    MasteryValue.MagnetValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.MagnetValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
                case Gloval.E_ABILITY_STATS.E_MOVE_SPEED:
                    MasteryValue.MoveSpeedValue.text = AstatsEvent.Value.Level.ToString();
                    MasteryValue.MoveSpeedValue.transform.parent.name = AstatsEvent.Key.ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// ///Write Character Skill upgrade Info
    /// </summary>
    public void ActiveSkillMasteryUpgradBtn(UIProperty _uiProperty)
    {
        // Hides both confirm variants first, so only the one chosen below is left visible.
        SkillBillingBtn.SetActive(false);
        SkillUpGradeBtn.SetActive(false);
        SKillComfirmBtnsPanel.SetActive(false);

        IProfileDTO profile = InGameManager.Instance.playerActor.Profile;

        // The clicked slot's object name is the key written by SetSkillMastery. It is looked up in
        // dicAweapon, so the skill list must have been built first.
        aWeapondto = AbilityWeaponManager._getOne(dicAweapon, long.Parse(_uiProperty.gameObject.name));

        SetSkillInfo();

        // When the cost exceeds the gold, the billing choices are shown and UiProperty is left
        // unchanged. For example, a cost of 500 against 300 gold shows the billing button, while
        // 300 against 300 takes the upgrade path.
        if (aWeapondto.Cost > profile.Gold)
        {
            SKillComfirmBtnsPanel.SetActive(true);
            SkillBillingBtn.SetActive(true);
            SkillBillingBtn.GetComponent<BillingLabel>().ADBillingLabel.text = GameManager.Instance.BillinDto.GoldToAD_Text.ToString();
            SkillBillingBtn.GetComponent<BillingLabel>().InAppBillingLabel.text = GameManager.Instance.BillinDto.GoldToInApp_Text.ToString();
        }
        else
        {
            // Stored only when affordable. SkillLevelUp reads it when the upgrade button is
            // pressed.
            UiProperty = _uiProperty;
            SKillComfirmBtnsPanel.SetActive(true);
            SkillUpGradeBtn.SetActive(true);
            SkillUpGradeBtn.GetComponentInChildren<UILabel>().text = aWeapondto.Cost.ToString();
        }
    }

    /// <summary>
    /// ///Write Character Stats upgrade Info
    /// </summary>
    public void ActiveUpgradeBtn(UIProperty _uiProperty)
    {
        BillingBtn.SetActive(false);
        StatsUpGradeBtn.SetActive(false);
        AbilityStatsComfirmBtnsPanel.SetActive(false);

        IProfileDTO profile = InGameManager.Instance.playerActor.Profile;

        // Reloads the stat list on every click, so dicAstats always reflects the manager's current
        // data when AbilityStatsLevelUp runs.
        dicAstats = AbilityStatsManager._getList();

        aStatsdto = AbilityStatsManager._getOne(dicAstats, long.Parse(_uiProperty.gameObject.name));

        // Same affordability check as the skill tab: billing when short of gold, otherwise the
        // upgrade button labelled with the cost.
        if (aStatsdto.Cost > profile.Gold)
        {
            AbilityStatsComfirmBtnsPanel.SetActive(true);
            BillingBtn.SetActive(true);
            BillingBtn.GetComponent<BillingLabel>().ADBillingLabel.text = GameManager.Instance.BillinDto.GoldToAD_Text.ToString();
            BillingBtn.GetComponent<BillingLabel>().InAppBillingLabel.text = GameManager.Instance.BillinDto.GoldToInApp_Text.ToString();
        }
        else
        {
            UiProperty = _uiProperty;
            AbilityStatsComfirmBtnsPanel.SetActive(true);
            StatsUpGradeBtn.SetActive(true);
            StatsUpGradeBtn.GetComponentInChildren<UILabel>().text = aStatsdto.Cost.ToString();
        }
    }

    /// <summary>
    /// Runs the upgrade for the key stored by ActiveSkillMasteryUpgradBtn. A returned level of zero
    /// or less aborts with no UI change.
    /// </summary>
    public void SkillLevelUp()
    {
        long _key = long.Parse(UiProperty.gameObject.name);
        AStatsLevel = AbilityWeaponManager._SkillLevelUp(dicAweapon, _key);

        if (0 >= AStatsLevel)
        {
            return;
        }
        else
        {
            // Fetches the entry again after the level-up so the description rows show the new
            // level's values.
            aWeapondto = AbilityWeaponManager._getOne(dicAweapon, _key);
            SkillInfoGrid.SetSkillGrid(aWeapondto.DescLIST);

            //UpGrade
            UiProperty.IconLevel.text = AStatsLevel.ToString();
            //remove gold
            UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();

            SkillUpGradeBtn.SetActive(false);
            SKillComfirmBtnsPanel.SetActive(false);
            // Hero stats are rebuilt after the level-up, presumably so the new mastery level is
            // included.
            InGameManager.Instance.playerActor.Hstatsdto = HeroStatsManager._Init();

            PathTable.LevelUpEffect();

            // The first equipped weapon is reloaded. Its animation clip is reset only when its
            // skill ability type matches the upgraded key.
            IWeaponDTO _weapondto = InvenWeaponManager._refrashDTO(InGameManager.Instance.playerActor.equipdto.weapon_a_uno);

            if (_key == _weapondto.Skill_AbilityType)
            {
                InGameManager.Instance.playerActor.SetCurrentWeaponAniClip(_weapondto);
            }

            // At tutorial step 4018, this moves to step 4019, removes the tutorial arrows, closes
            // the profile dialog and ends the tutorial.
            if (GameManager.Instance.playerActor.Profile.tutorial == 4018)
            {
                GameManager.Instance.playerActor.Profile.tutorial = 4019;
                Destroy(UIManager.Instance.TutorialObjArrow);
                Destroy(UIManager.Instance.TutorialArrow);

                UIManager.Instance.Tutorial.EXODUS.SetActive(true);

                // Destroy in Unity takes effect at the end of the frame, so the remaining lines in
                // this block still run.
                Destroy(UIManager.Instance.Profile.gameObject);

                UIManager.Instance.Tutorial.Profile.SetActive(false);

                // The coroutine is started on UIManager rather than on this component, so it does
                // not depend on this dialog, which is being destroyed.
                UIManager.Instance.StartCoroutine(UIManager.Instance.Tutorial.TutorialEnd());

                UIManager.Instance.Tutorial.Profile.SetActive(false);
            }
        }
    }

    public void AbilityStatsLevelUp()
    {
        // Uses dicAstats and UiProperty, both set by ActiveUpgradeBtn. A level of zero or less
        // means the upgrade did not happen.
        AStatsLevel = AbilityStatsManager._StatsLevelUp(dicAstats, long.Parse(UiProperty.gameObject.name));
        if (0 >= AStatsLevel)
        {
            return;
        }
        else
        {
            //UpGrade
            UiProperty.IconLevel.text = AStatsLevel.ToString();
            //remove gold
            UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();

            StatsUpGradeBtn.SetActive(false);
            AbilityStatsComfirmBtnsPanel.SetActive(false);
            InGameManager.Instance.playerActor.Hstatsdto = HeroStatsManager._Init();
            // Refreshes the shown values from the hero stats rebuilt on the line above.
            SetStatsInfo();

            PathTable.LevelUpEffect();

            // At tutorial step 4015, the step is saved as 4017 both on the profile and through
            // InvenProfileManager. Tutorial entry 4020 is then loaded into the dialog, and the
            // arrow is pointed at the Skill tab.
            if (GameManager.Instance.playerActor.Profile.tutorial == 4015)
            {
                GameManager.Instance.playerActor.Profile.tutorial = 4017;
                InvenProfileManager._updateTutorial(
                    GameManager.Instance.playerActor.Profile, 4017);


                UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);

                GameManager.Instance.DataTutorial._set(4020);
                UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);

                // Re-parents the arrow under this dialog and resets its local position and scale
                // so the tween offsets below are measured in this dialog's space.
                UIManager.Instance.TutorialArrow.transform.parent = transform;
                UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
                UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3(0, 0, -45);
                UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
                UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(70, 100, -45);
                UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(100, 70, -45);

                // Leaves clickable only the ability tabs whose name contains "Skill". For every
                // other tab, it also disables every collider under the stats mastery panel's first
                // child, which blocks further stat upgrades during this tutorial step.
                for (int ii = 0; ii < AbilityPanel.transform.childCount; ii++)
                {
                    if (AbilityPanel.transform.GetChild(ii).name.Contains("Skill"))
                    {
                        AbilityPanel.transform.GetChild(ii).GetComponent<BoxCollider>().enabled = true;
                    }
                    else
                    {
                        AbilityPanel.transform.GetChild(ii).GetComponent<BoxCollider>().enabled = false;
                        Transform _t = AbilityStatsMasteryPanel.transform.GetChild(0);
                        for (int jj = 0; jj < _t.childCount; jj++)
                        {
                            _t.GetChild(jj).GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Outside the editor this starts the Android purchase. In the editor it grants the reward
    /// directly so the flow can be tested.
    /// </summary>
    public void InAppSkillBillingBtn()
    {
        if (!Application.isEditor) InAppClient.BuyCashAndroid();
        else InAppSkillReward();
    }

    public void InAppSkillReward()
    {
        // Gold is credited only if the reward check returns true. Only then is the gold label
        // refreshed and the skill billing controls hidden.
        if (ServiceRewardManager._InAppRewardCheck((int)Gloval.Reward_Type.Gold, GameManager.Instance.BillinDto.GoldToInApp_Value))
        {
            UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
            SkillBillingBtn.SetActive(false);
            SKillComfirmBtnsPanel.SetActive(false);
            // DontRequireReceiver means that if no CreateGoldItem method exists on UIManager's
            // object, nothing happens instead of an error being logged.
            UIManager.Instance.SendMessage("CreateGoldItem", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void ADSkillBillingBtn()
    {
        // Nothing happens if no ad is ready. Gold is granted only in the callback, and only when
        // the video result is Finished; skipped or failed views give nothing.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            Advertisement.Show("rewardedVideoZone", new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        if (ServiceRewardManager._ADRewardCheck((int)Gloval.Reward_Type.Gold, GameManager.Instance.BillinDto.GoldToAD_Value))
                        {
                            UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
                            SkillBillingBtn.SetActive(false);
                            SKillComfirmBtnsPanel.SetActive(false);
                            UIManager.Instance.SendMessage("CreateGoldItem", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Stats-tab counterpart of InAppSkillBillingBtn; it differs only in which reward method it
    /// calls in the editor.
    /// </summary>
    public void InAppBillingBtn()
    {
        if (!Application.isEditor) InAppClient.BuyCashAndroid();
        else InAppSuccessReward();
    }

    public void InAppSuccessReward()
    {
        // Same as InAppSkillReward, but it hides the stats billing button and the stats confirm
        // panel instead of the skill ones.
        if (ServiceRewardManager._InAppRewardCheck((int)Gloval.Reward_Type.Gold, GameManager.Instance.BillinDto.GoldToInApp_Value))
        {
            UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
            BillingBtn.SetActive(false);
            AbilityStatsComfirmBtnsPanel.SetActive(false);
            UIManager.Instance.SendMessage("CreateGoldItem", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Stats-tab counterpart of ADSkillBillingBtn: the same rewarded ad and the same gold grant,
    /// but it hides the stats billing controls.
    /// </summary>
    public void ADBillingBtn()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            Advertisement.Show("rewardedVideoZone", new ShowOptions
            {
                resultCallback = result =>
                {

                    if (result == ShowResult.Finished)
                    {
                        if (ServiceRewardManager._ADRewardCheck((int)Gloval.Reward_Type.Gold, GameManager.Instance.BillinDto.GoldToAD_Value))
                        {
                            UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
                            BillingBtn.SetActive(false);
                            AbilityStatsComfirmBtnsPanel.SetActive(false);
                            UIManager.Instance.SendMessage("CreateGoldItem", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Selects a tab from the clicked object's name. Any name other than "Stats" or "Skill" does
    /// nothing. Each branch hides the other tab's panels and confirm controls before building its
    /// own.
    /// </summary>
    public void SwichAbilityPanel(GameObject Obj)
    {
        switch (Obj.name)
        {
            case "Stats":
                eUiDepthState = e_Ui_Depth.e_Stats;
                SetSkillBtn(false);
                SkillMasteryListPanel.SetActive(false);
                SkillInfoPanel.SetActive(false);
                InitStatsPanel();
                break;
            case "Skill":
                eUiDepthState = e_Ui_Depth.e_Skill;
                // During tutorial steps 4017 or 4018, the step is fixed at 4018. An arrow is
                // created from Resources if none exists, and it points at the first melee skill.
                if (GameManager.Instance.playerActor.Profile.tutorial == 4017 ||
                    GameManager.Instance.playerActor.Profile.tutorial == 4018)
                {
                    GameManager.Instance.playerActor.Profile.tutorial = 4018;
                    if (null == UIManager.Instance.TutorialArrow)
                        UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
                    UIManager.Instance.TutorialArrow.SetActive(true);
                    UIManager.Instance.TutorialArrow.transform.parent = transform;
                    UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
                    UIManager.Instance.TutorialArrow.transform.GetChild(0).localRotation = Quaternion.identity;
                    UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
                    UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(250, 250, 0);
                    UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(290, 250, 0);

                    Transform _t = SkillMasteryListPanel.transform.GetChild(0);
                    // Leaves colliders enabled only on skill slots whose name contains
                    // "ab_melee_a", so during the tutorial only that slot can be clicked.
                    for (int jj = 0; jj < _t.childCount; jj++)
                    {
                        if (!_t.GetChild(jj).name.Contains("ab_melee_a"))
                            _t.GetChild(jj).GetComponent<BoxCollider>().enabled = false;
                    }
                }
                SetStatsBtn(false);
                AbilityStatsMasteryPanel.SetActive(false);
                AbilityStatsInfoPanel.SetActive(false);
                // Runs after the tutorial setup, so the list is built while only the allowed slot
                // is clickable.
                InitSkillPanel();
                break;
        }
    }

    /// <summary>
    /// Shows or hides all stats-tab confirm controls together; SwichAbilityPanel passes false when
    /// it leaves the stats tab.
    /// </summary>
    private void SetStatsBtn(bool _IsSet)
    {
        BillingBtn.SetActive(_IsSet);
        StatsUpGradeBtn.SetActive(_IsSet);
        AbilityStatsComfirmBtnsPanel.SetActive(_IsSet);
    }

    /// <summary>
    /// Skill-tab counterpart of SetStatsBtn, used by SwichAbilityPanel to hide leftover skill
    /// confirm controls when it switches to stats.
    /// </summary>
    private void SetSkillBtn(bool _IsSet)
    {
        SkillBillingBtn.SetActive(_IsSet);
        SkillUpGradeBtn.SetActive(_IsSet);
        SKillComfirmBtnsPanel.SetActive(_IsSet);
    }


}
