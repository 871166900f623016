/*
 * Reacts when the player's body collider enters or leaves this collider, choosing a branch by the
 * name of the Trigger object: start the stage, or open the bag, profile, shop or diary panels.
 * Entering plays an open animation and builds or shows the panel. For certain values of the
 * profile's tutorial counter, it also limits which UI colliders stay clickable and places the
 * shared tutorial arrow. Leaving plays the close animation and destroys or hides what entry
 * created. The bag and shop branches share InGameManager.ShopExclusiveState: entry sets it and
 * returns early if it is already set, and exit clears it only when the panel exists.
 */
using UnityEngine;

public class PortalTrigger : ColliderBase
{
    /// <summary>
    /// Its name selects the switch branch in both handlers, so it must be assigned; a name that
    /// matches no case makes both handlers do nothing.
    /// </summary>
    public GameObject Trigger = null;
    /// <summary>
    /// Animation component last fetched by a handler; every branch re-reads it with GetComponent
    /// before use, so it carries nothing from enter to exit.
    /// </summary>
    Animation ObjAni = null;
	
    /// <summary>
    /// Only the player body collider triggers anything; any other collider type falls through with
    /// no effect.
    /// </summary>
    protected override void OnColliderEnter(ColliderBase other)
    {
        PlayerActor player = GameManager.Instance.playerActor;
        if (other.TypeID == COLLIDERTYPE.COLL_PLAYERBODY)
        {
            switch (Trigger.name)
            {
                case "StartPortal":
                    // Disabled first so the start portal fires once, and a later overlap cannot
                    // restart the stage or repeat the lobby transition.
                    GetComponent<BoxCollider>().enabled = false;
                    // Example: tutorial 4030 passes the first test and 4012 passes the second,
                    // while 4013 fails both and is handled by the next if; the two ifs are
                    // independent but no value can match both.
                    if (4022 < player.Profile.tutorial || player.Profile.tutorial == 4012)
                    {
                        if (null != UIManager.Instance.TutorialArrow)
                        {
                            // Only the object is destroyed and the UIManager field keeps its
                            // reference; the later null tests on it use Unity's equality, which
                            // treats a destroyed object as null.
                            Destroy(UIManager.Instance.TutorialArrow);
                        }
                        // The coroutine is started on InGameManager, so its lifetime is tied to
                        // that object and not to this portal.
                        InGameManager.Instance.StartCoroutine(InGameManager.Instance.StageStart());
                    }
                    if (player.Profile.tutorial == 4013)
                    {
                        // The controller is moved to y 1000 and the loading texture to y 0, each
                        // keeping its x, before the lobby coroutine starts.
                        UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.localPosition.x, 1000, 0);
                        UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.localPosition.x, 0, 0);

                        InGameManager.Instance.StartCoroutine(InGameManager.Instance.GotoLobby());
                        // Step 4014 is set on the in-memory profile and then passed to
                        // _updateTutorial; the profile branch below reacts to 4014 or 4015.
                        GameManager.Instance.playerActor.Profile.tutorial = 4014;
                        InvenProfileManager._updateTutorial(GameManager.Instance.playerActor.Profile, 4014);
                    }
                    break;
                case "Inven"://가방
                    // Plays the first clip whose name contains "open" and stops looking, so at
                    // most one clip is started.
                    ObjAni = GetComponent<Animation>();
                    foreach (AnimationState state in ObjAni)
                    {
                        if (state.clip.name.Contains("open")) { ObjAni.Play(state.clip.name); break; }
                    }
                    // The open animation has already played at this point, but no second bag is
                    // built while ShopExclusiveState is set, for example by an open shop.
                    if (InGameManager.Instance.ShopExclusiveState) { return; }
                    InGameManager.Instance.ShopExclusiveState = true;
                    // Each following call reads UIManager.Instance.Inven, so the created panel
                    // must be assigned to it first.
                    UIManager.Instance.Inven = PathTable.UIPrefabUIInvenCreate();
                    UIManager.Instance.Inven.SetEquipSlot();
                    PathTable.UIPrefabEquipmentListPanelCreate();
                    UIManager.Instance.Inven.EquipmentGrid.SetInvenWeaponList();
                     // Tutorial 4005 or 4006 both move to 4006, set the tutorial data to 4007,
                     // show the dialog with that data's Value, and pass "Weapon" to
                     // SetTutorialSlotCollider; only the in-memory profile changes here.
                     if (player.Profile.tutorial == 4005 || player.Profile.tutorial == 4006)
                     {
                         // The arrow is created from the Arrow prefab only when missing and is
                         // then reused across steps; in this step it is kept hidden.
                         if (null == UIManager.Instance.TutorialArrow) { UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject; }                        
                         UIManager.Instance.TutorialArrow.SetActive(false);
                         GameManager.Instance.playerActor.Profile.tutorial = 4006;
                         UIManager.Instance.Inven.SetTutorialSlotCollider("Weapon");
                         
                         GameManager.Instance.DataTutorial._set(4007);
                         UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
                         UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
                     }
                     else if (player.Profile.tutorial == 4007)
                     {
                         // Tutorial 4007 selects the armor slot toggle and re-parents the arrow
                         // under that slot at local zero, tilted -45 degrees on z, with its tween
                         // running between (-95,100) and (-65,70).
                         if (null == UIManager.Instance.TutorialArrow) 
                         { UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject; }
                         UIManager.Instance.Inven.ArmorSlot.GetComponent<UIToggle>().value = true;
                         UIManager.Instance.Inven.SetTutorialSlotCollider("Armor");
                         UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Inven.ArmorSlot.transform;
                         UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
                         UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3(0, 0, -45);
                         UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
                         UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(-95, 100, -45);
                         UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(-65, 70, -45);
                     }
                    break;
                case "Profile":
                    // Game state becomes PROFILE before the panel is built; the exit branch sets
                    // it back to LOBBY.
                    GameManager.Instance.eGameState = Gloval.E_GAME_STATE.PROFILE;
                    ObjAni = GetComponent<Animation>();
                    // With no break, every clip whose name contains "open" is played in turn; in
                    // Animation.Play's default mode each call stops the others on the same layer,
                    // so the last match keeps running.
                    foreach (AnimationState state in ObjAni)
                    {
                        if (state.clip.name.Contains("open")) { ObjAni.Play(state.clip.name); }
                    }
                    UIManager.Instance.Profile = PathTable.UIPrefabProfilePanel();
                    UIManager.Instance.Profile.InitStatsPanel();

                    // Tutorial 4014 or 4015 moves to 4015, shows dialog data 4018, points the
                    // arrow at the profile panel, disables every Skill tab collider, and leaves
                    // clickable only the stats mastery entries whose names contain "5".
                    if (player.Profile.tutorial == 4014 || player.Profile.tutorial == 4015)
                    {
                        player.Profile.tutorial = 4015;

                        GameManager.Instance.DataTutorial._set(4018);
                        UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
                        UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);

                        if (null == UIManager.Instance.TutorialArrow) { UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject; }
                        UIManager.Instance.TutorialArrow.SetActive(true);
                        UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Profile.transform;
                        UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
                        UIManager.Instance.TutorialArrow.transform.GetChild(0).localRotation = Quaternion.identity;
                        UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;

                        UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(250, 230, 0);
                        UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(290, 230, 0);

                        // Turns off the colliders of AbilityPanel children whose names contain
                        // "Skill", so the skill tab cannot be pressed during this step.
                        for (int i = 0; i < UIManager.Instance.Profile.AbilityPanel.transform.childCount; i++)
                        {
                            if (UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i).name.Contains("Skill"))
                            {
                                UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                            }
                        }

                        // The entries are the children of the first child of
                        // AbilityStatsMasteryPanel; a child named with "5" keeps its collider and
                        // every other child loses it.
                        Transform StatsMasteryPanelCache = UIManager.Instance.Profile.AbilityStatsMasteryPanel.transform.GetChild(0);

                        for (int i = 0; i < StatsMasteryPanelCache.childCount; i++)
                        {
                            if (!StatsMasteryPanelCache.GetChild(i).name.Contains("5"))
                            {
                                StatsMasteryPanelCache.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                            }
                        }
                    }
                    else if (player.Profile.tutorial == 4017 || player.Profile.tutorial == 4018)
                    {
                        // Tutorial 4017 or 4018 disables every stats mastery entry and the Stats
                        // tab, then switches on the Skill tab toggle and points the arrow at that
                        // tab.
                        if (4017 <= player.Profile.tutorial && 4018 >= player.Profile.tutorial)
                        {
                            Transform StatsMasteryPanelCache = UIManager.Instance.Profile.AbilityStatsMasteryPanel.transform.GetChild(0);

                            for (int i = 0; i < StatsMasteryPanelCache.childCount; i++)
                            {
                                StatsMasteryPanelCache.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                            }
                        }

                        for (int i = 0; i < UIManager.Instance.Profile.AbilityPanel.transform.childCount; i++)
                        {
                            if (UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i).name.Contains("Stats"))
                            {
                                UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                            }
                            else if (UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i).name.Contains("Skill"))
                            {
                                // Setting the toggle value selects the Skill tab from code, so the
                                // skill list is shown without the player pressing the tab.
                                UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i).GetComponent<UIToggle>().value = true;

                                if (null == UIManager.Instance.TutorialArrow) { UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject; }
                                UIManager.Instance.TutorialArrow.SetActive(true);
                                // The arrow is parented to the Skill tab found by this loop, at
                                // local zero, with the same -45 degree tilt and tween range as the
                                // armor-slot step.
                                UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Profile.AbilityPanel.transform.GetChild(i);
                                UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
                                UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3(0, 0, -45);
                                UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;

                                UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(-95, 100, -45);
                                UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(-65, 70, -45);

                                // Only skill mastery entries whose names contain "ab_melee_a" keep
                                // their colliders; all other children of the first child of
                                // SkillMasteryListPanel are disabled.
                                Transform SkillMasteryPanelCache = UIManager.Instance.Profile.SkillMasteryListPanel.transform.GetChild(0);

                                for (int j = 0; j < SkillMasteryPanelCache.childCount; j++)
                                {
                                    if (!SkillMasteryPanelCache.GetChild(j).name.Contains("ab_melee_a"))
                                    {
                                        SkillMasteryPanelCache.GetChild(j).GetComponent<BoxCollider>().enabled = false;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case "Shop":
                    // The state becomes SHOP and the open animation starts through PathTable's
                    // coroutine before the exclusivity test, so both happen even when the shop is
                    // refused.
                    GameManager.Instance.eGameState = Gloval.E_GAME_STATE.SHOP;
                    ObjAni = GetComponent<Animation>();
                    StartCoroutine(PathTable.UIObjAnimationOpenCtrl(ObjAni));
                    if (InGameManager.Instance.ShopExclusiveState) { return; }
                    InGameManager.Instance.ShopExclusiveState = true;

                    // As in the bag branch, the created shop is assigned to
                    // UIManager.Instance.Shop before the following calls read it.
                    UIManager.Instance.Shop = PathTable.UIPrefabUIShopCreate();
                    UIManager.Instance.Shop.SetEquipSlot();
                    PathTable.UIPrefabShopListPaneCreate();
                    UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenWeaponList();
                    break;
                case "Diary":
                    ObjAni = GetComponent<Animation>();
                    foreach (AnimationState state in ObjAni)
                    {
                        if (state.clip.name.Contains("open")) { ObjAni.Play(state.clip.name); }
                    }
                    // Any existing diary effect is destroyed before the open effect replaces it,
                    // so EffDairy holds at most one live effect object.
                    if (null != InGameManager.Instance.EffDairy) { Destroy(InGameManager.Instance.EffDairy); }
                    InGameManager.Instance.EffDairy = Instantiate(Resources.Load(PathTable.GetEffect("eff_diary_open"))) as GameObject;
                    // The effect is parented to the object that carries the Animation component
                    // and placed at its local origin.
                    InGameManager.Instance.EffDairy.transform.parent = ObjAni.transform;
                    InGameManager.Instance.EffDairy.transform.localPosition = Vector3.zero;

                    // The diary panel is shown and reused here, not instantiated; the exit branch
                    // only deactivates it.
                    UIManager.Instance.DiaryPanel.gameObject.SetActive(true);
                    UIManager.Instance.DiaryPanel.InitDiary();

                    // Tutorial 4010 advances to 4011 and stops the character: it releases the
                    // movement controller press, clears TargetMovement.bMove and puts the player
                    // FSM into idle.
                    if (player.Profile.tutorial == 4010)
                    {
                        UIManager.Instance.MoveContolCollider.GetComponent<Controller>().OnPress(false);
                        player.Profile.tutorial = 4011;

                        TargetMovement.bMove = false;
                        player.StateFSM.ChangeState(FSMState.E_FSMState.E_IDLE);

                        // Tutorial data is set to 4015 and its Value is passed to DiaryChatSplit
                        // before the diary scene prefab loads.
                        GameManager.Instance.DataTutorial._set(4015);
                        UIManager.Instance.DiaryPanel.gameObject.SetActive(true);
                        UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);

                        // The panel is moved to y 1000, and the diary counters are set to scene
                        // prefab count 3 and chat count 0 before
                        // TutorialLoadDiaryScenePrefab(2104) runs.
                        UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0, 1000, 0);
                        UIDiary.Instance.CurrentDiaryScenePrefabCount = 3;
                        UIDiary.Instance.CurrentDiaryChatCount = 0;
                        UIDiary.Instance.TutorialLoadDiaryScenePrefab(2104);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Staying inside the collider has no effect; all work happens on enter and exit.
    /// </summary>
    protected override void OnColliderStay(ColliderBase other)
    {
    }

    /// <summary>
    /// Uses the same player-body check and Trigger names as OnColliderEnter; StartPortal has no
    /// exit branch.
    /// </summary>
    protected override void OnColliderExit(ColliderBase other)
    {
        if (other.TypeID == COLLIDERTYPE.COLL_PLAYERBODY)
        {
            switch (Trigger.name)
            {
                case "Inven":
                    // The Animation is also stored in UIManager.UICurrentAni.
                    UIManager.Instance.UICurrentAni = ObjAni = GetComponent<Animation>();
                    // Slot 0 gets the close start time, slot 1 the close clip length and slot 2
                    // the idle clip name; a slot whose clip is not found stays null.
                    object[] objAniTime = new object[3];
                    foreach (AnimationState state in ObjAni)
                    {
                        // This loop has no break, so both the close clip and the idle clip name
                        // can be recorded; if several names match, the last one overwrites the
                        // slots.
                        if (state.clip.name.Contains("close")) { ObjAni.Play(state.clip.name);  objAniTime[0] = Time.time; objAniTime[1] = state.clip.length; }
                        else if (state.clip.name.Contains("idle")) { objAniTime[2] = state.clip.name; }
                    }

                    // The array is handed to UIManager.UIObjecAni, which runs as a coroutine on
                    // UIManager.
                    UIManager.Instance.StartCoroutine(UIManager.Instance.UIObjecAni(objAniTime));      
                    // The close animation plays even when no bag panel exists; in that case the
                    // flag is left as it is and nothing is destroyed.
                    if (null == UIManager.Instance.Inven) { break; }
                    InGameManager.Instance.ShopExclusiveState = false;
                    Destroy(UIManager.Instance.Inven.gameObject);
                    break;
                case "Profile":
                    // Returns the game state to LOBBY after the enter branch set PROFILE.
                    GameManager.Instance.eGameState = Gloval.E_GAME_STATE.LOBBY;
                    ObjAni = GetComponent<Animation>();
                    foreach (AnimationState state in ObjAni)
                    {
                        if (state.clip.name.Contains("close")) { ObjAni.Play(state.clip.name); break; }
                    }
                    // The profile panel is destroyed with no null test, so this branch relies on
                    // entry having built it.
                    Destroy(UIManager.Instance.Profile.gameObject);
                    break;
                case "Shop":
                    GameManager.Instance.eGameState = Gloval.E_GAME_STATE.LOBBY;
                    ObjAni = GetComponent<Animation>();
                    StartCoroutine(PathTable.UIObjAnimationCloseCtrl(ObjAni));
                    // As in the bag branch, the flag is cleared and the panel destroyed only when
                    // a shop panel exists.
                    if (null == UIManager.Instance.Shop) { break; }
                    InGameManager.Instance.ShopExclusiveState = false;
                    Destroy(UIManager.Instance.Shop.gameObject);
                    break;
                case "Diary":
                    // The diary list panel is destroyed first, then the open effect is swapped for
                    // the idle effect on the same parent.
                    if (null != UIDiary.Instance.DiaryListPanel) { Destroy(UIDiary.Instance.DiaryListPanel); }
                    ObjAni = GetComponent<Animation>();
                    foreach (AnimationState state in ObjAni)
                    {
                        if (state.clip.name.Contains("close")) { ObjAni.Play(state.clip.name); break; }
                    }
                    if (null != InGameManager.Instance.EffDairy) { Destroy(InGameManager.Instance.EffDairy); }
                    InGameManager.Instance.EffDairy = Instantiate(Resources.Load(PathTable.GetEffect("eff_diary_idle"))) as GameObject;
                    InGameManager.Instance.EffDairy.transform.parent = ObjAni.transform;
                    InGameManager.Instance.EffDairy.transform.localPosition = Vector3.zero;
                    // ResetSwiching runs with "Diary" before the panel is hidden, not destroyed,
                    // for reuse on the next entry.
                    UIDiary.Instance.ResetSwiching("Diary");
                    UIManager.Instance.DiaryPanel.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
