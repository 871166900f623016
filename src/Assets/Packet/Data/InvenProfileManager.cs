/*
 * Parses the saved "Iprofile" rows into IProfileDTO records keyed by row position and treats key 0
 * as the live profile for reads and updates. _Init must run first. Each update writes the record
 * through SaveLoader and swaps it into slot 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenProfileManager 
{
    public static Dictionary<int, IProfileDTO> dtoList;

    public static List<string> LocalList;
    // 메모리에 저장 관련 / s
    // 불러온 데이터를 가지고 있는 변수 setter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)

    public static void _Init()
    {
        dtoList = new Dictionary<int, IProfileDTO>();

        Dictionary<string, List<string>> _LocalList = DataLoader.getInvenDoc();
        _LocalList.TryGetValue("Iprofile", out LocalList);

        for (int i = 0; i < LocalList.Count; i++)
        {
            IProfileDTO data = new IProfileDTO();

            // Each row needs fourteen pipe-separated fields: level, gold, key, current and max
            // experience, theme, stage, stage flag, stage level, tutorial, recycle, view number,
            // quest flag and chest open.
            string[] str = LocalList[i].Split('|');

            data.Level = int.Parse(str[0]);
            data.Gold = long.Parse(str[1]);
            data.Key = long.Parse(str[2]);
            data.CurExp = long.Parse(str[3]);
            data.MaxExp = long.Parse(str[4]);

            data.CurTheme = int.Parse(str[5]);
            // A saved theme or stage of 0 or less loads as 1, so both are at least 1 after
            // loading.
            if(data.CurTheme <= 0){
                data.CurTheme = 1;
            }

            data.CurStage = int.Parse(str[6]);
            if(data.CurStage <= 0){
                data.CurStage = 1;
            }

            data.StageFlag = int.Parse(str[7]);
            data.StageLevel = int.Parse(str[8]);
            data.tutorial = int.Parse(str[9]);
            data.Recycle = int.Parse(str[10]);
            data.ViewNo = int.Parse(str[11]);
            data.IsQuest = int.Parse(str[12]);//퀘스트 아이콘이 표시되는지에 대한 0/1 저장
            data.ChestOpen = int.Parse(str[13]);
            
            dtoList.Add(i, data);
        }
    }

    // 불러온 데이터를 가지고 있는 변수 getter 값으로 사용해주세요. (Init 해야 내용을 읽어올 수 있습니다.)
    public static Dictionary<int, IProfileDTO> _getList()
    {
        return dtoList;
    }

    // 한개 읽어오기 
    public static IProfileDTO _getOne(Dictionary<int, IProfileDTO> dtoList, int key)
    {
        IProfileDTO dto = new IProfileDTO();
        // Returns null, not the new instance, when the key is absent.
        dtoList.TryGetValue(key, out dto);

        return dto; 
    }

    //---------------------------------------------------------------
    public static IProfileDTO _getUpdate(IProfileDTO dto){
        SaveLoader._saveInvenProfile (dto);

        dtoList.Remove(0);
        dtoList.Add(0, dto);
        return dto;
    }

    public static void _updateTutorial (IProfileDTO dto, int _tutorialNo){

        // Unlike _getUpdate, this updates memory before the save and ignores the save result.
        dto.tutorial = _tutorialNo;
        
        dtoList.Remove(0);
        dtoList.Add(0, dto);


        SaveLoader._saveInvenProfile (dto);

    }

}
