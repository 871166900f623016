/*
 * Keeps the equipped uno of each slot (weapon, face, armor, amulet, ring) as IEquipDTO rows parsed
 * from the saved "Iequip" list, and _Init must run first. Every change method edits a record,
 * saves it through SaveLoader and then swaps it into slot 0 of the static dtoList. The default
 * setups ask the other inventory managers for their first owned item, so those managers need their
 * own _Init beforehand.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenEquipmentManager
{
    /// <summary>
    /// Keyed by row position, not by uno; slot 0 is the record that the change methods rewrite.
    /// </summary>
    public static Dictionary<int, IEquipDTO>    dtoList;

    public static List<string> LocalList;
    // 메모리에 저장 관련 / s
    // 불러온 데이터를 가지고 있는 변수 setter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)

    public static void _Init()
    {
        dtoList = new Dictionary<int, IEquipDTO>();

        Dictionary<string, List<string>> _LocalList = DataLoader.getInvenDoc();
        // If the "Iequip" entry is missing, TryGetValue leaves LocalList null and LocalList.Count
        // in the loop throws.
        _LocalList.TryGetValue("Iequip", out LocalList);

        for (int i = 0; i < LocalList.Count; i++)
        {
            IEquipDTO data = new IEquipDTO();

            // Each row needs at least five pipe-separated numbers in the order weapon, face,
            // armor, amulet, ring; fewer parts or non-numeric text throws.
            string[] str = LocalList[i].Split('|');

            data.weapon_a_uno =long.Parse(str[0]);
            data.face_uno =      long.Parse(str[1]);
            data.armor_uno =     long.Parse(str[2]);
            data.amulet_uno =    long.Parse(str[3]);
            data.ring_uno =      long.Parse(str[4]);

            dtoList.Add(i, data);
        }
    }

    // 불러온 데이터를 가지고 있는 변수 getter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)
    public static Dictionary<int, IEquipDTO> _getList()
    {
        return dtoList;
    }

    // 한개 읽어오기 
    public static IEquipDTO _getOne(Dictionary<int, IEquipDTO> dtoList, int key)
    {
        IEquipDTO dto = new IEquipDTO();
        // When the key is absent, TryGetValue writes null over the new instance, so callers get
        // null rather than an empty object.
        dtoList.TryGetValue(key, out dto);

        return dto; 
    }

    // 한개 삭제하기
    public static Dictionary<int, IEquipDTO> _removeOne(Dictionary<int, IEquipDTO> dtoList, int key)
    {
        dtoList.Remove(key);

        return dtoList;
    }
    //---------------------------------------------------------------
    public static IEquipDTO _changeEquip (IEquipDTO dto, string part, long uno){

        // An unrecognised part changes nothing, but the record is still saved and stored in slot
        // 0.
        switch (part) {
        case "armor":        dto.armor_uno = uno;                break;
        case "face":         dto.face_uno = uno;                 break;
        case "weapon":       dto.weapon_a_uno = uno;             break;
        case "amulet":       dto.amulet_uno = uno;               break;
        case "ring":         dto.ring_uno = uno;                 break;
        }

       SaveLoader._saveInvenEquip(dto);


        // Remove followed by Add replaces slot 0; Add alone would throw if key 0 already exists.
        dtoList.Remove(0);
        dtoList.Add (0, dto);
        return dto;
    }
    //---------------------------------------------------------------
    public static IEquipDTO _getDefaultEquip (){
        IEquipDTO dto = new IEquipDTO();

        long Armor = InvenArmorManager._getDefaultArmor ();
        long Face = InvenFaceManager._getDefaultFace ();
        long Weapon = InvenWeaponManager._getDefaultWeapon_a ();
        long Amulet = InvenAmuletManager._getDefaultAmulet ();
        long Ring = InvenRingManager._getDefaultRing ();

        dto.armor_uno = Armor;
        dto.face_uno = Face;
        dto.weapon_a_uno = Weapon;
        dto.amulet_uno = Amulet;
        dto.ring_uno = Ring;

        SaveLoader._saveInvenEquip(dto);
        dtoList.Remove(0);
        
        dtoList.Add(0, dto);
        return dto;
    }
    //---------------------------------------------------------------
    public static IEquipDTO _getTutorialEquip (){
        IEquipDTO dto = new IEquipDTO();

        long Armor = InvenArmorManager._getDefaultArmor ();
        long Face = InvenFaceManager._getDefaultFace ();
        // The tutorial setup equips only the default armor and face and stores -1 in the other
        // three slots instead of an owned uno.
        long Weapon = -1;
        long Amulet = -1;
        long Ring = -1;

        dto.armor_uno = Armor;
        dto.face_uno = Face;
        dto.weapon_a_uno = Weapon;
        dto.amulet_uno = Amulet;
        dto.ring_uno = Ring;

        SaveLoader._saveInvenEquip(dto);
        dtoList.Remove(0);

        dtoList.Add(0, dto);
        return dto;
    }

}
