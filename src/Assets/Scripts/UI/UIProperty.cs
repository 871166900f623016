/*
 * Handles one item slot in the inventory, shop and diary lists, where the slot's GameObject name
 * holds a numeric id that these handlers parse and store on the UIManager singleton. Selecting an
 * equipment slot rebuilds the shared info panel of the open window, with the inventory checked
 * before the shop. It then sets the equip, sell, buy and billing buttons from whether EtcSprite is
 * shown, which the shop's equip code turns on for the equipped item. Selecting a shop item also
 * compares the player's gold with the item's cost to choose between the buy button and the billing
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIProperty : MonoBehaviour {
	
	public UISprite IconSprite;
	public UILabel IconLevel;
	
	public UISprite SelectSprite;

	public UIToggle GroupToggle;

	public UISprite EtcSprite;
	public UILabel EtcLabel;
	

	public void UIEquipmentInfoReSet(){
		// The object name must be numeric, or long.Parse throws before any UI is changed.
		UIManager.Instance.Selectuno = long.Parse( this.gameObject.name );
		UIManager.Instance.CurrentSelectEquipObj = this.gameObject;
		
		if( null != UIManager.Instance.Inven){
			//현재 인벤토리
			
			
			Destroy( UIManager.Instance.Inven.InfoPanel);
			// Replaces the previous info panel with a newly created one before EquipInvenInfo
			// fills it for this slot.
			PathTable.UIPrefabEquipInfomationCreate();
			UIManager.Instance.Inven.InfoGrid.EquipInvenInfo(this);
			
			//Equip 버튼 제어
			if( null != EtcSprite && ! EtcSprite.enabled){
				
				// A hidden EtcSprite marks an unequipped item, so an equip button is offered. At
				// tutorial values 4006 and 4007, the normal background and buttons are hidden and
				// an arrow points at a separate tutorial equip button.
				if( (GameManager.Instance.playerActor.Profile.tutorial == 4006 ) || ( GameManager.Instance.playerActor.Profile.tutorial == 4007) ){
					UIManager.Instance.Inven.EquipBtnPanel.SetActive(true);
					UIManager.Instance.Inven.BG.SetActive(false);
					UIManager.Instance.Inven.Btns.SetActive(false);
					UIManager.Instance.Inven.TutorialEquipBtn.SetActive(true);
					
					// The arrow is loaded once and reused, and later selections only re-parent and
					// reposition it.
					if( null == UIManager.Instance.TutorialArrow){
						UIManager.Instance.TutorialArrow = Instantiate( Resources.Load(PathTable.UIPrefabPath + "Arrow")) as GameObject;
					}
					
					UIManager.Instance.TutorialArrow.transform.parent = UIManager.Instance.Inven.TutorialEquipBtn.transform;
					
					UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
					
					UIManager.Instance.TutorialArrow.transform.GetChild(0).localPosition = Vector3.zero;
					
					
					// Child 0 is turned -90 degrees about Z, and its tween moves between y -115
					// and y -140 relative to the button.
					UIManager.Instance.TutorialArrow.transform.GetChild(0).eulerAngles = new Vector3(0f, 0f, -90f);
					UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
					
					UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(0f, -115f, 0f);
					UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(0f, -140f, 0f);
					
				}else{
					UIManager.Instance.Inven.EquipBtnPanel.SetActive(true);
				}
				
			}else{
				// The item is already equipped or has no EtcSprite, so the equip controls are
				// hidden.
				UIManager.Instance.Inven.EquipBtnPanel.SetActive(false);
			}
		}else if( null != UIManager.Instance.Shop ){
			//상점창
			
			if(UIManager.Instance.Shop.BillingBtn.activeInHierarchy){
				// Purchase buttons from an earlier shop-item selection are hidden before the owned
				// item's info is shown.
				UIManager.Instance.Shop.BillingBtn.SetActive(false);
			}
			if(UIManager.Instance.Shop.BuyBtn.activeInHierarchy){
				UIManager.Instance.Shop.BuyBtn.SetActive(false);
			}
			
			Destroy( UIManager.Instance.Shop.InfoPanel );
			PathTable.UIPrefabShopInfomationCreate();
			
			UIManager.Instance.Shop.InfoGrid.EquipInvenInfo(this);
			
			if( null != EtcSprite && ! EtcSprite.enabled){
				
				// In the shop, an unequipped owned item offers equip and sell, with the price
				// button hidden until selling starts.
				UIManager.Instance.Shop.EquipBtns.SetActive(true);
				
				UIManager.Instance.Shop.SellBtn.SetActive(true);
				UIManager.Instance.Shop.PriceBtn.SetActive(false);
			}else{
				UIManager.Instance.Shop.EquipBtns.SetActive(false);
			}
			
		}
		
	
	}
	
	public void UIShopInfoReSet(){
		
		//상점창
		if( null != UIManager.Instance.Shop ){
			
			Destroy( UIManager.Instance.Shop.InfoPanel );
			PathTable.UIPrefabShopInfomationCreate();
			
			UIManager.Instance.Shop.InfoGrid.EquipInvenInfo(this);
			
			if( null != EtcSprite && ! EtcSprite.enabled){
				UIManager.Instance.Shop.EquipBtns.SetActive(true);
			}else{
				UIManager.Instance.Shop.EquipBtns.SetActive(false);
			}
		}
		
		// Whatever the check above chose, these four calls leave only the buy button showing.
		UIManager.Instance.Shop.BillingBtn.SetActive(false);
		UIManager.Instance.Shop.EquipBtns.SetActive(false);
		UIManager.Instance.Shop.PriceBtn.SetActive(false);
		UIManager.Instance.Shop.BuyBtn.SetActive(true);
		
	}
	
	public void UIShopInfo(GameObject _Name){
		
		
		//상점창
		if( null != UIManager.Instance.Shop ){
			
			Destroy( UIManager.Instance.Shop.InfoPanel );
			PathTable.UIPrefabShopInfomationCreate();
			
			if( null != EtcSprite && ! EtcSprite.enabled){
				UIManager.Instance.Shop.EquipBtns.SetActive(true);
			}else{
				UIManager.Instance.Shop.EquipBtns.SetActive(false);
			}
		}
		
		// The clicked object's name is the index into the item list of the category in
		// SelectItemIndex, which SetShopList must have set beforehand.
		UIManager.Instance.Shop.SelectItmeDtoIndex = int.Parse(_Name.name);
		
		// For example, 500 gold against a Cost_Value of 300 shows the buy button labelled 300,
		// while 200 gold shows the billing button with its ad and in-app texts.
		if( InGameManager.Instance.playerActor.Profile.Gold >= InGameManager.Instance.ShopStagedto.ShopItemList[UIManager.Instance.Shop.SelectItemIndex].ItemList[UIManager.Instance.Shop.SelectItmeDtoIndex].Cost_Value){
			UIManager.Instance.Shop.BuyBtn.SetActive(true);
			UIManager.Instance.Shop.lbBuy.text = InGameManager.Instance.ShopStagedto.ShopItemList[UIManager.Instance.Shop.SelectItemIndex].ItemList[UIManager.Instance.Shop.SelectItmeDtoIndex].Cost_Value.ToString();
		}else{
			UIManager.Instance.Shop.BillingBtn.SetActive(true);
			UIManager.Instance.Shop.BillingBtn.GetComponent<BillingLabel>().ADBillingLabel.text = GameManager.Instance.BillinDto.GoldToAD_Text.ToString();
			UIManager.Instance.Shop.BillingBtn.GetComponent<BillingLabel>().InAppBillingLabel.text = GameManager.Instance.BillinDto.GoldToInApp_Text.ToString();
		}
		
		// This slot's own name, parsed as an int, is passed with it to fill the info grid.
		UIManager.Instance.Shop.InfoGrid.ShoListInfo(this, int.Parse(this.gameObject.name ) );
		
	}
	
	public void GetDQuestEpisodeList(GameObject _Uno){
		
		UIManager.Instance.CurrentDiaryObj = _Uno;
		
		Dictionary<long, DQuestDTO> temp_dquestepisodelist = DiaryQuestManager._getList();
		
		// The clicked object's name, parsed as a long, is the key of the episode taken from the
		// diary quest list.
		UIManager.Instance.DQuestEpisode = DiaryQuestManager._getOne(temp_dquestepisodelist, long.Parse( _Uno.name ));
		
	}
	
	
}
