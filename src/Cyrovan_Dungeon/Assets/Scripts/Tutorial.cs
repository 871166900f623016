/*
 * Runs a lobby tutorial keyed by step numbers from 4001 to 4023. SetTutorialObject finds and hides
 * lobby objects by name, TutorialStep sends a step to its handler, and DialogTutorial acts on the
 * player profile's current tutorial value, advancing or persisting it. The handlers share two
 * objects held on UIManager, a guide effect (TutorialObjArrow) and an arrow prefab
 * (TutorialArrow), which they create on demand and reparent to the control being taught.
 * Coroutines wait a set time, or an animation's length, before showing objects or dialog text, and
 * DiaryChatSplit turns a data string into the label's lines. Handlers rely on the object fields
 * that SetTutorialObject fills, unless those fields are set in the inspector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Lobby objects that SetTutorialObject looks up by name; later steps show them again through
	/// these references.
	/// </summary>
	public GameObject Profile;
	public GameObject Inven;
	public GameObject Diary;
	public GameObject Portal;
	public GameObject TutorialDialog;
	/// <summary>
	/// Label that DiaryChatSplit rewrites with the current tutorial text.
	/// </summary>
	public UILabel lbTutorial;
	/// <summary>
	/// Shown by TutorialEnd and hidden in the 4019 dialog case; EXODUSColl is enabled only after
	/// the alpha tween's duration has passed.
	/// </summary>
	public GameObject EXODUS;
	public BoxCollider EXODUSColl;
	
	/// <summary>
	/// Hides lobby objects by step: Profile, Diary and StartPortal only for steps up to 4017, and
	/// Inven for every step except 4005 to 4007. GameObject.Find only returns active objects, so
	/// this must run while they are still shown. For steps above 4017, those three fields are not
	/// assigned here.
	/// </summary>
	public void SetTutorialObject (int _Index)
	{
		if (_Index <= 4017) {
			Profile = GameObject.Find("Profile");
			Profile.SetActive(false);
		}

		Inven = GameObject.Find("Inven");
		// Inven is always looked up but stays visible for 4005 to 4007; for example, step 4006
		// fails both tests and leaves it active.
		if(_Index <= 4004 || 4008 <= _Index)
		{
			Inven.SetActive(false);
		}

		if (_Index <= 4017) {
			Diary = GameObject.Find("Diary");
			Diary.SetActive(false);
		}


		
		if(_Index <= 4017)
		{
			Portal = GameObject.Find("StartPortal");
			Portal.SetActive(false);
		}
	}

	/// <summary>
	/// Dispatches a step to its handler. 4012 and 4013 share one handler, as do 4014 and 4017, 4006
	/// is accepted but does nothing, and unlisted steps such as 4004 or 4009 are ignored.
	/// </summary>
	public void TutorialStep(int _Index)
	{
		switch(_Index)
		{
		case 4001:
			Tutorial_4001();
			break;
		
		case 4002:
			Tutorial_4002();
			break;
		
		case 4003:
			Tutorial_4003();
			break;
		
		case 4005:
			Tutorial_4005();
			break;
		
		case 4006:
			break;
			
		
		case 4007:
			Tutorial_4007();
			break;
		
		case 4008:
			Tutorial_4008();
			break;

		case 4012:
		case 4013:
			Tutorial_4012();
			break;
			
		case 4014:
		case 4017:
			Tutorial_4014();
			break;
		}
	}

	/// <summary>
	/// Opening step: locks the movement, attack and wealth controls and shows the diary scene with
	/// its skip button hidden and the panel at local y 1000. It records 4001 on the profile in
	/// memory only, then loads diary scene 2101.
	/// </summary>
	public void Tutorial_4001 ()
	{
		UIManager.Instance.Controller.GetComponent<UIControl>().SetMoveControl(false);
		UIManager.Instance.Controller.GetComponent<UIControl>().SetAttackControl(false);
		UIManager.Instance.Controller.GetComponent<UIControl>().SetWealthControl(false);
		
		UIManager.Instance.DiaryPanel.gameObject.SetActive (true);
		UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
		UIManager.Instance.DiaryScenePanel.SetActive (true);
		UIManager.Instance.DiaryPanel.SkipBtn.SetActive(false);
		GameManager.Instance.playerActor.Profile.tutorial = 4001;

		UIDiary.Instance.TutorialLoadDiaryScenePrefab(2101);
	}

	/// <summary>
	/// Only starts the get-up animation; the dialog and text entry 4003 follow when GetupAni
	/// finishes.
	/// </summary>
	public void Tutorial_4002 ()
	{
		StartCoroutine(GetupAni());
	}

	/// <summary>
	/// Same diary setup as the 4003 dialog case, but without hiding the dialog or persisting the
	/// step; the prefab count is set to 2 before scene 2103 loads.
	/// </summary>
	public void Tutorial_4003 ()
	{
		UIManager.Instance.DiaryPanel.gameObject.SetActive (true);
		UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
		UIManager.Instance.DiaryScenePanel.SetActive (true);
		UIManager.Instance.DiaryPanel.SkipBtn.SetActive(false);
		UIManager.Instance.DiaryPanel.CurrentDiaryScenePrefabCount = 2;

		UIDiary.Instance.TutorialLoadDiaryScenePrefab(2103);
	}

	/// <summary>
	/// Shows Inven and marks it with the guide effect, then points the arrow at the movement
	/// control. That control is activated directly, while attack and wealth stay locked.
	/// </summary>
	public void Tutorial_4005 ()
	{
		Inven.SetActive (true);
		
		if (null == UIManager.Instance.TutorialObjArrow)
		{
			// Both markers are created only on first use, so repeated steps reuse one instance of
			// each.
			UIManager.Instance.TutorialObjArrow = Instantiate(Resources.Load(PathTable.EffectPath + "eff_tutorial_guide")) as GameObject;
		}
		
		UIManager.Instance.Controller.GetComponent<UIControl>().SetWealthControl(false);
		UIManager.Instance.Controller.GetComponent<UIControl>().SetAttackControl(false);
		
		// Assigning parent keeps the world pose by default, so local position, rotation and scale
		// are reset right after to seat the marker on its new parent.
		UIManager.Instance.TutorialObjArrow.transform.parent = Inven.transform;
		UIManager.Instance.TutorialObjArrow.transform.localPosition = Vector3.zero;
		UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
		UIManager.Instance.TutorialObjArrow.transform.localScale = Vector3.one;
		
		if (null == UIManager.Instance.TutorialArrow) {
			UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
		}
		
		UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.SetActive (true);
		
		UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.transform;
		UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
		// The arrow's child is set 200 units up and turned -90 degrees on z from the root's world
		// angles. Its tween then moves it between y 200 and y 250, a 50-unit span.
		UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (UIManager.Instance.TutorialArrow.transform.eulerAngles.x, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.y, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90.0f);
		UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
		
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
	}

	/// <summary>
	/// Differs from step 4005 in enabling movement through SetMoveControl rather than activating
	/// MoveControl directly, and in creating the guide effect before Inven is shown.
	/// </summary>
	public void Tutorial_4007 ()
	{
		if (null == UIManager.Instance.TutorialObjArrow)
		{
			UIManager.Instance.TutorialObjArrow = Instantiate(Resources.Load(PathTable.EffectPath + "eff_tutorial_guide")) as GameObject;
		}
		
		Inven.SetActive (true);
		
		UIManager.Instance.TutorialObjArrow.transform.parent = Inven.transform;
		UIManager.Instance.TutorialObjArrow.transform.localPosition = Vector3.zero;
		UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
		UIManager.Instance.TutorialObjArrow.transform.localScale = Vector3.one;
		
		UIManager.Instance.Controller.GetComponent<UIControl>().SetMoveControl(true);
		UIManager.Instance.Controller.GetComponent<UIControl>().SetAttackControl(false);
		UIManager.Instance.Controller.GetComponent<UIControl>().SetWealthControl(false);
		
		if (null == UIManager.Instance.TutorialArrow) {
			UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
		}
		
		UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.transform;
		UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
		UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (UIManager.Instance.TutorialArrow.transform.eulerAngles.x, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.y, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90.0f);
		UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
		
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
	}

	/// <summary>
	/// Always creates a new arrow and overwrites the stored reference, then turns on the controller
	/// UI and points the arrow at the attack control.
	/// </summary>
	void Tutorial_4008 ()
	{
		UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
		
		UIManager.Instance.Controller.GetComponent<UIControl>().UIControlActive(true);
		
		UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().AttackControl.transform;
		UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
		UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (UIManager.Instance.TutorialArrow.transform.eulerAngles.x, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.y, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90.0f);
		UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
		
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
	}

	/// <summary>
	/// ActiveObj with a 0 delay finishes inside StartCoroutine: on the first check, elapsed time 0
	/// meets 0, so the portal and guide effect are placed before the next lines run.
	/// </summary>
	void Tutorial_4012 ()
	{
		StartCoroutine(UIManager.Instance.Tutorial.ActiveObj("Portal", 0.0f));
		
		UIManager.Instance.Controller.GetComponent<UIControl>().UIControlActive(true);
		UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
		
		UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.transform;
		UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
		UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (UIManager.Instance.TutorialArrow.transform.eulerAngles.x, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.y, 
		                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90.0f);
		UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
		
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
		UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
	}

	/// <summary>
	/// ActiveObj runs at once here too and places the guide effect on Profile at (0, -43, 0) with
	/// scale (200, 200, 100). The lines after it then reset that to zero position and unit scale.
	/// The three controls are activated as objects, not through the UIControl setters.
	/// </summary>
	void Tutorial_4014 ()
	{
		StartCoroutine(UIManager.Instance.Tutorial.ActiveObj("Profile", 0.0f));
		
		if (null == UIManager.Instance.TutorialObjArrow)
		{
			UIManager.Instance.TutorialObjArrow = Instantiate(Resources.Load(PathTable.EffectPath + "eff_tutorial_guide")) as GameObject;
		}
		UIManager.Instance.TutorialObjArrow.transform.parent = Profile.transform;
		UIManager.Instance.TutorialObjArrow.transform.localPosition = Vector3.zero;
		UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
		UIManager.Instance.TutorialObjArrow.transform.localScale = Vector3.one;
		
		UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.SetActive(true);
		UIManager.Instance.Controller.GetComponent<UIControl>().AttackControl.SetActive(true);
		UIManager.Instance.Controller.GetComponent<UIControl>().Wealth.SetActive(true);
	}

	/// <summary>
	/// Plays the get-up clip and polls once per frame until its length has elapsed, then returns to
	/// idle and shows dialog text 4003. A zero-length clip ends on the first check without waiting
	/// a frame.
	/// </summary>
	IEnumerator GetupAni ()
	{	
	    GameManager.Instance.playerActor.anim.CrossFade("ani_hero_getup");
    	float AniLength = GameManager.Instance.playerActor.anim.GetClip("ani_hero_getup").length;
    	float StartTime = Time.time;
		
    	while (true) {
			if (Time.time - StartTime >= AniLength) 
			{
	        	GameManager.Instance.playerActor.anim.CrossFade(GameManager.Instance.playerActor.IdleAnimation.name);
				
				TutorialDialog.SetActive (true);
				// DataTutorial is set to an entry id, and its Value is the text handed to
				// DiaryChatSplit.
				GameManager.Instance.DataTutorial._set(4003);
				DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
	            yield break;
	        }
		
			yield return null;
		}
	}

	/// <summary>
	/// Acts on the profile's current tutorial value rather than on a passed step. Each case hides
	/// or shows the dialog and moves the markers, and some cases advance the step. Values that are
	/// not listed do nothing.
	/// </summary>
	public void DialogTutorial ()
	{
		switch(GameManager.Instance.playerActor.Profile.tutorial)
		{
		case 4003:
			// Persists step 4003 before repeating the diary setup that Tutorial_4003 also does.
			InvenProfileManager._updateTutorial (GameManager.Instance.playerActor.Profile, 4003);
			TutorialDialog.SetActive (false);

			UIManager.Instance.DiaryPanel.gameObject.SetActive (true);
			UIManager.Instance.DiaryPanel.SkipBtn.SetActive(false);
			UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
			UIManager.Instance.DiaryScenePanel.SetActive (true);
			UIManager.Instance.DiaryPanel.CurrentDiaryScenePrefabCount = 2;

			UIDiary.Instance.TutorialLoadDiaryScenePrefab(2103);
			break;
		
		case 4004:
			TutorialDialog.SetActive (false);

			// A fresh arrow is created here even if one exists, and it is aimed at the movement
			// control like in the 4005 and 4007 handlers.
			UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
			
			UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.transform;
			UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
			UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (UIManager.Instance.TutorialArrow.transform.eulerAngles.x, 
			                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.y, 
			                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90.0f);
			UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
			
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
			break;
		
		case 4006:
			TutorialDialog.SetActive (false);
			// Persists 4005 while the in-memory step becomes 4006. The arrow must already exist,
			// since this case reactivates it rather than creating it.
			InvenProfileManager._updateTutorial (GameManager.Instance.playerActor.Profile, 4005);
			GameManager.Instance.playerActor.Profile.tutorial = 4006;
			
			UIManager.Instance.TutorialArrow.SetActive (true);
			// Parented to the Inven held by UIManager, not this class's Inven field. The child's
			// local rotation is reset, and the tween moves along x from 250 to 290 at y 230
			// instead of vertically.
			UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Inven.transform;
			
			UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
			UIManager.Instance.TutorialArrow.transform.GetChild(0).localRotation = Quaternion.identity;
			UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
			
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(250, 230, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(290, 230, 0);
			break;
		
		case 4007:
			TutorialDialog.SetActive (false);
			UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Inven.ArmorSlot.transform;
			
			UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
			// The child is turned to -45 degrees in world space. Its tween runs from (-95, 100) to
			// (-65, 70), a change of +30 and -30, which lies along that same -45 degree line.
			UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3(0, 0, -45.0f);
			UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
			
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(-95, 100, -45);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(-65, 70, -45);
			break;
		
		case 4008:
			TutorialDialog.SetActive (false);
			// Unlike the other arrow setups, the child's rotation here is a fixed world (0, 0,
			// -90) instead of one derived from the root's angles.
			UIManager.Instance.TutorialArrow = Instantiate(Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
			
			UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().AttackControl.transform;
			UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
			UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (0.0f, 
			                                                                                  0.0f, 
			                                                                                  -90.0f);
			UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
			
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
			break;
		
		case 4010:
			// Shows Diary and places the guide effect at once (0 delay), then moves the existing
			// arrow back to the movement control.
			StartCoroutine(ActiveObj("Diary", 0.0f));
			TutorialDialog.SetActive (false);
			
			UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.transform;
			UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
			UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0, 200, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3 (UIManager.Instance.TutorialArrow.transform.eulerAngles.x, 
			                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.y, 
			                                                                                  UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90.0f);
			UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
			
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0, 200, 0);
			UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0, 250, 0);
			break;
		
		case 4012:
			UIManager.Instance.Controller.GetComponent<UIControl>().UIControlActive(true);
			TutorialDialog.SetActive (false);
			break;
		
		case 4009:
			// Advances the in-memory step to 4010 and shows text entry 4014; here the step number
			// and the text id differ.
			GameManager.Instance.playerActor.Profile.tutorial = 4010;
			
			TutorialDialog.SetActive (true);
			GameManager.Instance.DataTutorial._set(4014);
			DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
			break;
			
		// These values only close the dialog and leave the step unchanged.
		case 4005:
		case 4013:
		case 4014:
		case 4015:
		case 4018:
			TutorialDialog.SetActive (false);
			break;
		
		case 4017:
			InvenProfileManager._updateTutorial (GameManager.Instance.playerActor.Profile, 4017);
			TutorialDialog.SetActive (false);
			break;
		
		case 4016:
			// Sets the step to 4017 and reopens the dialog through UIManager's Tutorial reference,
			// so a later call here takes the 4017 case and persists it.
			GameManager.Instance.playerActor.Profile.tutorial = 4017;
			UIManager.Instance.Tutorial.TutorialDialog.SetActive (true);
			break;
		
		case 4019:
			// Final case: moves the step to 4023 both in memory and persisted, hides EXODUS,
			// returns the diary panel to local zero, clears the shop flag and reshows the four
			// lobby objects. Profile, Diary and Portal must already be referenced, either by
			// SetTutorialObject or in the inspector.
			GameManager.Instance.playerActor.Profile.tutorial = 4023;
			EXODUS.SetActive (false);
			UIManager.Instance.DiaryPanel.transform.localPosition = Vector3.zero;
	
			InvenProfileManager._updateTutorial (GameManager.Instance.playerActor.Profile, 4023);
			InGameManager.Instance.ShopExclusiveState = false;
			
			Portal.SetActive (true);
			Inven.SetActive (true);
			Diary.SetActive (true);
			Profile.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Shows the guide effect and, once _Time seconds have passed (checked once per frame),
	/// activates the named object and places the effect on it. A delay of 0 completes during
	/// StartCoroutine, and an unknown name only activates the effect.
	/// </summary>
	public IEnumerator ActiveObj (string _Name,float _Time)
	{
		float StartTime = Time.time;
		
		if (null == UIManager.Instance.TutorialObjArrow)
		{
			UIManager.Instance.TutorialObjArrow = Instantiate(Resources.Load(PathTable.EffectPath + "eff_tutorial_guide")) as GameObject;
		}
		
		// activeInHierarchy can also be false because a parent is inactive; SetActive(true)
		// changes only the effect's own flag.
		if (!UIManager.Instance.TutorialObjArrow.activeInHierarchy)
		{
			UIManager.Instance.TutorialObjArrow.SetActive (true);
		}
		
		while(true)
		{
			if (Time.time - StartTime >= _Time)
			{
				switch(_Name)
				{
				case "Profile":
				
					// Profile is looked up again if unset, which works only while that object is
					// active.
					if (null == Profile)
					{
						Profile = GameObject.Find("Profile");
					}
				
					Profile.SetActive(true);
					UIManager.Instance.TutorialObjArrow.transform.parent = Profile.transform;
				
					UIManager.Instance.TutorialObjArrow.transform.localPosition = new Vector3(0.0f, -43.0f, 0.0f);
					UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
					UIManager.Instance.TutorialObjArrow.transform.localScale = new Vector3(200.0f, 200.0f, 100.0f);
				
					break;
			
				case "Inven":
					Inven.SetActive (true);
				
					UIManager.Instance.TutorialObjArrow.transform.parent = Inven.transform;
					UIManager.Instance.TutorialObjArrow.transform.localPosition = Vector3.zero;
					UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
					UIManager.Instance.TutorialObjArrow.transform.localScale = Vector3.one;
				
					// Shows dialog text 4006 and writes it through both this instance and
					// UIManager's Tutorial. DiaryChatSplit clears the label first, so writing it
					// twice to the same label yields the same text.
					TutorialDialog.SetActive (true);
					GameManager.Instance.DataTutorial._set(4006);
					DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
					UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
				
					break;
			
				case "Diary":
					Diary.SetActive (true);
				
					// Unlike the other cases, the effect keeps its current parent and is placed in
					// world space at Diary's x and z, with y fixed at -1.5.
					UIManager.Instance.TutorialObjArrow.transform.position = new Vector3(Diary.transform.position.x, -1.5f, Diary.transform.position.z);
					UIManager.Instance.TutorialObjArrow.transform.rotation = Quaternion.identity;
					UIManager.Instance.TutorialObjArrow.transform.localScale = new Vector3(3f, 3f, 3f);
					break;
			
				case "Portal":
					Portal.SetActive (true);
				
					UIManager.Instance.TutorialObjArrow.transform.parent = Portal.transform;
					UIManager.Instance.TutorialObjArrow.transform.localPosition = new Vector3(0, 0, -0.5f);
					UIManager.Instance.TutorialObjArrow.transform.localRotation = Quaternion.identity;
					UIManager.Instance.TutorialObjArrow.transform.localScale = new Vector3(3, 2, 2);
					break;
				}
			
				yield break;
			}
		
			yield return null;
		}
	}

	/// <summary>
	/// Shows EXODUS and waits for the duration of the TweenAlpha found under it before enabling
	/// EXODUSColl, so the collider only responds after that span.
	/// </summary>
	public IEnumerator TutorialEnd ()
	{
		EXODUS.SetActive (true);
		float Delay = EXODUS.GetComponentInChildren<TweenAlpha> ().duration;
		
		float StartTime = Time.time;
		
		while(true)
		{
			if ((Time.time - StartTime) >= Delay)
			{
				EXODUSColl.enabled = true;
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Splits _Str on the literal &lt;br&gt; tag, ends each piece with a newline, and pads the list
	/// with single spaces to a multiple of three entries. The padding has no newline, so it trails
	/// the last line. For example, "A&lt;br&gt;B&lt;br&gt;C&lt;br&gt;D" gives four pieces, and 4 %
	/// 3 = 1 adds two spaces, so the label shows four lines followed by two spaces. An empty string
	/// still yields one empty piece, giving a newline plus two spaces.
	/// </summary>
	public void DiaryChatSplit(string _Str)
	{	
		List<string> strlist = new List<string>();
		// The label is cleared first, so each call replaces the previous text.
		lbTutorial.text = string.Empty;
		
		Regex sWord = new Regex(@"<br>"); 
		string [] strAll = (sWord.Split(_Str));
		string tempStr = string.Empty;
		
		foreach(string temp in strAll)
		{
			tempStr = temp;
			tempStr += "\n";
			strlist.Add(tempStr);
		}
		
		int spaceCount = strlist.Count % 3;
		switch(spaceCount)
		{
		case 1: 
			strlist.Add(" ");
			strlist.Add(" ");
			break;
		case 2: 
			strlist.Add(" ");
			break;
		}
		
		for(int i=0; i<strlist.Count; i++)
		{
			lbTutorial.text += strlist[i];
		}
	}
}
