/*
 * Loads owned face items from the saved "Iface" rows, completes each one with display data from a
 * base table, and keeps them in a static dictionary keyed by uno. _Init must run before the other
 * methods. Removing and selling write the whole remaining dictionary back through SaveLoader.
 * Selling also credits gold to the profile in InvenProfileManager slot 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenFaceManager
{
    public static Dictionary<long, IFaceDTO>    dtoList;

    public static List<string> LocalList;
    // 메모리에 저장 관련 / s
    // 불러온 데이터를 가지고 있는 변수 setter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)
    public static DataFace_base DataFace = new DataFace_base();

    public static void _Init()
    {
        dtoList = new Dictionary<long, IFaceDTO>();

        Dictionary<string, List<string>> _LocalList = DataLoader.getInvenDoc();
        // A missing "Iface" entry leaves LocalList null, and the loop then throws.
        _LocalList.TryGetValue("Iface", out LocalList);


        for (int i = 0; i < LocalList.Count; i++)
        {
            IFaceDTO data = new IFaceDTO();

            // Row layout is uno, Index, then three Option/Value pairs; fewer than eight parts or
            // unparsable numbers throw.
            string[] str = LocalList[i].Split('|');

            data.uno = long.Parse(str[0]);
            data.Index = int.Parse(str[1]);
            data.Option1 = int.Parse(str[2]);
            data.Value1 = float.Parse(str[3]);
            data.Option2 = int.Parse(str[4]);
            data.Value2 = float.Parse(str[5]);
            data.Option3 = int.Parse(str[6]);
            data.Value3 = float.Parse(str[7]);

            // DataFace is one shared instance that _set reloads for each row, so its fields are
            // copied out before the next iteration overwrites them.
            DataFace._set(data.Index);
            data.Index = DataFace.Index;
            data.Type = DataFace.Type;
            data.Prefab = DataFace.Prefab; 
            data.Atlas = DataFace.Atlas;         
            data.Icon = DataFace.Icon;
            data.Name = DataFace.Name;

            // A repeated uno makes Add throw.
            dtoList.Add(data.uno, data);
        }
    }

    // 불러온 데이터를 가지고 있는 변수 getter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)
    public static Dictionary<long, IFaceDTO> _getList()
    {
        return dtoList;
    }

    // 한개 읽어오기 
    public static IFaceDTO _getOne(Dictionary<long, IFaceDTO> dtoList, long key)
    {
        IFaceDTO dto = new IFaceDTO();
        dtoList.TryGetValue(key, out dto);

        return dto; 
    }

    // 한개 삭제하기
    public static Dictionary<long, IFaceDTO> _removeOne(Dictionary<long, IFaceDTO> dtoList, long key)
    {
        dtoList.Remove(key);

        SaveLoader._saveInvenFace (dtoList);

        return dtoList;
    }
    //---------------------------------------------------------------
    public static bool _Sell(Dictionary<long, IFaceDTO> _dtoList, long key)
    {
        bool _confirm = false;
        // Each sale pays a fixed 10 gold, whatever the item.
        int _sellGold = 10;
        
        // The item leaves the dictionary before the save; if the save reports false, the item
        // stays removed in memory and no gold is added.
        _dtoList.Remove(key);

        _confirm = SaveLoader._saveInvenFace (_dtoList);

        if(_confirm) {
            Dictionary<int, IProfileDTO> profileDTOList = InvenProfileManager._getList();
            IProfileDTO profileDTO = InvenProfileManager._getOne(profileDTOList, 0);
            profileDTO.Gold += _sellGold;
            _confirm = SaveLoader._saveInvenProfile(profileDTO);

            profileDTOList.Remove(0);
            profileDTOList.Add(0, profileDTO);
        }
        
        return _confirm; 
    }

    //---------------------------------------------------------------
    public static long _getDefaultFace (){
        Dictionary<long, IFaceDTO> dtoList = _getList ();
        // Returns the first positive uno in enumeration order; if none is positive it returns the
        // last uno visited, and it returns 0 for an empty list.
        long uno = 0;
        
        foreach (KeyValuePair<long, IFaceDTO> kvp in dtoList)
        {
            uno = kvp.Value.uno;

            if(uno > 0)
            {
                break;
            }
        }
        return uno;
    }
    // ---------------------------------------------------------------
}
