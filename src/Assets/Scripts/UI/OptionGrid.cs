/*
 * Builds the option list of an item's details in an NGUI grid, for inventory and shop items. The
 * entry points pick an equipment kind from a keyword in the name of the item icon's atlas. They
 * then fetch the matching record: an inventory lookup by UIManager.Instance.Selectuno, or a shop
 * entry through GetShopItem. They set the title on whichever of the Inven or Shop panels exists,
 * with Inven taken first. Every row is made by CreateItem, and each stat row goes through
 * AddOption, which maps an option id to a sprite in the stats atlas and refuses ids of zero or
 * below.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionGrid : MonoBehaviour {
	/// <summary>
	/// Prefab for stat rows; it needs a UIProperty component, because callers use IconSprite and
	/// IconLevel from CreateItem's result without null checks.
	/// </summary>
	public GameObject item;
	/// <summary>
	/// Prefab for the leading row (weapon skill or ability stat); the weapon paths test it for null
	/// and then fill slot 0 differently.
	/// </summary>
	public GameObject AttachPrefab;

	/// <summary>
	/// Loop bound for the weapon layouts: slot 0 holds the skill row and slots 1 to 3 hold Option1
	/// to Option3.
	/// </summary>
	private readonly int abilityMaxCount = 4;

	/// <summary>
	/// The first matching keyword wins, so an atlas name containing both "Weapon" and "Ring" counts
	/// as a weapon; a name with no keyword adds no rows but still repositions. SelectEquipType does
	/// not follow the branch order: Face is 1 and Armor is 2.
	/// </summary>
	public void EquipInvenInfo(UIProperty _UiProperty)
	{
		string atlasName = _UiProperty.IconSprite.atlas.name;

		if (atlasName.Contains("Weapon")) {
			UIManager.Instance.SelectEquipType = 0;
			SetWeaponAbilityInfo();
		} else if (atlasName.Contains("Armor")) {
			UIManager.Instance.SelectEquipType = 2;
			SetAbilityArmorInfo();
		} else if (atlasName.Contains("Face")) {
			UIManager.Instance.SelectEquipType = 1;
			SetAbilityFaceInfo();
		} else if (atlasName.Contains("Amulet")) {
			UIManager.Instance.SelectEquipType = 3;
			SetAbilityAmuletInfo();
		} else if (atlasName.Contains("Ring")) {
			UIManager.Instance.SelectEquipType = 4;
			SetAbilityRingInfo();
		}
		// Reposition lays the rows out at once, and repositionNow asks UIGrid to lay them out
		// again on its next update.
		GetComponent<UIGrid>().Reposition();
		GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Shop counterpart of EquipInvenInfo, with the same keyword order; _Idx indexes the selected
	/// shop group's ItemList, and SelectEquipType is left unchanged.
	/// </summary>
	public void ShoListInfo(UIProperty _UiProperty, int _Idx)
	{
		string atlasName = _UiProperty.IconSprite.atlas.name;

		if (atlasName.Contains("Weapon")) {
			ShopAbilityWeaponInfo(_Idx);
		} else if (atlasName.Contains("Armor")) {
			ShopAbilityArmorInfo(_Idx);
		} else if (atlasName.Contains("Face")) {
			ShopAbilityFaceInfo(_Idx);
		} else if (atlasName.Contains("Amulet")) {
			ShopAbilityAmuletInfo(_Idx);
		} else if (atlasName.Contains("Ring")) {
			ShopRingInfo(_Idx);
		}
		GetComponent<UIGrid>().Reposition();
		GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Clears the inventory info grid, looks up UIManager.Instance.SelectAbilityStatsuno, and fills
	/// one AttachPrefab row with that stat's icon and value.
	/// </summary>
	public void SetAbilityStateInfo()
	{
		ClearInfoGrid();

		Dictionary<long, AStatsDTO> statsList = AbilityStatsManager._getList();
		AStatsDTO statsdto = AbilityStatsManager._getOne(statsList, UIManager.Instance.SelectAbilityStatsuno);

		UIProperty property = CreateItem(AttachPrefab);
		// The exact-name check swaps in the stats atlas when the prefab points elsewhere, so the
		// sprite name below is looked up in that atlas.
		if (property.IconSprite.atlas.name != "AbilityStats") {
			property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();
		}
		property.IconSprite.spriteName = statsdto.Icon;
		property.IconLevel.text = statsdto.Value.ToString();

		GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Rebuilds the grid as one untouched AttachPrefab row followed by abilityMaxCount (four) item
	/// rows with blank sprites, five rows in all.
	/// </summary>
	public void SetAbilityInfo()
	{
		ClearInfoGrid();
		GetComponent<UIGrid>().Reposition();

		Dictionary<long, AWeaponDTO> weaponList = AbilityWeaponManager._getList();
		AbilityWeaponManager._getOne(weaponList, UIManager.Instance.SelectSkilluno);

		CreateItem(AttachPrefab);
		for (int i = 0; i < abilityMaxCount; i++) {
			UIProperty property = CreateItem(item);
			property.IconSprite.spriteName = string.Empty;
		}
		GetComponent<UIGrid>().Reposition();
	}

	public void SetWeaponAbilityInfo()
	{
		Dictionary<long, IWeaponDTO> weaponList = InvenWeaponManager._getList();
		IWeaponDTO weapondto = InvenWeaponManager._getOne(weaponList, UIManager.Instance.Selectuno);

		if (null != UIManager.Instance.Inven) {
			UIManager.Instance.Inven.SetInfoTitle(weapondto.Name);
		} else if (null != UIManager.Instance.Shop) {
			UIManager.Instance.Shop.SetEquipTitle(GameManager.Instance.EquipWeaponAtlas, weapondto.Name, weapondto.Icon);
		}

		// With AttachPrefab set, slot 0 becomes the skill row. With it null, slot 0 goes to
		// SetAbilityWeaponInfo, which has no case 0 and adds nothing. Each slot is a separate
		// call, so an empty Option1 does not stop Option2 from showing, unlike ShowOptions.
		for (int i = 0; i < abilityMaxCount; i++) {
			if (i == 0 && null != AttachPrefab) {
				UIProperty property = CreateItem(AttachPrefab);
				SetSkillAtlas(property);
				property.IconSprite.spriteName = weapondto.Skill_Icon;
				property.IconLevel.text = weapondto.Skill_Name;
			} else {
				SetAbilityWeaponInfo(weapondto, i);
			}
		}
		GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Same layout as SetWeaponAbilityInfo, fed from a shop entry; UIManager.Instance.Shop must be
	/// non-null here.
	/// </summary>
	public void ShopAbilityWeaponInfo(int _Index)
	{
		ShopItemDTO shopItemdto = GetShopItem(_Index);
		UIManager.Instance.Shop.SetInfoTitle(GameManager.Instance.EquipWeaponAtlas, shopItemdto);

		for (int i = 0; i < abilityMaxCount; i++) {
			if (i == 0 && null != AttachPrefab) {
				UIProperty property = CreateItem(AttachPrefab);
				SetSkillAtlas(property);
				property.IconSprite.spriteName = shopItemdto.Skill_Icon;
				property.IconLevel.text = shopItemdto.Skill_Name;
			} else {
				ShopItemAbilityWeaponInfo(shopItemdto, i);
			}
		}
		GetComponent<UIGrid>().Reposition();
	}

	private void ShopAbilityFaceInfo(int _Index)
	{
		ShopItemDTO shopItemdto = GetShopItem(_Index);
		UIManager.Instance.Shop.SetInfoTitle(GameManager.Instance.EquipFaceAtlas, shopItemdto);

		ShowShopOptions(shopItemdto);
	}

	public void SetAbilityFaceInfo()
	{
		Dictionary<long, IFaceDTO> faceList = InvenFaceManager._getList();
		IFaceDTO facedto = InvenFaceManager._getOne(faceList, UIManager.Instance.Selectuno);

		if (null != UIManager.Instance.Inven) {
			UIManager.Instance.Inven.SetInfoTitle(facedto.Name);
		} else if (null != UIManager.Instance.Shop) {
			UIManager.Instance.Shop.SetEquipTitle(GameManager.Instance.EquipFaceAtlas, facedto.Name, facedto.Icon);
		}

		UIAtlas statsAtlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();
		ShowOptions(statsAtlas,
		            facedto.Option1, facedto.Value1,
		            facedto.Option2, facedto.Value2,
		            facedto.Option3, facedto.Value3);
	}

	private void ShopAbilityArmorInfo(int _Index)
	{
		ShopItemDTO shopItemdto = GetShopItem(_Index);
		UIManager.Instance.Shop.SetInfoTitle(GameManager.Instance.EquipArmorAtlas, shopItemdto);

		ShowShopOptions(shopItemdto);
	}

	public void SetAbilityArmorInfo()
	{
		Dictionary<long, IArmorDTO> armorList = InvenArmorManager._getList();
		IArmorDTO armordto = InvenArmorManager._getOne(armorList, UIManager.Instance.Selectuno);

		if (null != UIManager.Instance.Inven) {
			UIManager.Instance.Inven.SetInfoTitle(armordto.Name);
		} else if (null != UIManager.Instance.Shop) {
			UIManager.Instance.Shop.SetEquipTitle(GameManager.Instance.EquipArmorAtlas, armordto.Name, armordto.Icon);
		}

		UIAtlas statsAtlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();
		ShowOptions(statsAtlas,
		            armordto.Option1, armordto.Value1,
		            armordto.Option2, armordto.Value2,
		            armordto.Option3, armordto.Value3);
	}

	public void ShopAbilityAmuletInfo(int _Index)
	{
		ShopItemDTO shopItemdto = GetShopItem(_Index);
		UIManager.Instance.Shop.SetInfoTitle(GameManager.Instance.EquipAmuletAtlas, shopItemdto);

		ShowShopOptions(shopItemdto);
	}

	public void SetAbilityAmuletInfo()
	{
		Dictionary<long, IAmuletDTO> amuletList = InvenAmuletManager._getList();
		IAmuletDTO amuletdto = InvenAmuletManager._getOne(amuletList, UIManager.Instance.Selectuno);

		if (null != UIManager.Instance.Inven) {
			UIManager.Instance.Inven.SetInfoTitle(amuletdto.Name);
		} else if (null != UIManager.Instance.Shop) {
			UIManager.Instance.Shop.SetEquipTitle(GameManager.Instance.EquipAmuletAtlas, amuletdto.Name, amuletdto.Icon);
		}

		UIAtlas statsAtlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();
		ShowOptions(statsAtlas,
		            amuletdto.Option1, amuletdto.Value1,
		            amuletdto.Option2, amuletdto.Value2,
		            amuletdto.Option3, amuletdto.Value3);
	}

	private void ShopRingInfo(int _Index)
	{
		ShopItemDTO shopItemdto = GetShopItem(_Index);
		UIManager.Instance.Shop.SetInfoTitle(GameManager.Instance.EquipRingAtlas, shopItemdto);

		ShowShopOptions(shopItemdto);
	}

	public void SetAbilityRingInfo()
	{
		Dictionary<long, IRingDTO> ringList = InvenRingManager._getList();
		IRingDTO ringdto = InvenRingManager._getOne(ringList, UIManager.Instance.Selectuno);

		if (null != UIManager.Instance.Inven) {
			UIManager.Instance.Inven.SetInfoTitle(ringdto.Name);
		} else if (null != UIManager.Instance.Shop) {
			UIManager.Instance.Shop.SetEquipTitle(GameManager.Instance.EquipRingAtlas, ringdto.Name, ringdto.Icon);
		}

		// This kind loads the stats atlas from Resources at "NGUI_Atlas/AbilityStats", while the
		// other kinds use GameManager.Instance.StatsAtlas.
		GameObject atlasObject = Resources.Load("NGUI_Atlas/AbilityStats") as GameObject;
		UIAtlas statsAtlas = atlasObject.GetComponent<UIAtlas>();
		ShowOptions(statsAtlas,
		            ringdto.Option1, ringdto.Value1,
		            ringdto.Option2, ringdto.Value2,
		            ringdto.Option3, ringdto.Value3);
	}

	/// <summary>
	/// Adds the option row for slot _Idx (1 to 3); any other slot adds nothing. When AddOption
	/// refuses an empty option, the early return also skips Reposition.
	/// </summary>
	private void ShopItemAbilityWeaponInfo(ShopItemDTO _ShopItemdto, int _Idx)
	{
		UIAtlas statsAtlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();

		switch (_Idx) {
		case 1:
			if (!AddOption(statsAtlas, _ShopItemdto.Option1, _ShopItemdto.Value1.ToString()))
				return;
			break;
		case 2:
			if (!AddOption(statsAtlas, _ShopItemdto.Option2, _ShopItemdto.Value2.ToString()))
				return;
			break;
		case 3:
			if (!AddOption(statsAtlas, _ShopItemdto.Option3, _ShopItemdto.Value3.ToString()))
				return;
			break;
		}
		GetComponent<UIGrid>().Reposition();
	}

	private void SetAbilityWeaponInfo(IWeaponDTO _IweaponDto, int _Idx)
	{
		UIAtlas statsAtlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();

		switch (_Idx) {
		case 1:
			if (!AddOption(statsAtlas, _IweaponDto.Option1, _IweaponDto.Value1.ToString()))
				return;
			break;
		case 2:
			if (!AddOption(statsAtlas, _IweaponDto.Option2, _IweaponDto.Value2.ToString()))
				return;
			break;
		case 3:
			if (!AddOption(statsAtlas, _IweaponDto.Option3, _IweaponDto.Value3.ToString()))
				return;
			break;
		}
		GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Maps an option id to its sprite name; ids outside the eight cases give an empty string, so
	/// such a row shows no icon but keeps its value text.
	/// </summary>
	private string AbilityIconName(int _Option)
	{
		string iconName = string.Empty;

		switch ((Gloval.E_ABILITY_STATS)_Option) {
		case Gloval.E_ABILITY_STATS.E_LIFE_POINT:
			iconName = "sts_life_point";
			break;
		case Gloval.E_ABILITY_STATS.E_LIFE_RECOVER:
			iconName = "sts_life_recov";
			break;
		case Gloval.E_ABILITY_STATS.E_MANA_POINT:
			iconName = "sts_mana_point";
			break;
		case Gloval.E_ABILITY_STATS.E_MANA_RECOVER:
			iconName = "sts_mana_recov";
			break;
		case Gloval.E_ABILITY_STATS.E_ATTACK_POINT:
			iconName = "sts_attack_point";
			break;
		case Gloval.E_ABILITY_STATS.E_DEFENCE_POINT:
			iconName = "sts_defence_point";
			break;
		case Gloval.E_ABILITY_STATS.E_ATTACK_SPEED:
			iconName = "sts_attack_speed";
			break;
		case Gloval.E_ABILITY_STATS.E_MOVE_SPEED:
			iconName = "sts_move_speed";
			break;
		default:
			break;
		}
		return iconName;
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so children stay in place during the loop and
	/// the index walk reaches each one. It targets UIManager.Instance.Inven.InfoGrid, which must
	/// exist.
	/// </summary>
	private void ClearInfoGrid()
	{
		Transform infoGrid = UIManager.Instance.Inven.InfoGrid.transform;
		for (int i = 0; i < infoGrid.childCount; i++) {
			Destroy(infoGrid.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Two-level lookup: the group chosen by Shop.SelectItemIndex in the current shop stage, then
	/// entry _Index inside that group.
	/// </summary>
	private ShopItemDTO GetShopItem(int _Index)
	{
		return InGameManager.Instance.ShopStagedto.ShopItemList[UIManager.Instance.Shop.SelectItemIndex].ItemList[_Index];
	}

	private void SetSkillAtlas(UIProperty _Property)
	{
		// Substring test, so any atlas whose name contains "AbilitySkills" is kept; the skill
		// atlas is assigned only when its UIAtlas component is found.
		if (!_Property.IconSprite.atlas.name.Contains("AbilitySkills")) {
			UIAtlas skillAtlas = GameManager.Instance.AbilitySkillAtlas.GetComponent<UIAtlas>();
			if (null != skillAtlas) {
				_Property.IconSprite.atlas = skillAtlas;
			}
		}
	}

	private void ShowShopOptions(ShopItemDTO _ShopItemdto)
	{
		UIAtlas statsAtlas = GameManager.Instance.StatsAtlas.GetComponent<UIAtlas>();
		ShowOptions(statsAtlas,
		            _ShopItemdto.Option1, _ShopItemdto.Value1,
		            _ShopItemdto.Option2, _ShopItemdto.Value2,
		            _ShopItemdto.Option3, _ShopItemdto.Value3);
	}

	// Adds up to three option rows; stops at the first empty option.
	private void ShowOptions(UIAtlas _Atlas, int _Option1, object _Value1, int _Option2, object _Value2, int _Option3, object _Value3)
	{
		// Example: options (5, 0, 7) add a row for 5, then stop at the zero, so 7 is never shown;
		// the early return also skips repositionNow. The pass with i = 3 matches no case.
		for (int i = 0; i < abilityMaxCount; i++) {
			switch (i) {
			case 0:
				if (!AddOption(_Atlas, _Option1, _Value1.ToString()))
					return;
				break;
			case 1:
				if (!AddOption(_Atlas, _Option2, _Value2.ToString()))
					return;
				break;
			case 2:
				if (!AddOption(_Atlas, _Option3, _Value3.ToString()))
					return;
				break;
			}
		}
		GetComponent<UIGrid>().repositionNow = true;
	}

	private bool AddOption(UIAtlas _Atlas, int _Option, string _Value)
	{
		// Zero and negative ids mark an empty slot; any positive id yields a row, even one with no
		// sprite in AbilityIconName.
		if (0 >= _Option)
			return false;

		UIProperty property = CreateItem(item);
		property.IconSprite.atlas = _Atlas;
		property.IconSprite.spriteName = AbilityIconName(_Option);
		property.IconLevel.text = _Value;
		return true;
	}

	private	UIProperty CreateItem(GameObject _Item)
	{
		GameObject prefab = Instantiate(_Item, new Vector3(-145,240,0), Quaternion.identity ) as GameObject;
		// Assigning parent keeps world scale, so Unity changes localScale to make up for the
		// grid's scale, and the next line undoes that. Example: for a prefab at scale 1 under a
		// grid of world scale 0.5, localScale becomes 2 after parenting; lossyScale is still 1, so
		// localScale goes back to 1.
		prefab.transform.parent = transform;
		prefab.transform.localScale = prefab.transform.lossyScale;
		return prefab.GetComponent<UIProperty>();
	}
}
