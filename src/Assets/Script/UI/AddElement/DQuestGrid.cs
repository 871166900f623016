/*
 * Builds the diary episode list from DiaryQuestManager._getList, one row per entry named by its
 * key, with the first row toggled on and stored in UIManager as the current diary object and
 * episode.
 */
using UnityEngine;
using System.Collections.Generic;

public class DQuestGrid : MonoBehaviour {

    public GameObject item;


    public void SetDQuestGrid()
    {

        Dictionary<long, DQuestDTO> AreaDto = DiaryQuestManager._getList();
        int DQuestCount = 0;
        // Rows follow the dictionary's enumeration order, and the position in that order, not the
        // key, decides the episode label and which row starts active.
        foreach (KeyValuePair<long, DQuestDTO> data in AreaDto)
        {
            UIProperty createPrefab = CreateItem(item);
            createPrefab.gameObject.name = data.Key.ToString();

            if (null != createPrefab.IconSprite)
            {
                createPrefab.IconSprite.spriteName = data.Value.Icon;
            }

            // Only the first row starts active and seeds UIManager's CurrentDiaryObj and
            // DQuestEpisode; with an empty list neither is set.
            if (DQuestCount == 0)
            {
                createPrefab.gameObject.GetComponent<UIToggle>().startsActive = true;
                createPrefab.IconLevel.text = "EPISODE I";
                UIManager.Instance.CurrentDiaryObj = createPrefab.gameObject;
                UIManager.Instance.DQuestEpisode = DiaryQuestManager._getOne(AreaDto, data.Key);

            }

            // Labels go up to EPISODE V; a sixth or later row keeps the prefab's label text.
            switch (DQuestCount)
            {
                case 1:
                    createPrefab.IconLevel.text = "EPISODE II";
                    break;
                case 2:
                    createPrefab.IconLevel.text = "EPISODE III";
                    break;
                case 3:
                    createPrefab.IconLevel.text = "EPISODE IV";
                    break;
                case 4:
                    createPrefab.IconLevel.text = "EPISODE V";
                    break;
            }
            DQuestCount++;
        }
        GetComponent<UIGrid>().repositionNow = true;
    }

    public void SetEpisodeList()
    {

    }



    private UIProperty CreateItem(GameObject _Item)
    {

        GameObject _ItemPrefab = Instantiate(_Item, new Vector3(-145f, 240f, 0f), Quaternion.identity) as GameObject;


        _ItemPrefab.transform.parent = this.transform;
        _ItemPrefab.transform.localScale = _ItemPrefab.transform.lossyScale;
        return _ItemPrefab.GetComponent<UIProperty>();
    }

}
