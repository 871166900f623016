using UnityEngine;

public class STATSTICGrid : MonoBehaviour {
	public GameObject STATSTICPrefab;

	public void SetStatsticInfo()
	{
		DStatstics 	dstatsdto = DiaryStaticsManager._GetStastics ();

		for (int i=0; i<12; i++) {
			UIProperty prpr = CreateItem(STATSTICPrefab);
			prpr.transform.parent = this.transform;

			switch(i)
			{
			case 0:
				prpr.EtcLabel.text = "REMORTAL";
				prpr.IconLevel.text = dstatsdto.ReMortal.ToString();				
				break;
			case 1:
				prpr.EtcLabel.text = "GET GOLD";
				prpr.IconLevel.text = dstatsdto.GetGold.ToString();				
				break;
			case 2:
				prpr.EtcLabel.text = "GET KEY";
				prpr.IconLevel.text = dstatsdto.GetKey.ToString();				
				break;
			case 3:
				prpr.EtcLabel.text = "GET EXP";
				prpr.IconLevel.text = dstatsdto.GetExp.ToString();				
				break;
			case 4:
				prpr.EtcLabel.text = "GET ITEM";
				prpr.IconLevel.text = dstatsdto.GetItem.ToString();				
				break;
			case 5:
				prpr.EtcLabel.text = "OPEN CHEST";
				prpr.IconLevel.text = dstatsdto.OpenChest.ToString();				
				break;
			case 6:
				prpr.EtcLabel.text = "MOVE STAGE";
				prpr.IconLevel.text = dstatsdto.MoveStage.ToString();				
				break;
			case 7:
				prpr.EtcLabel.text = "KILL ENEMYS";
				prpr.IconLevel.text = dstatsdto.KillEnemy.ToString();				
				break;
			case 8:
				prpr.EtcLabel.text = "KILL GIANT";
				prpr.IconLevel.text = dstatsdto.KillGiant.ToString();				
				break;
			case 9:
				prpr.EtcLabel.text = "KILL RAID";
				prpr.IconLevel.text = dstatsdto.KillRaid.ToString();				
				break;
			case 10:
				prpr.EtcLabel.text = "HIGH STAGE";
				prpr.IconLevel.text = dstatsdto.HighStage.ToString();				
				break;
			case 11:
				prpr.EtcLabel.text = "PLAY TIME";
				prpr.IconLevel.text = dstatsdto.PlayTime.ToString();				
				break;
			default:
				break;
			}
		}		
		GetComponent<UIGrid>().repositionNow = true;
	}

	private	UIProperty CreateItem(GameObject _Item)
	{
		GameObject prefab = Instantiate(_Item, new Vector3(-145,240,0), Quaternion.identity ) as GameObject;
		prefab.transform.parent = transform;
		prefab.transform.localScale = prefab.transform.lossyScale;
		return prefab.GetComponent<UIProperty>();
	}
}
