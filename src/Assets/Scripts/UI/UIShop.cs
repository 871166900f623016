using UnityEngine;

using System.Collections.Generic;

public class UIShop : MonoBehaviour {

	public GameObject ShopInven;
	[HideInInspector]public EquipGrid ShopEquipmentGrid;//상점 리스트 인벤토리
	[HideInInspector]public GameObject InfoPanel;//정보창
	[HideInInspector]public OptionGrid InfoGrid;
	
	public GameObject ShopPrefab;//현재 상점에 적용된 장비아이템 프리팹
	
	//현재 셋팅된 무기
	//무기 스프라이트
	public UISprite EquipWeaponSlot;
	//목걸이 스프라이트
	public UISprite EquipAmuletSlot;
	//가면 스프라이트
	public UISprite EquipFaceSlot;
	//반지 스프라이트
	public UISprite EquipRingSlot;
	//갑옷 스프라이트
	public UISprite EquipArmorSlot;
	
	//구매 버튼
	public GameObject BuyBtn;
	
	//판매 버튼
	public GameObject SellBtn;
	
	//구매 보석 버튼
	public GameObject BillingBtn;
	
	//장착버튼
	public GameObject EquipBtns;
	//판매가격 버튼
	public GameObject PriceBtn;
	
	//상점 아이템 UIPROPERTY
	public UIProperty[] ShopList = new UIProperty[3];
	
	//현재 선택한 상점창 정보(무기 목걸이 가면 반지 갑옷)
	public int SelectItemIndex;
	
	//현재 선택한 구매탭 정보
	public int SelectItmeDtoIndex;
	
	//구입시 코스트 숫자
	public UILabel lbBuy;
	
	//현재 상점에 셋팅된 정보 갱신
	public void SetEquipSlot(){
		
		Dictionary<long, IWeaponDTO> temp_weaponlist = InvenWeaponManager._getList();
		Dictionary<long, IArmorDTO> temp_armorlist = InvenArmorManager._getList();
		Dictionary<long, IFaceDTO> temp_facelist = InvenFaceManager._getList();
		Dictionary<long, IAmuletDTO> temp_amuletlist = InvenAmuletManager._getList();
		Dictionary<long, IRingDTO> temp_ringlist = InvenRingManager._getList();
		Dictionary<int, IEquipDTO> temp_equiplist = InvenEquipmentManager._getList();
		
		IEquipDTO temp_equip = InvenEquipmentManager._getOne(temp_equiplist, 0);//0번째, 즉 현재 셋팅된 것을 의미함.
		
		IWeaponDTO temp_weapon = InvenWeaponManager._getOne(temp_weaponlist, temp_equip.weapon_a_uno);
		IArmorDTO temp_armor = InvenArmorManager._getOne(temp_armorlist, temp_equip.armor_uno);
		IFaceDTO temp_face = InvenFaceManager._getOne(temp_facelist, temp_equip.face_uno);
		IAmuletDTO temp_amulet = InvenAmuletManager._getOne(temp_amuletlist, temp_equip.amulet_uno);
		IRingDTO temp_ring= InvenRingManager._getOne(temp_ringlist, temp_equip.ring_uno);
		
		if( null != temp_weapon){
			EquipWeaponSlot.spriteName = temp_weapon.Icon;
		}
		
		if( null != temp_face){
			EquipFaceSlot.spriteName = temp_face.Icon;
		}
		
		if( null != temp_armor){
			EquipArmorSlot.spriteName = temp_armor.Icon;
		}
		
		if( null != temp_amulet){
			EquipAmuletSlot.spriteName = temp_amulet.Icon;
		}
		
		if( null != temp_ring){
			EquipRingSlot.spriteName = temp_ring.Icon;
		}
		
		//기본으로 무기 판매 진열로 시작
		SetShopList((int)e_ShopItemType.E_SHOP_WEAPON);
	}
	
	public void SetInfoTitle(UIAtlas _UiAtlas, ShopItemDTO _Shopitemdto){
		UIProperty temp_Title = InfoPanel.GetComponentInChildren<UIProperty>();
		
		temp_Title.IconSprite.atlas = _UiAtlas;
		temp_Title.IconSprite.spriteName = _Shopitemdto.ItemIcon;
		temp_Title.IconLevel.text = _Shopitemdto.ItemName;
	}
	
	public void SetEquipTitle(UISprite _UiSprite, string _TitleName){
		UIProperty temp_Title = InfoPanel.GetComponentInChildren<UIProperty>();
		
		temp_Title.IconSprite.atlas = _UiSprite.atlas;
		temp_Title.IconSprite.spriteName = _UiSprite.spriteName;
		temp_Title.IconLevel.text = _TitleName;
	}
	
	public void SetEquipTitle(UIAtlas _UiAtlas, string _TitleName, string _IconName){
		UIProperty temp_Title = InfoPanel.GetComponentInChildren<UIProperty>();
		
		temp_Title.IconSprite.atlas = _UiAtlas;
		temp_Title.IconSprite.spriteName = _IconName;
		temp_Title.IconLevel.text = _TitleName;
	}
	
	//인벤토리내의 무기 목록 보기
	public void WeaponInven(){
		PathTable.UIPrefabShopListPaneCreate();
		
		UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenWeaponList();
		SetShopList((int)e_ShopItemType.E_SHOP_WEAPON);
	}
	
	//인벤토리내의 목걸이 목록 보기
	public void AmuletInven(){
		PathTable.UIPrefabShopListPaneCreate();
		
		UIManager.Instance.Shop.ShopEquipmentGrid.SetShopAmuletList();
		SetShopList((int)e_ShopItemType.E_SHOP_AMULET);
	}
	
	//인벤토리내의 가면 목록 보기
	public void FaceInven(){
		PathTable.UIPrefabShopListPaneCreate();
		
		UIManager.Instance.Shop.ShopEquipmentGrid.SetShopFaceList();
		SetShopList((int)e_ShopItemType.E_SHOP_FACE);
	}
	
	//인벤토리내의 반지 목록 보기
	public void RingInven(){
		PathTable.UIPrefabShopListPaneCreate();
		
		UIManager.Instance.Shop.ShopEquipmentGrid.SetShopRingList();
		SetShopList((int)e_ShopItemType.E_SHOP_RING);
	}
	
	//인벤토리내의 갑옷 목록 보기
	public void ArmorInven(){
		PathTable.UIPrefabShopListPaneCreate();
		
		UIManager.Instance.Shop.ShopEquipmentGrid.SetShopArmorList();
		SetShopList((int)e_ShopItemType.E_SHOP_ARMOR);
	}
	
	public void SelectEquipmentEquip(){
		UIProperty temp_UI = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>();
		
		if((temp_UI.IconSprite.atlas).name.Contains("Weapon")){
			//무기
			ChangeEquipWeapon();
		}else if((temp_UI.IconSprite.atlas).name.Contains("Amulet")){
			//목걸이
			ChangeEquipAmulet();
		}else if((temp_UI.IconSprite.atlas).name.Contains("Face")){
			//가면
			ChangeEquipFace();
		}else if((temp_UI.IconSprite.atlas).name.Contains("Ring")){
			//반지
			ChangeEquipRing();
		}else if((temp_UI.IconSprite.atlas).name.Contains("Armor")){
			//갑옷
			ChangeEquipArmor();
		}
		
		EquipBtns.SetActive(false);
		
		InGameManager.Instance.playerActor.RefrashGauge();//현재 장비 셋팅된걸로 스테이터스 갱신
	}
	
	private void ChangeEquipWeapon(){
		
		UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
		
		UIManager.Instance.SelectEquipType = 0;
		
		//장착
		IEquipDTO temp_equip = InvenEquipmentManager._getOne(InGameManager.Instance.playerActor.IequipList, 0);
		
		temp_equip = InvenEquipmentManager._changeEquip(temp_equip, "weapon", UIManager.Instance.Selectuno);

		EquipWeaponSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
		
		Dictionary<long, IWeaponDTO> temp_weaponlist = InvenWeaponManager._getList();
		
		IWeaponDTO temp_weapon = InvenWeaponManager._getOne(temp_weaponlist, temp_equip.weapon_a_uno);
		
		PathTable.ChangeWeapon(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>(),temp_weapon);
		
		GameManager.Instance.playerActor.ESkillStyle = (Gloval.E_SKILL_STYLE)temp_weapon.Skill_Style;
		
		PathTable.GetWeaponAniClip( InGameManager.Instance.playerActor, ref InGameManager.Instance.playerActor.SkillAnimation, temp_weapon.Skill_Ani);
		
		InGameManager.Instance.playerActor.SetEffectPrafb(temp_weapon);
		
		if(null != UIManager.Instance.EquipmentEquipObj){
			UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
		}
		
		UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;
		
		UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
		
	}
	
	private void ChangeEquipAmulet(){
		UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
		
		UIManager.Instance.SelectEquipType = 3;
		
		//장착
		IEquipDTO temp_equip = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
		
		temp_equip = InvenEquipmentManager._changeEquip(temp_equip, "amulet", UIManager.Instance.Selectuno);

		EquipAmuletSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
		
		if(null != UIManager.Instance.EquipmentEquipObj){
			UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
		}
		
		UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;
		
		UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
		
	}
	
	private void ChangeEquipFace(){
		UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
		
		
		
		IEquipDTO temp_equip = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
		
		temp_equip = InvenEquipmentManager._changeEquip(temp_equip, "face", UIManager.Instance.Selectuno);

		EquipFaceSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
		
		
		Dictionary<long, IFaceDTO> temp_facelist = InvenFaceManager._getList();
		
		IFaceDTO temp_face = InvenFaceManager._getOne(temp_facelist, temp_equip.face_uno);
		
		PathTable.ChangeFaceSkinMesh(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>().EquipFace, temp_face.Prefab);
		
		UIManager.Instance.SelectEquipType = 1;//Face
		
		if(null != UIManager.Instance.EquipmentEquipObj){
			UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
		}
		
		UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;
		
		UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
		
	}
	
	private void ChangeEquipRing(){
		UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
		
		UIManager.Instance.SelectEquipType = 4;
		
		//장착
		IEquipDTO temp_equip = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
		
		temp_equip = InvenEquipmentManager._changeEquip(temp_equip, "ring", UIManager.Instance.Selectuno);

		EquipRingSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
		
		if(null != UIManager.Instance.EquipmentEquipObj){
			UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
		}
		
		UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;
		
		UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
		
	}
	
	private void ChangeEquipArmor(){
		UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
		
		UIManager.Instance.SelectEquipType = 2;
		
		IEquipDTO temp_equip = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
		
		temp_equip = InvenEquipmentManager._changeEquip(temp_equip, "armor", UIManager.Instance.Selectuno);

		EquipArmorSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
		
		Dictionary<long, IArmorDTO> temp_armorlist = InvenArmorManager._getList();
		
		IArmorDTO temp_armor = InvenArmorManager._getOne(temp_armorlist, temp_equip.armor_uno);
		
		PathTable.ChangeArmorSkinMesh(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>().EquipArmor, temp_armor.Prefab, true);
		
		UIManager.Instance.SelectEquipType = 2;//Armor
		
		if(null != UIManager.Instance.EquipmentEquipObj){
			UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
		}
		UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;
		UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
		
	}
	
	//판매가격 버튼 활성화
	public void ActiveSellBtn(){
		SellBtn.SetActive(false);
		PriceBtn.SetActive(true);
	}
	
	//판매
	public void SellEquipment(){
		UIProperty temp_UI = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>();//IconSprite
	
		
		if((temp_UI.IconSprite.atlas).name.Contains("Weapon")){
			Dictionary<long, IWeaponDTO> temp_weaponlist = InvenWeaponManager._getList();
			
			if(InvenWeaponManager._Sell(temp_weaponlist, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name))){
				PriceBtn.SetActive(false);
				EquipBtns.SetActive(false);
			
	
				PathTable.UIPrefabShopListPaneCreate();
				
				UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenWeaponList();	//판매에 성공하면 목록을 갱신 시킨다.
				
			}
		}else if((temp_UI.IconSprite.atlas).name.Contains("Amulet")){
			Dictionary<long, IAmuletDTO> temp_amuletlist = InvenAmuletManager._getList();
			
			if(InvenAmuletManager._Sell(temp_amuletlist, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name))){
				PriceBtn.SetActive(false);
				EquipBtns.SetActive(false);
				
	
				PathTable.UIPrefabShopListPaneCreate();
				
				UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenAmuletList();	//판매에 성공하면 목록을 갱신 시킨다.
				
			}
		}else if((temp_UI.IconSprite.atlas).name.Contains("Face")){
			Dictionary<long, IFaceDTO> temp_facelist = InvenFaceManager._getList();
			
			if(InvenFaceManager._Sell(temp_facelist, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name))){
				PriceBtn.SetActive(false);
				EquipBtns.SetActive(false);
				
	
				PathTable.UIPrefabShopListPaneCreate();
				
				UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenFaceList();	//판매에 성공하면 목록을 갱신 시킨다.
				
			}
		}else if((temp_UI.IconSprite.atlas).name.Contains("Ring")){
			Dictionary<long, IRingDTO> temp_ringlist = InvenRingManager._getList();
			
			if(InvenRingManager._Sell(temp_ringlist, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name))){
				PriceBtn.SetActive(false);
				EquipBtns.SetActive(false);
				
	
				PathTable.UIPrefabShopListPaneCreate();
				
				UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenRingList();	//판매에 성공하면 목록을 갱신 시킨다.
				
			}
		}else if((temp_UI.IconSprite.atlas).name.Contains("Armor")){
			Dictionary<long, IArmorDTO> temp_armorlist = InvenArmorManager._getList();
			
			if(InvenArmorManager._Sell(temp_armorlist, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name))){
				PriceBtn.SetActive(false);
				EquipBtns.SetActive(false);
				
	
				PathTable.UIPrefabShopListPaneCreate();
				
				UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenArmorList();	//판매에 성공하면 목록을 갱신 시킨다.
				
			}
		}
		
		UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
		UIManager.Instance.SendMessage("CreateGoldItem", null, SendMessageOptions.DontRequireReceiver);
		
	}
	
	public void SetShopList(int _ShopListIndex){
		
		SelectItemIndex = _ShopListIndex;
		
		for(int i = 0 ; i < InGameManager.Instance.ShopStagedto.ShopItemList[SelectItemIndex].ItemList.Count ; i++){
			if(InGameManager.Instance.ShopStagedto.ShopItemList[SelectItemIndex].ItemList[i] == null){
				Debug.Log("NULL MAT NE");
				continue;
			}
			
			switch(_ShopListIndex){
				
			case (int)e_ShopItemType.E_SHOP_WEAPON :
				ShopList[i].IconSprite.atlas = GameManager.Instance.EquipWeaponAtlas;
				break;
			case (int)e_ShopItemType.E_SHOP_AMULET :
				ShopList[i].IconSprite.atlas = GameManager.Instance.EquipAmuletAtlas;
				break;
			
			case (int)e_ShopItemType.E_SHOP_FACE :
				ShopList[i].IconSprite.atlas = GameManager.Instance.EquipFaceAtlas;
				break;
				
			case (int)e_ShopItemType.E_SHOP_RING :
				ShopList[i].IconSprite.atlas = GameManager.Instance.EquipRingAtlas;
				break;
				
			case (int)e_ShopItemType.E_SHOP_ARMOR :
				ShopList[i].IconSprite.atlas = GameManager.Instance.EquipArmorAtlas;
				break;
			}
			
			ShopList[i].IconSprite.spriteName = InGameManager.Instance.ShopStagedto.ShopItemList[SelectItemIndex].ItemList[i].ItemIcon;
			
			
		}
		
	}
	
	//Untitys Ad 유니티애드
	public void ADBillingBtn(){
		
		if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideoZone")) {
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions {
				resultCallback = result => {
					if(result == UnityEngine.Advertisements.ShowResult.Finished){
						if(ServiceRewardManager._ADRewardCheck((int)Gloval.Reward_Type.Gold, GameManager.Instance.BillinDto.GoldToAD_Value)){
							UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
							BillingBtn.SetActive(false);
							UIManager.Instance.SendMessage("CreateGoldItem", null, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			});
		}
		
	}
	
	//in Aoo Billing 인앱 빌링
	public void InAppBillingBtn(){
		
		if(!Application.isEditor){
#if UNITY_ANDROID
			InAppClient.BuyCashAndroid();
#endif
		}else{
			InAppReward();
		}
		
	
	}
	
	public void InAppReward(){
		if(ServiceRewardManager._InAppRewardCheck((int)Gloval.Reward_Type.Gold, GameManager.Instance.BillinDto.KeyToInApp_Value)){
			UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
			BillingBtn.SetActive(false);
			UIManager.Instance.SendMessage("CreateGoldItem", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void BuyShopItem(){
		if(ServiceRewardManager._getShopItem(InGameManager.Instance.ShopStagedto.ShopItemList[SelectItemIndex].ItemList[SelectItmeDtoIndex])){
			UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
			
			PathTable.UIPrefabShopListPaneCreate();
			
			switch(InGameManager.Instance.ShopStagedto.ShopItemList[SelectItemIndex].ShopType){
			
				case (int)e_ShopItemType.E_SHOP_WEAPON :
					UIManager.Instance.Shop.ShopEquipmentGrid.SetInvenWeaponList();	
					break;
				case (int)e_ShopItemType.E_SHOP_AMULET :
					UIManager.Instance.Shop.ShopEquipmentGrid.SetShopAmuletList();
					break;
					
				case (int)e_ShopItemType.E_SHOP_FACE :
					UIManager.Instance.Shop.ShopEquipmentGrid.SetShopFaceList();
					break;
					
				case (int)e_ShopItemType.E_SHOP_RING :
					UIManager.Instance.Shop.ShopEquipmentGrid.SetShopRingList();
					break;
					
				case (int)e_ShopItemType.E_SHOP_ARMOR :
					UIManager.Instance.Shop.ShopEquipmentGrid.SetShopArmorList();
					break;
					
			}
			InGameManager.Instance.ShopStagedto = ShopStageManager._init();
			SetShopList(SelectItemIndex);
			
			BuyBtn.SetActive(false);
		}
	}
}
