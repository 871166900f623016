/*
 * Fills an NGUI grid with one list item per owned piece of equipment of a single kind (weapon,
 * amulet, face, ring or armor), then asks the grid to lay the items out again. Each list method
 * reads that kind's dictionary from its inventory manager and the equipment record that
 * InvenEquipmentManager._getOne returns for 0, clones the item prefab once per entry, and matches
 * entries against the record's equipped uno for that slot. A match turns the item's toggle on and
 * writes the selection into UIManager.Instance, which other UI code reads, and it fills the info
 * panel of whichever screen is open. The private property helpers then copy the icon atlas and
 * sprite name onto each clone's UIProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class : EquipGrid
/// 내용   : 장비 리스트의 그룹을 담은 그리드 클래스
/// </summary>
public class EquipGrid : MonoBehaviour {
    
    /// <summary>
    /// Prefab cloned once per dictionary entry; it must carry UIToggle and UIProperty components,
    /// since every list method fetches both from each clone without checking for null.
    /// </summary>
    public GameObject item;
    public GameObject AttachPrefab;

    /// <summary>
    /// Method : SetInvenWeaponList
    /// 내용   : 인벤토리 무기 리스트 셋팅
    /// </summary>
    public void SetInvenWeaponList() 
    {
        // Weapons keyed by a long id; items are created in the dictionary's enumeration order, so
        // the grid starts from that order until it repositions.
        Dictionary<long, IWeaponDTO> _IWeaponDto = InvenWeaponManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        // One equip record supplies the equipped uno for every slot; each list method reads only
        // its own field (weapon_a_uno here) from it.
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        // With an empty dictionary no items are made and no selection is written, but the grid is
        // still told to reposition.
        foreach(KeyValuePair<long, IWeaponDTO> pair in _IWeaponDto)
        {
            // The start position is only temporary: after reparenting and the UIGrid reposition,
            // the grid decides where the item sits.
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            // Selection is matched against the DTO's own uno, while the equipped marker below is
            // matched against the dictionary key. Both blocks run for an entry where these agree.
            if(_Equipped.weapon_a_uno == pair.Value.uno)
            {
                // Setting startsActive on the fresh clone, before the toggle has run its own
                // startup, makes the item begin in the checked state.
                _NewList.GetComponent<UIToggle>().startsActive = true;
                // UIManager keeps the selected list item and its uno, so only the last matching
                // entry in enumeration order stays selected.
                UIManager.Instance.CurrentSelectEquipObj = _NewList;

                // Only the weapon list records the skill ability type; the other kinds set just
                // Selectuno.
                UIManager.Instance.SelectSkilluno = pair.Value.Skill_AbilityType;
                UIManager.Instance.Selectuno = pair.Value.uno;
                // Inven is checked before Shop, so when both are set the inventory panel wins;
                // when neither is set, only the toggle and the UIManager selection change.
                if(null != UIManager.Instance.Inven)
                {
                    // Selectuno and SelectSkilluno are already written at this point, so any code
                    // the info creation and SetWeaponAbilityInfo calls run sees this weapon's
                    // values.
                    PathTable.UIPrefabEquipInfomationCreate();
                    UIManager.Instance.Inven.InfoGrid.SetWeaponAbilityInfo();

                    // Weapons show their selection by copying the weapon icon onto the UIProperty
                    // found in the info panel's children, where the other kinds call SetEquipTitle
                    // with the item name instead.
                    SetWeaponProperty(UIManager.Instance.Inven.InfoPanel.GetComponentInChildren<UIProperty>().gameObject, pair.Value);
                }
                else if(null != UIManager.Instance.Shop)
                {
                    PathTable.UIPrefabShopInfomationCreate();
                    UIManager.Instance.Shop.InfoGrid.SetWeaponAbilityInfo();
                    SetWeaponProperty(UIManager.Instance.Shop.InfoPanel.GetComponentInChildren<UIProperty>().gameObject, pair.Value);
                }
            }
            // The equipped item gets its extra sprite turned on and is stored as
            // EquipmentEquipObj, separate from the currently selected item.
            if(_Equipped.weapon_a_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            // Assigning transform.parent keeps the clone's world position, rotation and scale by
            // adjusting its local values to fit the grid's transform.
            _NewList.transform.parent = this.transform;
            // Puts back the scale the clone had before reparenting, now as a local value. Example:
            // prefab scale 1 under a grid of world scale 0.0025 gives local 400 after reparenting;
            // lossyScale is still 1, so local becomes 1 and the item scales with the grid.
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            // The clone is named after its uno, so the item can be found by id through its
            // GameObject name.
            _NewList.name = pair.Value.uno.ToString();

            // Runs for every entry, so every item gets its icon whether or not it is selected or
            // equipped.
            SetWeaponProperty(_NewList, pair.Value);
        }

        // The flag makes the NGUI UIGrid lay out all children again on its next update, including
        // the ones added in this loop.
        GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Method : SetInvenAmuletList
    /// 내용   : 인벤토리 보조무기 리스트 셋팅
    /// </summary>
    public void SetInvenAmuletList()
    {
        // Same flow as the weapon list, driven by the amulet dictionary and the equipped
        // amulet_uno.
        Dictionary<long, IAmuletDTO> _IAmuletDto = InvenAmuletManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IAmuletDTO> pair in _IAmuletDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            // A match selects this amulet; unlike the weapon branch, no skill type is written.
            if(_Equipped.amulet_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;

                // Inventory first, then shop; the shown title on the open screen's amulet slot
                // becomes the amulet's Name.
                if(null != UIManager.Instance.Inven)
                {
                    PathTable.UIPrefabEquipInfomationCreate();
                    UIManager.Instance.Inven.InfoGrid.SetAbilityAmuletInfo();
                    
                    UIManager.Instance.Selectuno = pair.Value.uno;        
                    // Selectuno was already set to this uno before this branch, so this write
                    // leaves it unchanged.
                    UIManager.Instance.Inven.SetEquipTitle(UIManager.Instance.Inven.EquipAmuletSlot, pair.Value.Name);
                }
                else if(null != UIManager.Instance.Shop)
                {
                    PathTable.UIPrefabShopInfomationCreate();
                    UIManager.Instance.Shop.InfoGrid.SetAbilityAmuletInfo();

                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipAmuletSlot, pair.Value.Name);
                }

            }
            // Marks the equipped amulet by dictionary key, the same way the weapon list does.
            if(_Equipped.amulet_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetAmuletProperty(_NewList, pair.Value);
        }

        // Repositions once after the loop, so the grid lays out all new items together.
        GetComponent<UIGrid>().repositionNow = true;

    }

    /// <summary>
    /// Method : SetShopAmuletList
    /// 내용   : 샵 보조무기 리스트 셋팅
    /// </summary>
    public void SetShopAmuletList()
    {
        // Shop form of the amulet list: it reads the same amulet inventory but always fills the
        // shop's info panel.
        Dictionary<long, IAmuletDTO> _IAmuletDto = InvenAmuletManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IAmuletDTO> pair in _IAmuletDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            // UIManager.Instance.Shop is used here without a null check, so this method expects
            // the shop screen to be open when an equipped amulet is in the list.
            if(_Equipped.amulet_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;

                // Shop info creation runs before the shop InfoGrid and the amulet slot title are
                // filled, with Selectuno already set to this amulet.
                PathTable.UIPrefabShopInfomationCreate();
                UIManager.Instance.Shop.InfoGrid.SetAbilityAmuletInfo();

                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipAmuletSlot, pair.Value.Name);
            }
            if(_Equipped.amulet_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetAmuletProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;

    }


    /// <summary>
    /// Method : SetInvenFaceList
    /// 내용   : 인벤토리 마스크 리스트 셋팅
    /// </summary>
    public void SetInvenFaceList()
    {
        // Face list: same flow, with the equipped face_uno deciding selection and marker.
        Dictionary<long, IFaceDTO> _IFaceDto = InvenFaceManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IFaceDTO> pair in _IFaceDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            // Selecting the equipped face writes Selectuno and CurrentSelectEquipObj before either
            // screen's panel is filled.
            if(_Equipped.face_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;
                // Inven takes priority over Shop; the face slot title becomes the face's Name.
                if(null != UIManager.Instance.Inven)
                {
                    PathTable.UIPrefabEquipInfomationCreate();
                    UIManager.Instance.Inven.InfoGrid.SetAbilityFaceInfo();
                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Inven.SetEquipTitle(UIManager.Instance.Inven.EquipFaceSlot, pair.Value.Name);
                }
                else if(null != UIManager.Instance.Shop)
                {
                    PathTable.UIPrefabShopInfomationCreate();
                    UIManager.Instance.Shop.InfoGrid.SetAbilityFaceInfo();
                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipFaceSlot, pair.Value.Name);
                }
                         
            }
            // The equipped face is tracked by its key as EquipmentEquipObj.
            if(_Equipped.face_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetFaceProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Method : SetShopFaceList
    /// 내용   : 샵 마스크 리스트 셋팅
    /// </summary>
    public void SetShopFaceList()
    {
        // Shop form of the face list; it needs UIManager.Instance.Shop set whenever an equipped
        // face is found.
        Dictionary<long, IFaceDTO> _IFaceDto = InvenFaceManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IFaceDTO> pair in _IFaceDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            if(_Equipped.face_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.Selectuno = pair.Value.uno;

                UIManager.Instance.CurrentSelectEquipObj = _NewList;

                // Creates the shop info panel and fills it with face ability info for the selected
                // face.
                PathTable.UIPrefabShopInfomationCreate();
                UIManager.Instance.Shop.InfoGrid.SetAbilityFaceInfo();

                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipFaceSlot, pair.Value.Name);
            }
            if(_Equipped.face_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetFaceProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Method : SetInvenRingList
    /// 내용   : 인벤토리 벨트 리스트 셋팅
    /// </summary>
    public void SetInvenRingList()
    {
        // Ring list: same flow, with the equipped ring_uno deciding selection and marker.
        Dictionary<long, IRingDTO> _IRingDto = InvenRingManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IRingDTO> pair in _IRingDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            // The equipped ring becomes the selected item and Selectuno before the panel calls
            // run.
            if(_Equipped.ring_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;
                UIManager.Instance.Selectuno = pair.Value.uno;
                // When the inventory screen is missing, the shop screen's info panel and ring slot
                // get the ring instead.
                if(null != UIManager.Instance.Inven)
                {
                    PathTable.UIPrefabEquipInfomationCreate();
                    UIManager.Instance.Inven.InfoGrid.SetAbilityRingInfo();
                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Inven.SetEquipTitle(UIManager.Instance.Inven.EquipRingSlot, pair.Value.Name);
                }
                else if(null != UIManager.Instance.Shop)
                {
                    PathTable.UIPrefabShopInfomationCreate();
                    UIManager.Instance.Shop.InfoGrid.SetAbilityRingInfo();
                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipRingSlot, pair.Value.Name);
                }
            }
            if(_Equipped.ring_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            // Gives the ring's icon to every list item, matched or not.
            SetRingProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Method : SetShopRingList
    /// 내용   : 샵 벨트 리스트 셋팅
    /// </summary>
    public void SetShopRingList()
    {
        // Shop form of the ring list, reading the same ring inventory.
        Dictionary<long, IRingDTO> _IRingDto = InvenRingManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IRingDTO> pair in _IRingDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            if(_Equipped.ring_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;
                UIManager.Instance.Selectuno = pair.Value.uno;

                // No screen check here: the shop's info and ring slot are filled directly, so Shop
                // must be set.
                PathTable.UIPrefabShopInfomationCreate();
                UIManager.Instance.Shop.InfoGrid.SetAbilityRingInfo();

                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipRingSlot, pair.Value.Name);
            }
            if(_Equipped.ring_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetRingProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;
    }


    /// <summary>
    /// Method : SetInvenArmorList
    /// 내용   : 인벤토리 갑옷 리스트 셋팅
    /// </summary>
    public void SetInvenArmorList()
    {
        // Armor list: same flow, with the equipped armor_uno deciding selection and marker.
        Dictionary<long, IArmorDTO> _IArmorDto = InvenArmorManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IArmorDTO> pair in _IArmorDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            // Selects the equipped armor; the info panel and slot title follow for whichever
            // screen is open.
            if(_Equipped.armor_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;
                UIManager.Instance.Selectuno = pair.Value.uno;

                if(null != UIManager.Instance.Inven)
                {
                    PathTable.UIPrefabEquipInfomationCreate();
                    UIManager.Instance.Inven.InfoGrid.SetAbilityArmorInfo();
                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Inven.SetEquipTitle(UIManager.Instance.Inven.EquipArmorSlot, pair.Value.Name);
                }
                else if(null != UIManager.Instance.Shop)
                {
                    PathTable.UIPrefabShopInfomationCreate();
                    UIManager.Instance.Shop.InfoGrid.SetAbilityArmorInfo();
                    UIManager.Instance.Selectuno = pair.Value.uno;
                    UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipArmorSlot, pair.Value.Name);
                }

            }
            // Marks the equipped armor by key and stores it as EquipmentEquipObj.
            if(_Equipped.armor_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetArmorProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Method : SetShopArmorList
    /// 내용   : 샵 갑옷 리스트 셋팅
    /// </summary>
    public void SetShopArmorList()
    {
        // Shop form of the armor list; like the other shop lists, it uses UIManager.Instance.Shop
        // without a check.
        Dictionary<long, IArmorDTO> _IArmorDto = InvenArmorManager._getList();

        Dictionary<int, IEquipDTO> _IEquipDto = InvenEquipmentManager._getList();
        IEquipDTO _Equipped = InvenEquipmentManager._getOne(_IEquipDto, 0);

        foreach(KeyValuePair<long, IArmorDTO> pair in _IArmorDto)
        {
            GameObject _NewList = Instantiate(item, new Vector3(-145, 240, 0), Quaternion.identity) as GameObject;
            
            if(_Equipped.armor_uno == pair.Value.uno)
            {
                _NewList.GetComponent<UIToggle>().startsActive = true;
                UIManager.Instance.CurrentSelectEquipObj = _NewList;
                UIManager.Instance.Selectuno = pair.Value.uno;

                // Shop info creation and armor ability info run in that order, then the armor slot
                // title is set.
                PathTable.UIPrefabShopInfomationCreate();
                UIManager.Instance.Shop.InfoGrid.SetAbilityArmorInfo();

                UIManager.Instance.Selectuno = pair.Value.uno;
                UIManager.Instance.Shop.SetEquipTitle(UIManager.Instance.Shop.EquipArmorSlot, pair.Value.Name);

            }
            if(_Equipped.armor_uno == pair.Key)
            {
                _NewList.GetComponent<UIProperty>().EtcSprite.enabled = true;
                UIManager.Instance.EquipmentEquipObj = _NewList;
            }
            _NewList.transform.parent = this.transform;
            _NewList.transform.localScale = _NewList.transform.lossyScale;
            _NewList.name = pair.Value.uno.ToString();

            SetArmorProperty(_NewList, pair.Value);
        }

        GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Icon helpers share one pattern: get the item's UIProperty, set the kind's atlas from
    /// GameManager, then set the sprite name from the DTO's Icon.
    /// </summary>
    private void SetRingProperty(GameObject _Go, IRingDTO _IringDto)
    {    
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        // The atlas is assigned before spriteName, so the name is looked up in the ring atlas and
        // not in an atlas left from another kind.
        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipRingAtlas;
        _Property.IconSprite.spriteName = _IringDto.Icon;
    }

    
   /// <summary>
   /// Amulet icon: amulet atlas, then the amulet DTO's Icon as sprite name.
   /// </summary>
   private void SetAmuletProperty(GameObject _Go, IAmuletDTO _IamuletDto)
    {    
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipAmuletAtlas;
        _Property.IconSprite.spriteName = _IamuletDto.Icon;
    }

    /// <summary>
    /// Face icon: face atlas, then the face DTO's Icon.
    /// </summary>
    private void SetFaceProperty(GameObject _Go, IFaceDTO _IfaceDto)
    {    
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipFaceAtlas;
        _Property.IconSprite.spriteName = _IfaceDto.Icon;
    }

    /// <summary>
    /// Armor icon: armor atlas, then the armor DTO's Icon.
    /// </summary>
    private void SetArmorProperty(GameObject _Go, IArmorDTO _IarmorDto)
    {    
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipArmorAtlas;
        _Property.IconSprite.spriteName = _IarmorDto.Icon;
    }
    
    /// <summary>
    /// Weapon icon: weapon atlas, then the weapon DTO's Icon; the weapon list also uses it on the
    /// info panel's UIProperty.
    /// </summary>
    private void SetWeaponProperty(GameObject _Go, IWeaponDTO _IweaponDto)
    {    
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipWeaponAtlas;
        _Property.IconSprite.spriteName = _IweaponDto.Icon;
    }

    /// <summary>
    /// Shop item helpers work from a ShopItemDTO instead of an inventory DTO and also write the
    /// item name into the IconLevel label.
    /// </summary>
    private void ShopWeaponproperty(GameObject _Go, ShopItemDTO _ShopItemdto)
    {   
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipWeaponAtlas;
        // The label named IconLevel is given the item's name here, not a level.
        _Property.IconLevel.text = _ShopItemdto.ItemName;

        // The sprite name comes from ItemIcon and is set after the atlas, as in the inventory
        // helpers.
        _Property.IconSprite.spriteName = _ShopItemdto.ItemIcon;
    }

    /// <summary>
    /// Amulet atlas, with the shop item's name and icon.
    /// </summary>
    private void ShopAmuletproperty(GameObject _Go, ShopItemDTO _ShopItemdto)
    {   
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipAmuletAtlas;
        _Property.IconLevel.text = _ShopItemdto.ItemName;

        _Property.IconSprite.spriteName = _ShopItemdto.ItemIcon;
    }

    /// <summary>
    /// Face atlas, with the shop item's name and icon.
    /// </summary>
    private void ShopFaceproperty(GameObject _Go, ShopItemDTO _ShopItemdto)
    {   
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipFaceAtlas;
        _Property.IconLevel.text = _ShopItemdto.ItemName;

        _Property.IconSprite.spriteName = _ShopItemdto.ItemIcon;
    }

    /// <summary>
    /// Ring atlas, with the shop item's name and icon.
    /// </summary>
    private void ShopRingproperty(GameObject _Go, ShopItemDTO _ShopItemdto)
    {   
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipRingAtlas;
        _Property.IconLevel.text = _ShopItemdto.ItemName;

        _Property.IconSprite.spriteName = _ShopItemdto.ItemIcon;
    }

    /// <summary>
    /// Armor atlas, with the shop item's name and icon.
    /// </summary>
    private void ShopArmorproperty(GameObject _Go, ShopItemDTO _ShopItemdto)
    {   
        UIProperty _Property = _Go.GetComponent<UIProperty>();

        _Property.IconSprite.GetComponent<UISprite>().atlas = GameManager.Instance.EquipArmorAtlas;
        _Property.IconLevel.text = _ShopItemdto.ItemName;

        _Property.IconSprite.spriteName = _ShopItemdto.ItemIcon;
    }
}
