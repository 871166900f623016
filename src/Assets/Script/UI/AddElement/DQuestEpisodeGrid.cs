/*
 * Rebuilds a grid of quest rows for one diary episode: existing children are destroyed, one
 * UIProperty row is instantiated per entry in the DTO's QuestDtos, and the UIGrid is told to
 * reposition them.
 */
using UnityEngine;

public class DQuestEpisodeGrid : MonoBehaviour {

    public GameObject item;

    public void SetDQuestEpisodeGrid(DQuestDTO _DQuestDto)
    {
        if (transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop walks every index.
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _DQuestDto.QuestDtos.Count; i++)
        {
            UIProperty createPrefab = CreateItem(item);

            // GroupNo 1 through 6 becomes a Roman numeral; any other value keeps the prefab's own
            // IconLevel text.
            switch (_DQuestDto.QuestDtos[i].GroupNo)
            {
                case 1:
                    createPrefab.IconLevel.text = "I";
                    break;
                case 2:
                    createPrefab.IconLevel.text = "II";
                    break;
                case 3:
                    createPrefab.IconLevel.text = "III";
                    break;
                case 4:
                    createPrefab.IconLevel.text = "IV";
                    break;
                case 5:
                    createPrefab.IconLevel.text = "V";
                    break;
                case 6:
                    createPrefab.IconLevel.text = "VI";
                    break;
            }

            createPrefab.EtcLabel.text = _DQuestDto.QuestDtos[i].Name;
            // Rows are named by their index in QuestDtos, so the third row is "2".
            createPrefab.gameObject.name = i.ToString();
        }
        GetComponent<UIGrid>().repositionNow = true;
    }





    private UIProperty CreateItem(GameObject _Item)
    {

        GameObject _ItemPrefab = Instantiate(_Item, new Vector3(-145f, 240f,0f), Quaternion.identity) as GameObject;


        _ItemPrefab.transform.parent = this.transform;

        _ItemPrefab.transform.localScale = _ItemPrefab.transform.lossyScale;

        return _ItemPrefab.GetComponent<UIProperty>();
    }

}
