/*
 * Handles a press on an inventory slot. When the slot's toggle is on, it equips the slot's item:
 * it swaps icon and object name with the matching equipped slot, updates the equip record and the
 * player's model, then recomputes hero stats. When the toggle is off, it only records the
 * selection. The item kind comes from the icon atlas name, and the item id from the slot object's
 * name, which must parse as a long. Results are written to the shared UIManager fields Selectuno,
 * SelectEquipType and CurrentSelectEquipObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenSwitchButton : MonoBehaviour
{
    /// <summary>
    /// Id of the item last equipped from this slot, parsed from the object name before the name
    /// swap.
    /// </summary>
    long uno;

    public void EquipChange()
    {
        // GetComponentInChildren also searches this object itself, so the toggle may sit on the
        // slot or on a child.
        if (GetComponentInChildren<UIToggle>().value == true)//true면                             
        {
            // The atlas name is tested in the order Weapon, Face, Armor, so an atlas name
            // containing both "Weapon" and "Face" takes the weapon branch; SelectEquipType becomes
            // 0, 1 or 2 respectively.
            UIManager.Instance.CurrentSelectEquipObj = gameObject;
            //--------------------------------------------
            // 무기일때
            //--------------------------------------------
            if (GetComponent<UIProperty>().IconSprite.atlas.name.Contains("Weapon"))
            {
                // Parsed before the name swap below, so uno still holds the id of the item being
                // equipped after this slot takes the old weapon's name.
                UIManager.Instance.Selectuno = uno = long.Parse(gameObject.name); // 해당 슬롯 Uno
                UIManager.Instance.SelectEquipType = 0;
                // The player's equip record is fetched with index 0; each _changeEquip call
                // returns the record that replaces the cached one.
                IEquipDTO equipdtoCache = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
                                                         
                equipdtoCache = InvenEquipmentManager._changeEquip(equipdtoCache, "weapon", uno);
                //장착한 무기, 타겟 무기 스위치
                string targetSprite = GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
                // This slot takes the equipped slot's sprite and name, and the equipped slot takes
                // this slot's; since names hold ids, each icon keeps the id of its own item.
                string targetName = gameObject.name;
                GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName = UIManager.Instance.InvenEquipObjs.CurrentWeapon.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
                UIManager.Instance.InvenEquipObjs.CurrentWeapon.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName = targetSprite;
                gameObject.name = UIManager.Instance.InvenEquipObjs.CurrentWeapon.name;
                UIManager.Instance.InvenEquipObjs.CurrentWeapon.name = targetName;


                // weapon_a is then set to the same id, and the weapon data found through
                // weapon_a_uno drives the model weapon, skill style, skill clips and effect
                // prefab.
                equipdtoCache = InvenEquipmentManager._changeEquip(equipdtoCache, "weapon_a", uno);
                Dictionary<long, IWeaponDTO> weaponIDicCache = InvenWeaponManager._getList();
                IWeaponDTO weaponidtoCache = InvenWeaponManager._getOne(weaponIDicCache, equipdtoCache.weapon_a_uno);

                PathTable.ChangeWeapon(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>(), weaponidtoCache);
                GameManager.Instance.playerActor.ESkillStyle = (Gloval.E_SKILL_STYLE)weaponidtoCache.Skill_Style;
                PathTable.GetWeaponAniClip(GameManager.Instance.playerActor, ref GameManager.Instance.playerActor.SkillAnimation, weaponidtoCache.Skill_Ani);
                GameManager.Instance.playerActor.SetEffectPrafb(weaponidtoCache);
                UIManager.Instance.SelectEquipType = 0;
            }
            //--------------------------------------------
            // 얼굴일때
            //--------------------------------------------
            else if (GetComponent<UIProperty>().IconSprite.atlas.name.Contains("Face"))
            {
                // In the face and armor branches the toggle is cleared at the start, and again
                // after the stats update.
                GetComponent<UIToggle>().Set(false);
                
                UIManager.Instance.Selectuno = uno = long.Parse(gameObject.name); // 해당 슬롯 Uno
                UIManager.Instance.SelectEquipType = 1;
                IEquipDTO equipdtoCache = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
                
                equipdtoCache = InvenEquipmentManager._changeEquip(equipdtoCache, "face", uno);
                string targetSprite = GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
                string targetName = gameObject.name;
                GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName = UIManager.Instance.InvenEquipObjs.CurrentFace.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
                gameObject.name = UIManager.Instance.InvenEquipObjs.CurrentFace.name;
                UIManager.Instance.InvenEquipObjs.CurrentFace.name = targetName;
                UIManager.Instance.InvenEquipObjs.CurrentFace.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName = targetSprite;


                equipdtoCache = InvenEquipmentManager._changeEquip(equipdtoCache, "face", uno);
                Dictionary<long, IFaceDTO> faceIDicCache = InvenFaceManager._getList();
                IFaceDTO faceidtoCache = InvenFaceManager._getOne(faceIDicCache, equipdtoCache.face_uno);
                // The face mesh is replaced with the prefab of the face found through face_uno in
                // the updated record.
                PathTable.ChangeFaceSkinMesh(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>().EquipFace, faceidtoCache.Prefab);
                
                UIManager.Instance.SelectEquipType = 1;
               
            }
            //--------------------------------------------
            // 갑옷일때
            //--------------------------------------------
            else if(GetComponent<UIProperty>().IconSprite.atlas.name.Contains("Armor"))
            {
                GetComponent<UIToggle>().Set(false);
                UIManager.Instance.Selectuno = uno = long.Parse(gameObject.name); // 해당 슬롯 Uno
                UIManager.Instance.SelectEquipType = 2;
                IEquipDTO equipdtoCache = InvenEquipmentManager._getOne(GameManager.Instance.playerActor.IequipList, 0);
                equipdtoCache = InvenEquipmentManager._changeEquip(equipdtoCache, "armor", uno);
                string targetSprite = GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
                string targetName = gameObject.name;
                GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName = UIManager.Instance.InvenEquipObjs.CurrentArmor.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName;
                gameObject.name = UIManager.Instance.InvenEquipObjs.CurrentArmor.name;
                UIManager.Instance.InvenEquipObjs.CurrentArmor.name = targetName;
                UIManager.Instance.InvenEquipObjs.CurrentArmor.GetComponent<UIProperty>().IconSprite.GetComponent<UISprite>().spriteName = targetSprite;
                equipdtoCache = InvenEquipmentManager._changeEquip(equipdtoCache, "armor", uno);
                Dictionary<long, IArmorDTO> armorIDicCache = InvenArmorManager._getList();
                IArmorDTO armoridtoCache = InvenArmorManager._getOne(armorIDicCache, equipdtoCache.armor_uno);
                // The armor mesh is replaced from the prefab found through armor_uno, with true
                // passed to ChangeArmorSkinMesh.
                PathTable.ChangeArmorSkinMesh(GameManager.Instance.playerActor.Model.GetComponent<AnimationEvent>().EquipArmor, armoridtoCache.Prefab, true);
                UIManager.Instance.SelectEquipType = 2;
            }
            // Runs after every equip branch, and also when the atlas name matches none of them; in
            // that case no selection field is written.
            GameManager.Instance.playerActor.Hstatsdto = HeroStatsManager._Init();
            // Turning the toggle off leaves the slot unselected once the swap is done.
            GetComponent<UIToggle>().Set(false);
        }
        else//default
        {
            // With the toggle off, only the selection is recorded; for example, an atlas named
            // with "Face" gives type 1, and any atlas without "Weapon" or "Face" gives 2.
            UIManager.Instance.Selectuno = long.Parse(gameObject.name); // 해당 슬롯 Uno
            if (GetComponent<UIProperty>().IconSprite.atlas.name.Contains("Weapon")) { UIManager.Instance.SelectEquipType = 0; }
            else if (GetComponent<UIProperty>().IconSprite.atlas.name.Contains("Face")) { UIManager.Instance.SelectEquipType = 1; }
            else { UIManager.Instance.SelectEquipType = 2; }
        }
    }
}
