/*
 * Pages diary story text three lines at a time into a label and, when the lines run out, advances
 * either the tutorial or the current diary quest's scenes. DiaryChatSplit splits the text on
 * "<br>" into DiaryChat and shows the first page; DiaryremainChat appends the next page until the
 * count reaches UIDiary's maximum, then lets the profile's tutorial value choose what follows.
 * Both share DiaryChat and UIDiary's CurrentDiaryChatCount, which must be cleared and reset to
 * zero before a new text is split.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class DiaryStory : MonoBehaviour {

    public UILabel DiaryStoryLabel;

    /// <summary>
    /// Lines of the current text, each ending in a newline, padded with blanks to a multiple of
    /// three.
    /// </summary>
    public List<string> DiaryChat = new List<string>();

    public void DiaryChatSplit(string _Str, UILabel _Label)
    {
        _Label.text = string.Empty;

        Regex regex = new Regex("<br>");
        string[] Split = regex.Split(_Str);
        string tempStr = string.Empty;
        foreach (string data in Split)
        {
            tempStr = data;
            tempStr += "\n";
            DiaryChat.Add(tempStr);
        }

        // Padding lets every page read exactly three entries: "a<br>b<br>c<br>d" gives 4 lines, so
        // two blanks are added for 6.
        switch (DiaryChat.Count % 3)
        {
            case 1:
                DiaryChat.Add(" ");
                DiaryChat.Add(" ");
                break;
            case 2:
                DiaryChat.Add(" ");
                break;
        }

        // Split yields at least one entry, so after padding there are always at least three to
        // read here.
        for (int i = 0; i < 3; i++)
        {
            _Label.text += DiaryChat[i];
            UIDiary.Instance.CurrentDiaryChatCount++;
        }

        // With the 4-line example, the first page leaves CurrentDiaryChatCount at 3 and
        // DiaryChatMaxCount at 6.
        UIDiary.Instance.DiaryChatMaxCount = DiaryChat.Count;

    }



    public void DiaryremainChat(UILabel _Label)
    {
        // With the example, the second call shows d and two blanks and raises the count to 6, so
        // the third call takes the branch below.
        if (UIDiary.Instance.CurrentDiaryChatCount < UIDiary.Instance.DiaryChatMaxCount)
        {
            int ChatCountTemp = UIDiary.Instance.CurrentDiaryChatCount;
            for (int i = ChatCountTemp; i < ChatCountTemp + 3; i++)
            {
                _Label.text += DiaryChat[i];
                UIDiary.Instance.CurrentDiaryChatCount++;
            }
        }
        else
        {
            // Tutorial values form a chain: 4001 loads the scene and text of quest entry 2102 and
            // restarts paging, 4002 closes the scene panel and passes step 4002 to the tutorial,
            // and 4003 reopens the controller with only movement enabled and shows tutorial dialog
            // 4005.
            if (GameManager.Instance.playerActor.Profile.tutorial == 4001)
            {
                GameManager.Instance.playerActor.Profile.tutorial = 4002;
                Destroy(UIDiary.Instance.ScanePrefab);
                DataQuest_base DataChapter = new DataQuest_base();
                DataChapter._set(2102);
                UIDiary.Instance.LoadScanePrefab(DataChapter.Scane_Prefab);
                DiaryChat.Clear();
                UIDiary.Instance.CurrentDiaryChatCount = 0;
                // DiaryChat and the chat count are reset just above because DiaryChatSplit appends
                // and counts on from whatever they hold.
                DiaryChatSplit(DataChapter.Scane_Text, UIDiary.Instance.DiaryLabel);
                UIDiary.Instance.CurrentDiaryScenePrefabCount++;
            }
            else if (GameManager.Instance.playerActor.Profile.tutorial == 4002)
            {
                GameManager.Instance.playerActor.Profile.tutorial = 4003;
                Destroy(UIDiary.Instance.ScanePrefab);
                UIManager.Instance.DiaryScenePanel.SetActive(false);
                UIManager.Instance.Tutorial.TutorialStep(4002);
            }
            else if (GameManager.Instance.playerActor.Profile.tutorial == 4003)
            {
                Destroy(UIDiary.Instance.ScanePrefab);
                UIManager.Instance.DiaryScenePanel.SetActive(false);
                UIManager.Instance.Controller.SetActive(true);
                UIManager.Instance.Controller.GetComponent<UIControl>().SetAttackControl(false);
                UIManager.Instance.Controller.GetComponent<UIControl>().SetWealthControl(false);
                UIManager.Instance.Controller.GetComponent<UIControl>().SetMoveControl(true);
                GameManager.Instance.playerActor.Profile.tutorial = 4004;
                GameManager.Instance.DataTutorial._set(4005);
                UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
                UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
            }
            else if (GameManager.Instance.playerActor.Profile.tutorial == 4010)
            {
                // Value 4010 closes the scene, resets all paging state, re-enables the next-page
                // collider, moves the diary panel to the origin and points the tutorial at the
                // Diary object.
                Destroy(UIDiary.Instance.ScanePrefab);
                UIDiary.Instance.CurrentDiaryScenePrefabCount = 0;
                DiaryChat.Clear();
                UIDiary.Instance.CurrentDiaryChatCount = 0;
                UIDiary.Instance.DiaryStoryNextCollider.enabled = true;
                UIManager.Instance.DiaryScenePanel.SetActive(false);
                UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
                UIManager.Instance.Controller.SetActive(true);
                StartCoroutine(UIManager.Instance.Tutorial.ActiveObj("Diary", 0f));

            }
            else if (GameManager.Instance.playerActor.Profile.tutorial == 4011)
            {
                // Value 4011 does the same reset but moves the diary panel to y 1000, reattaches
                // the tutorial arrow under the move control with its child rotated 90 degrees and
                // bobbing from y 200 to 250, then saves tutorial value 4012 through
                // InvenProfileManager.
                Destroy(UIDiary.Instance.ScanePrefab);
                UIDiary.Instance.CurrentDiaryScenePrefabCount = 0;
                DiaryChat.Clear();
                UIDiary.Instance.CurrentDiaryChatCount = 0;
                UIDiary.Instance.DiaryStoryNextCollider.enabled = true;
                UIManager.Instance.DiaryScenePanel.SetActive(false);
                UIManager.Instance.TutorialArrow.SetActive(false);
                UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0f, 1000f, 0f);
                UIManager.Instance.Controller.SetActive(true);
                UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Controller.GetComponent<UIControl>().MoveControl.transform;
                UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
                UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = new Vector3(0f, 200f, 0f);
                UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3(UIManager.Instance.TutorialArrow.transform.eulerAngles.x, UIManager.Instance.TutorialArrow.transform.eulerAngles.y, UIManager.Instance.TutorialArrow.transform.eulerAngles.z - 90f);
                UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
                UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0f, 200f, 0f);
                UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0f, 250f, 0f);
                StartCoroutine(UIManager.Instance.Tutorial.ActiveObj("Portal", 0f));
                GameManager.Instance.playerActor.Profile.tutorial = 4012;
                GameManager.Instance.DataTutorial._set(4016);
                UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
                UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
                InvenProfileManager._updateTutorial(GameManager.Instance.playerActor.Profile, 4012);
            }
            else
            {
                // For any other tutorial value, CurrentDiaryScenePrefabCount indexes the next
                // scene in DquestDto.QuestDtos: with 3 scenes, counts 0 to 2 load a scene and a
                // count of 3 closes the diary and resets paging.
                if (UIDiary.Instance.CurrentDiaryScenePrefabCount == UIDiary.Instance.DquestDto.QuestDtos.Count)
                {
                    Destroy(UIDiary.Instance.ScanePrefab);
                    UIDiary.Instance.CurrentDiaryScenePrefabCount = 0;
                    DiaryChat.Clear();
                    UIDiary.Instance.CurrentDiaryChatCount = 0;
                    UIDiary.Instance.DiaryStoryNextCollider.enabled = true;
                    UIManager.Instance.DiaryScenePanel.SetActive(false);
                    UIManager.Instance.DiaryPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
                    UIManager.Instance.Controller.SetActive(true);
                }
                else
                {
                    Destroy(UIDiary.Instance.ScanePrefab);
                    UIDiary.Instance.LoadScanePrefab(UIDiary.Instance.DquestDto.QuestDtos[UIDiary.Instance.CurrentDiaryScenePrefabCount].Scane_Prefab);
                    DiaryChat.Clear();
                    UIDiary.Instance.CurrentDiaryChatCount = 0;
                    DiaryChatSplit(UIDiary.Instance.DquestDto.QuestDtos[UIDiary.Instance.CurrentDiaryScenePrefabCount].Scane_Text, UIDiary.Instance.DiaryLabel);
                    // Incremented after loading, so it counts the scenes already shown.
                    UIDiary.Instance.CurrentDiaryScenePrefabCount++;
                }
            }
            

            
        }
    }


}
