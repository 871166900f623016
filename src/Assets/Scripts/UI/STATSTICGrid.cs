/*
 * Fills an NGUI grid with twelve label-and-value rows from DiaryStaticsManager._GetStastics, one
 * per counter in a fixed order, and then asks the grid to lay them out on its next update.
 */
using UnityEngine;

public class STATSTICGrid : MonoBehaviour {
	public GameObject STATSTICPrefab;

	/// <summary>
	/// Existing rows are not removed, so each call appends another twelve rows. The loop bound of
	/// 12 matches cases 0 to 11, so each case runs once.
	/// </summary>
	public void SetStatsticInfo()
	{
		DStatstics 	dstatsdto = DiaryStaticsManager._GetStastics ();

		for (int i=0; i<12; i++) {
			UIProperty property = CreateItem(STATSTICPrefab);
			property.transform.parent = this.transform;

			switch(i)
			{
			case 0:
				property.EtcLabel.text = "REMORTAL";
				property.IconLevel.text = dstatsdto.ReMortal.ToString();				
				break;
			case 1:
				property.EtcLabel.text = "GET GOLD";
				property.IconLevel.text = dstatsdto.GetGold.ToString();				
				break;
			case 2:
				property.EtcLabel.text = "GET KEY";
				property.IconLevel.text = dstatsdto.GetKey.ToString();				
				break;
			case 3:
				property.EtcLabel.text = "GET EXP";
				property.IconLevel.text = dstatsdto.GetExp.ToString();				
				break;
			case 4:
				property.EtcLabel.text = "GET ITEM";
				property.IconLevel.text = dstatsdto.GetItem.ToString();				
				break;
			case 5:
				property.EtcLabel.text = "OPEN CHEST";
				property.IconLevel.text = dstatsdto.OpenChest.ToString();				
				break;
			case 6:
				property.EtcLabel.text = "MOVE STAGE";
				property.IconLevel.text = dstatsdto.MoveStage.ToString();				
				break;
			case 7:
				property.EtcLabel.text = "KILL ENEMYS";
				property.IconLevel.text = dstatsdto.KillEnemy.ToString();				
				break;
			case 8:
				property.EtcLabel.text = "KILL GIANT";
				property.IconLevel.text = dstatsdto.KillGiant.ToString();				
				break;
			case 9:
				property.EtcLabel.text = "KILL RAID";
				property.IconLevel.text = dstatsdto.KillRaid.ToString();				
				break;
			case 10:
				property.EtcLabel.text = "HIGH STAGE";
				property.IconLevel.text = dstatsdto.HighStage.ToString();				
				break;
			case 11:
				property.EtcLabel.text = "PLAY TIME";
				property.IconLevel.text = dstatsdto.PlayTime.ToString();				
				break;
			default:
				break;
			}
		}		
		// repositionNow defers the layout to UIGrid's next update instead of placing rows at once.
		GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Works like OptionGrid.CreateItem: parenting keeps world scale, and copying lossyScale into
	/// localScale gives the row the prefab's own scale relative to this grid.
	/// </summary>
	private	UIProperty CreateItem(GameObject _Item)
	{
		GameObject prefab = Instantiate(_Item, new Vector3(-145,240,0), Quaternion.identity ) as GameObject;
		prefab.transform.parent = transform;
		prefab.transform.localScale = prefab.transform.lossyScale;
		return prefab.GetComponent<UIProperty>();
	}
}
