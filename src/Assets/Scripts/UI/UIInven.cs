/*
 * Drives the equipment inventory screen. It paints the five equipped-slot icons, opens a list for
 * one item type, sells the selected item for gold, equips it, and steps the inventory part of the
 * tutorial. Every action works on the item held in UIManager.Instance.CurrentSelectEquipObj: its
 * GameObject name is parsed as the item's numeric id, and its icon atlas name decides the item
 * type. Equipping writes the id into equipment record 0 through
 * InvenEquipmentManager._changeEquip, then updates the slot sprite, the player model and the
 * equipped marker, in that order. SelectEquipmentEquip is the public entry point that dispatches
 * to the private ChangeEquip methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInven : MonoBehaviour
{
    public GameObject EquipInven;

    [HideInInspector]
    public GameObject InfoPanel;
    [HideInInspector]
    public UILabel InfoEquipName;
    [HideInInspector]
    public UISprite InfoEquipTexture;
    [HideInInspector]
    public OptionGrid InfoGrid;

    [HideInInspector]
    public EquipGrid EquipmentGrid;

    public UISprite EquipWeaponSlot;
    public UISprite EquipAmuletSlot;
    public UISprite EquipFaceSlot;
    public UISprite EquipRingSlot;
    public UISprite EquipArmorSlot;
    public GameObject EquipBtnPanel;

    public GameObject PriceBtn;
    public GameObject BG;
    public GameObject Btns;

    public GameObject TutorialEquipBtn;

    public BoxCollider WeaponSlot;
    public BoxCollider ArmorSlot;

    private void Start()
    {
    }
    /// <summary>
    /// Reads equipment record 0 and looks up each equipped piece by its id in the matching
    /// inventory dictionary. A lookup that returns null leaves that slot's sprite as it was instead
    /// of clearing it, so an empty slot keeps whatever icon it showed before.
    /// </summary>
    public void SetEquipSlot()
    {
        //장비 슬롯들
        Dictionary<long, IWeaponDTO> weaponList = InvenWeaponManager._getList();
        Dictionary<long, IArmorDTO> armorList = InvenArmorManager._getList();
        Dictionary<long, IFaceDTO> faceList = InvenFaceManager._getList();
        Dictionary<long, IAmuletDTO> amuletList = InvenAmuletManager._getList();
        Dictionary<long, IRingDTO> ringList = InvenRingManager._getList();
        Dictionary<int, IEquipDTO> equipList = InvenEquipmentManager._getList();

        IEquipDTO equipment = InvenEquipmentManager._getOne(equipList, 0);
        IWeaponDTO weapon = InvenWeaponManager._getOne(weaponList, equipment.weapon_a_uno);
        IArmorDTO armor = InvenArmorManager._getOne(armorList, equipment.armor_uno);
        IFaceDTO face = InvenFaceManager._getOne(faceList, equipment.face_uno);
        IAmuletDTO amulet = InvenAmuletManager._getOne(amuletList, equipment.amulet_uno);
        IRingDTO ring = InvenRingManager._getOne(ringList, equipment.ring_uno);

        if( null != weapon ) EquipWeaponSlot.spriteName = weapon.Icon;
        if( null != face ) EquipFaceSlot.spriteName = face.Icon;
        if( null != armor ) EquipArmorSlot.spriteName = armor.Icon;
        if(null != amulet) EquipAmuletSlot.spriteName = amulet.Icon;
        if(null != ring) EquipRingSlot.spriteName = ring.Icon;
    }
    /// <summary>
    /// Copies both the atlas and the sprite name from the selected item's icon, because an NGUI
    /// sprite name is resolved inside its atlas and different item types use different atlases. The
    /// level label receives the given title text.
    /// </summary>
    public void SetInfoTitle(string _TitleName)
    {
        UIProperty _IProperty = InfoPanel.GetComponentInChildren<UIProperty>();

        _IProperty.IconSprite.atlas = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.atlas;
        _IProperty.IconSprite.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.spriteName;
        _IProperty.IconLevel.text = _TitleName;
    }
    /// <summary>
    /// Works like SetInfoTitle, but the icon comes from the given sprite, such as one of the
    /// equipped-slot sprites, instead of the current selection.
    /// </summary>
    public void SetEquipTitle(UISprite _UiSprite, string _TitleName)
    {
        UIProperty _IProperty = InfoPanel.GetComponentInChildren<UIProperty>();

        _IProperty.IconSprite.atlas = _UiSprite.atlas;
        _IProperty.IconSprite.spriteName = _UiSprite.spriteName;
        _IProperty.IconLevel.text = _TitleName;
    }

    /// <summary>
    /// Each of the five list-opening methods follows the same order: it hides the equip button
    /// panel, recreates the equipment list panel, then fills its grid with one item type.
    /// </summary>
    public void WeaponInven()
    {
        //장착중인 장비 선택해도 버튼 나오는거 방지
        if (EquipBtnPanel.activeInHierarchy)
        {
            EquipBtnPanel.SetActive(false);
        }

        PathTable.UIPrefabEquipmentListPanelCreate();
        UIManager.Instance.Inven.EquipmentGrid.SetInvenWeaponList();
    }
    public void AmuletInven()
    {
        //장착중인 장비 선택해도 버튼 나오는거 방지
        if (EquipBtnPanel.activeInHierarchy)
        {
            EquipBtnPanel.SetActive(false);
        }

        PathTable.UIPrefabEquipmentListPanelCreate();
        UIManager.Instance.Inven.EquipmentGrid.SetInvenAmuletList();
    }
    public void FaceInven()
    {
        //장착중인 장비 선택해도 버튼 나오는거 방지
        if (EquipBtnPanel.activeInHierarchy)
        {
            EquipBtnPanel.SetActive(false);
        }

        PathTable.UIPrefabEquipmentListPanelCreate();
        UIManager.Instance.Inven.EquipmentGrid.SetInvenFaceList();
    }
    public void RingInven()
    {
        //장착중인 장비 선택해도 버튼 나오는거 방지
        if (EquipBtnPanel.activeInHierarchy)
        {
            EquipBtnPanel.SetActive(false);
        }

        PathTable.UIPrefabEquipmentListPanelCreate();
        UIManager.Instance.Inven.EquipmentGrid.SetInvenRingList();
    }
    public void ArmorInven()
    {
        //장착중인 장비 선택해도 버튼 나오는거 방지
        if (EquipBtnPanel.activeInHierarchy)
        {
            EquipBtnPanel.SetActive(false);
        }
        PathTable.UIPrefabEquipmentListPanelCreate();
        UIManager.Instance.Inven.EquipmentGrid.SetInvenArmorList();

        // At tutorial step 4007 the shared tutorial arrow is reparented under this inventory and
        // its transform is reset. Its child tween is set to slide between x 250 and x 290 at y
        // 230, a 40-unit horizontal movement.
        if (GameManager.Instance.playerActor.Profile.tutorial == 4007)
        {
            UIManager.Instance.TutorialArrow.transform.parent = transform;
            UIManager.Instance.TutorialArrow.transform.localPosition = Vector3.zero;
            UIManager.Instance.TutorialArrow.transform.GetChild(0).localRotation = Quaternion.identity;
            UIManager.Instance.TutorialArrow.transform.localScale = Vector3.one;
            UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().from = new Vector3(250, 230, 0);
            UIManager.Instance.TutorialArrow.transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(290, 230, 0);
        }
    }

    /// <summary>
    /// Only shows the price button; the sale itself happens in SellEquipment.
    /// </summary>
    public void ActiveSellBtn()
    {
        PriceBtn.SetActive(true);
    }

    //골드 판매
    public void SellEquipment()
    {
        // The atlas name picks the item type, tested in the order Weapon, Amulet, Face, Ring,
        // Armor, so the first matching substring wins. The selected object's name must parse as a
        // long, or long.Parse throws FormatException before anything is sold.
        UIProperty _Property = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>();

        if (_Property.IconSprite.atlas.name.Contains("Weapon"))
        {
            Dictionary<long, IWeaponDTO> weaponList = InvenWeaponManager._getList();
            // On a successful sale the price button and the equip button panel are hidden, and the
            // list panel is rebuilt with the remaining items of the same type. When the sale
            // fails, the list stays as it is.
            if (InvenWeaponManager._Sell(weaponList, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name)))
            {
                PriceBtn.SetActive(false);
                EquipBtnPanel.SetActive(false);
                PathTable.UIPrefabEquipmentListPanelCreate();
                UIManager.Instance.Inven.EquipmentGrid.SetInvenWeaponList();
            }
        }
        else if (_Property.IconSprite.atlas.name.Contains("Amulet"))
        {
            Dictionary<long, IAmuletDTO> amuletList = InvenAmuletManager._getList();
            if (InvenAmuletManager._Sell(amuletList, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name)))
            {
                PriceBtn.SetActive(false);
                EquipBtnPanel.SetActive(false);
                PathTable.UIPrefabEquipmentListPanelCreate();
                UIManager.Instance.Inven.EquipmentGrid.SetInvenAmuletList();
            }
        }
        else if (_Property.IconSprite.atlas.name.Contains("Face"))
        {
            Dictionary<long, IFaceDTO> faceList = InvenFaceManager._getList();
            if (InvenFaceManager._Sell(faceList, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name)))
            {
                PriceBtn.SetActive(false);
                EquipBtnPanel.SetActive(false);
                PathTable.UIPrefabEquipmentListPanelCreate();
                UIManager.Instance.Inven.EquipmentGrid.SetInvenFaceList();
            }
        }
        else if (_Property.IconSprite.atlas.name.Contains("Ring"))
        {
            Dictionary<long, IRingDTO> ringList = InvenRingManager._getList();
            if (InvenRingManager._Sell(ringList, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name)))
            {
                PriceBtn.SetActive(false);
                EquipBtnPanel.SetActive(false);
                PathTable.UIPrefabEquipmentListPanelCreate();
                UIManager.Instance.Inven.EquipmentGrid.SetInvenRingList();
            }
        }
        else if (_Property.IconSprite.atlas.name.Contains("Armor"))
        {
            Dictionary<long, IArmorDTO> armorList = InvenArmorManager._getList();
            if (InvenArmorManager._Sell(armorList, long.Parse(UIManager.Instance.CurrentSelectEquipObj.name)))
            {
                PriceBtn.SetActive(false);
                EquipBtnPanel.SetActive(false);
                PathTable.UIPrefabEquipmentListPanelCreate();
                UIManager.Instance.Inven.EquipmentGrid.SetInvenArmorList();
            }
        }
        // Runs whether or not a sale happened, including when the atlas name matched no type, so
        // the gold label always shows the profile's current gold afterwards. SendMessage reaches
        // UIManager.CreateGoldItem, and DontRequireReceiver keeps it from raising an error when no
        // receiver exists.
        UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
        UIManager.Instance.SendMessage("CreateGoldItem", SendMessageOptions.DontRequireReceiver);
    }
   
    //슬롯 선택시
    public void SelectEquipmentEquip()
    {
        // The tutorial checks run before the equip. Because of the else-if, one call advances at
        // most one step: 4006 goes to 4007, and only a later call made at 4007 goes to 4008.
        UIProperty _Property = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>();

        if (GameManager.Instance.playerActor.Profile.tutorial == 4006)
        {
            // Turns off the BoxCollider of every child under EquipInven's first child. Each child
            // must carry a BoxCollider, otherwise GetComponent returns null and the loop throws.
            for (int i = 0; i < EquipInven.transform.GetChild(0).childCount; i++)
            {
                EquipInven.transform.GetChild(0).GetChild(i).GetComponent<BoxCollider>().enabled = false;
            }
            GameManager.Instance.playerActor.Profile.tutorial = 4007;
            GameManager.Instance.DataTutorial._set(4009);
            UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
            UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
            SetTutorialSlotCollider("Armor");
            InvenProfileManager._updateTutorial(GameManager.Instance.playerActor.Profile, 4007);//업데이트
        }
        else if (GameManager.Instance.playerActor.Profile.tutorial == 4007)
        {
            // Unity's Destroy is deferred to the end of the frame, so the type dispatch below
            // still runs on this inventory during the same call.
            Destroy(UIManager.Instance.Inven.gameObject);
            Destroy(UIManager.Instance.Tutorial.Inven);
            GameManager.Instance.playerActor.Profile.tutorial = 4008;
            UIManager.Instance.Controller.GetComponent<UIControl>().SetAttackControl(true);
            UIManager.Instance.Controller.GetComponent<UIControl>().Wealth.SetActive(true);
            GameManager.Instance.DataTutorial._set(4012);
            UIManager.Instance.Tutorial.TutorialDialog.SetActive(true);
            UIManager.Instance.Tutorial.DiaryChatSplit(GameManager.Instance.DataTutorial.Value);
            InvenProfileManager._updateTutorial(GameManager.Instance.playerActor.Profile, 4008);//업데이트
        }

        // Uses the same atlas-name dispatch as SellEquipment. A name that matches none of the five
        // types equips nothing, but the button panel is still hidden and RefrashGauge still runs.
        if (_Property.IconSprite.atlas.name.Contains("Weapon"))
        {
            ChangeEquipWeapon();
        }
        else if (_Property.IconSprite.atlas.name.Contains("Amulet"))
        {
            ChangeEquipAmulet();
        }
        else if (_Property.IconSprite.atlas.name.Contains("Face"))
        {
            ChangeEquipFace();
        }
        else if (_Property.IconSprite.atlas.name.Contains("Ring"))
        {
            ChangeEquipRing();
        }
        else if (_Property.IconSprite.atlas.name.Contains("Armor"))
        {
            ChangeEquipArmor();
        }

        EquipBtnPanel.SetActive(false);
        InGameManager.Instance.playerActor.RefrashGauge();
    }

    /// <summary>
    /// Each ChangeEquip method follows the same order: record the selected id and its
    /// SelectEquipType (weapon 0, face 1, armor 2, amulet 3, ring 4), write the id into equipment
    /// record 0, copy the icon to the slot, then move the equipped marker. The weapon, face and
    /// armor variants also reload the item to update the player model.
    /// </summary>
    private void ChangeEquipWeapon()
    {
        UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
        UIManager.Instance.SelectEquipType = 0;

        IEquipDTO equipment = InvenEquipmentManager._getOne(InGameManager.Instance.playerActor.IequipList, 0);//앱층식 리턴이라 지역변수로함
        // _changeEquip returns the updated record. The reassignment matters because
        // equipment.weapon_a_uno is read from that returned value below.
        equipment = InvenEquipmentManager._changeEquip(equipment, "weapon", UIManager.Instance.Selectuno);

        EquipWeaponSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;

        //장착데이터 로드
        Dictionary<long, IWeaponDTO> weaponList = InvenWeaponManager._getList();
        // weapon is used without a null check, so the id just written must exist in the weapon
        // dictionary or the calls that follow throw.
        IWeaponDTO weapon = InvenWeaponManager._getOne(weaponList, equipment.weapon_a_uno);
        PathTable.ChangeWeapon(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>(), weapon);
        // Skill_Style is cast straight to E_SKILL_STYLE. The skill animation clip is swapped by
        // ref into the actor's SkillAnimation field, and the effect prefab is reset from the same
        // weapon.
        GameManager.Instance.playerActor.ESkillStyle = (Gloval.E_SKILL_STYLE)weapon.Skill_Style;
        PathTable.GetWeaponAniClip(InGameManager.Instance.playerActor, ref InGameManager.Instance.playerActor.SkillAnimation, weapon.Skill_Ani);
        InGameManager.Instance.playerActor.SetEffectPrafb(weapon);

        // EquipmentEquipObj is the list entry whose EtcSprite marks it as equipped, and a single
        // object is shared by all five ChangeEquip methods. The previous entry's marker is turned
        // off before the new one is turned on; the field is null until the first equip.
        if (null != UIManager.Instance.EquipmentEquipObj)
        {
            UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
        }
        UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;

        UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
    }
    /// <summary>
    /// Unlike the weapon, face and armor variants, this method changes no model data; only the id,
    /// the slot icon and the marker are updated. ChangeEquipRing follows the same pattern.
    /// </summary>
    private void ChangeEquipAmulet()
    {
        UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
        UIManager.Instance.SelectEquipType = 3;

        IEquipDTO equipment = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);//앱층식 리턴이라 지역변수로함
        equipment = InvenEquipmentManager._changeEquip(equipment, "amulet", UIManager.Instance.Selectuno);

        EquipAmuletSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;

        if (null != UIManager.Instance.EquipmentEquipObj)
        {
            UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
        }
        UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;

        UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
    }
    private void ChangeEquipFace()
    {
        UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);

        IEquipDTO equipment = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);//앱층식 리턴이라 지역변수로함
        equipment = InvenEquipmentManager._changeEquip(equipment, "face", UIManager.Instance.Selectuno);

        EquipFaceSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;

        //장착데이터 로드
        Dictionary<long, IFaceDTO> faceList = InvenFaceManager._getList();
        IFaceDTO face = InvenFaceManager._getOne(faceList, equipment.face_uno);
        // face.Prefab is applied to the model's EquipFace through PathTable.ChangeFaceSkinMesh.
        // face is not null-checked, so the id must exist in the face dictionary.
        PathTable.ChangeFaceSkinMesh(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>().EquipFace, face.Prefab);

        UIManager.Instance.SelectEquipType = 1;

        if (null != UIManager.Instance.EquipmentEquipObj)
        {
            UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
        }
        UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;

        UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
    }
    private void ChangeEquipRing()
    {
        UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
        UIManager.Instance.SelectEquipType = 4;

        IEquipDTO equipment = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);//앱층식 리턴이라 지역변수로함
        equipment = InvenEquipmentManager._changeEquip(equipment, "ring", UIManager.Instance.Selectuno);

        EquipRingSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;

        if (null != UIManager.Instance.EquipmentEquipObj)
        {
            UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
        }
        UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;

        UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
    }
    private void ChangeEquipArmor()
    {
        UIManager.Instance.Selectuno = long.Parse(UIManager.Instance.CurrentSelectEquipObj.name);
        UIManager.Instance.SelectEquipType = 2;

        IEquipDTO equipment = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);//앱층식 리턴이라 지역변수로함
        equipment = InvenEquipmentManager._changeEquip(equipment, "armor", UIManager.Instance.Selectuno);

        EquipArmorSlot.spriteName = UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;

        //장착데이터 로드
        Dictionary<long, IArmorDTO> armorList = InvenArmorManager._getList();
        IArmorDTO armor = InvenArmorManager._getOne(armorList, equipment.armor_uno);
        // The armor prefab is applied to the model's EquipArmor with the extra flag set to true.
        // armor is not null-checked, so the id must exist in the armor dictionary.
        PathTable.ChangeArmorSkinMesh(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>().EquipArmor, armor.Prefab, true);
        UIManager.Instance.SelectEquipType = 2;
        if (null != UIManager.Instance.EquipmentEquipObj)
        {
            UIManager.Instance.EquipmentEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = false;
        }
        UIManager.Instance.CurrentSelectEquipObj.GetComponent<UIProperty>().EtcSprite.enabled = true;

        UIManager.Instance.EquipmentEquipObj = UIManager.Instance.CurrentSelectEquipObj;
    }

    /// <summary>
    /// Used by the tutorial to narrow which colliders under the EquipPanel child respond. "Weapon"
    /// disables every BoxCollider there, "Armor" disables every collider whose name lacks "Armor",
    /// and any other name changes nothing. transform.FindChild must find a child named EquipPanel,
    /// or the call on its result throws.
    /// </summary>
    public void SetTutorialSlotCollider(string _Name)
    {
        BoxCollider[] colliders = transform.FindChild("EquipPanel").GetComponentsInChildren<BoxCollider>();
        switch (_Name)
        {
            case "Weapon":
                for(int i = 0 ; i < colliders.Length ; ++i )
                {
                    colliders[i].enabled = false;
                }
                break;
            case "Armor":
                for(int i = 0 ; i < colliders.Length; ++i)
                {
                    // A matching collider is not itself changed here. The serialized ArmorSlot is
                    // enabled instead, once for each match.
                    if( colliders[i].name.Contains(_Name) )
                    {
                        ArmorSlot.enabled = true;
                    }
                    else
                    {
                        colliders[i].enabled = false;
                    }
                }
                break;
            default:
                break;
        }
    }
}
