/*
 * Reports platform achievements and one leaderboard score through Unity's Social API. Each
 * achievement method first calls _set with a fixed row id, which copies that row of DataLoader's
 * table into the static Index, CountArr and CodeArr fields. The method then splits CountArr and
 * CodeArr on '/' and reads them as parallel lists of thresholds and achievement ids. These fields
 * are shared static state, so each method calls _set right before splitting them. Every
 * ReportProgress call passes 100, and the callbacks ignore the success flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GoogleArchieveManager
{
	/// <summary>
	/// Filled by _set from columns 0, 1 and 2 of the looked-up row; CountArr and CodeArr hold
	/// '/'-separated lists.
	/// </summary>
	public static int Index;
	public static string CountArr;
	public static string CodeArr;
	
	/// <summary>
	/// On a hit, overwrites all three fields. On a miss, changes nothing, so the fields keep the
	/// previous row's values. int.Parse throws if column 0 is not an integer, and a row with fewer
	/// than three columns throws IndexOutOfRangeException.
	/// </summary>
	public static void _set(int idx)  
	{
		Dictionary<int, string[]> tmpDataDoc = DataLoader.getDataDoc();
		string[] tmpArrDataDoc;
		
		if(tmpDataDoc.TryGetValue(idx, out tmpArrDataDoc)) 
		{
			
			Index = int.Parse(tmpArrDataDoc[0]);
			CountArr = tmpArrDataDoc[1];
			CodeArr = tmpArrDataDoc[2];
		}

	}

	// 튜토리얼 완료
	public static void _Tutorial_Clear()
	{
		
		
		// The profile at key 0 is the one read by every method in this class that reads a profile.
		Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);
		
		// Nothing is sent until the tutorial value reaches 4023.
		if(tmpProfileInfo.tutorial >= 4023)
        {
			
			_set(5001);
			// Only the first '/'-separated id of row 5001 is reported.
			string[] codeArr = CodeArr.Split(new char[]{'/'});
			Social.ReportProgress(codeArr[0], 100, (bool success) => 
			{
			});	
		}
	}
	
	// 다이어리 완료
	public static void _Diary_Open()
	{
		Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);
		
		// Same gate and single-id report as _Tutorial_Clear, against row 5002.
		if(tmpProfileInfo.tutorial >= 4023)
		{
			_set(5002);
			string[] codeArr = CodeArr.Split(new char[]{'/'});
			
			Social.ReportProgress(codeArr[0], 100, (bool success) => 
			                      {
			});	
		}
	}

	// 스탯 업그레이드
	public static void _Stats_Upgrade(int isCount)
	{
		// Row 5003 supplies the thresholds and ids that this method's bracket search reads.
		_set(5003);
		
		string[] countArr = CountArr.Split(new char[]{'/'});
		string[] codeArr = CodeArr.Split(new char[]{'/'});
		
		// Treats CountArr as ascending thresholds and reports only the id whose bracket contains
		// isCount. Bracket i runs from countArr[i] to countArr[i+1]-1, and the last bracket has no
		// upper limit. With "10/50/100": isCount 60 matches i=1 (50..99) and reports codeArr[1];
		// 150 matches only i=2; 5 reports nothing.
		for(int i = 0; i < countArr.Length; i++) 
		{
			// long.Parse throws on an empty or non-numeric entry, for example one left by a
			// trailing '/'.
			long upOfCount = long.Parse(countArr[i]);
			
			// chkLen is clamped to the last index, so on the final pass chkLen == i and the upper
			// bound is ignored.
			int chkLen = (i+1);
			if(chkLen >= countArr.Length) chkLen = (countArr.Length -1);
			long dwnOfCount = (long.Parse(countArr[chkLen]) -1);
			
			if(isCount >= upOfCount && (isCount <= dwnOfCount || chkLen == i)) 
			{
				Social.ReportProgress(codeArr[i], 100, (bool success) => 
				{
				});
			}
		}
	}
	
	// 포탈의 번호
	public static void _Portal_Number(int isCount)
	{
		// Same bracket search as _Stats_Upgrade, against row 5004.
		_set(5004);
		
		string[] countArr = CountArr.Split(new char[]{'/'});
		string[] codeArr = CodeArr.Split(new char[]{'/'});
		
		for(int i = 0; i < countArr.Length; i++) 
		{
			long upOfCount = long.Parse(countArr[i]);
			
			int chkLen = (i+1);
			if(chkLen >= countArr.Length) chkLen = (countArr.Length -1);
			long dwnOfCount = (long.Parse(countArr[chkLen]) -1);
			
			if(isCount >= upOfCount && (isCount <= dwnOfCount || chkLen == i)) 
			{
				Social.ReportProgress(codeArr[i], 100, (bool success) => 
				{
				});
			}
		}
	}
	
	// 적 처치
	public static void _Kill_Enemy(int isCount)
	{
		// Same bracket search as _Stats_Upgrade, against row 5005.
		_set(5005);
		
		string[] countArr = CountArr.Split(new char[]{'/'});
		string[] codeArr = CodeArr.Split(new char[]{'/'});
		
		for(int i = 0; i < countArr.Length; i++) 
		{
			long upOfCount = long.Parse(countArr[i]);
			
			int chkLen = (i+1);
			if(chkLen >= countArr.Length) chkLen = (countArr.Length -1);
			long dwnOfCount = (long.Parse(countArr[chkLen]) -1);
			
			if(isCount >= upOfCount && (isCount <= dwnOfCount || chkLen == i)) 
			{
				Social.ReportProgress(codeArr[i], 100, (bool success) => 
				{
				});
			}
		}
	}
	
	// 거인 처치
	public static void _Kill_Giant(int isCount)
	{
		// Same bracket search as _Stats_Upgrade, against row 5006.
		_set(5006);
		
		string[] countArr = CountArr.Split(new char[]{'/'});
		string[] codeArr = CodeArr.Split(new char[]{'/'});
		
		for(int i = 0; i < countArr.Length; i++) 
		{
			long upOfCount = long.Parse(countArr[i]);
			
			int chkLen = (i+1);
			if(chkLen >= countArr.Length) chkLen = (countArr.Length -1);
			long dwnOfCount = (long.Parse(countArr[chkLen]) -1);
			
			if(isCount >= upOfCount && (isCount <= dwnOfCount || chkLen == i)) 
			{
				Social.ReportProgress(codeArr[i], 100, (bool success) => 
				{
				});
			}
		}
	}
	
	// 테마 획득
	public static void _Theme_Init(int isCount)
	{
		// Same bracket search as _Stats_Upgrade, against row 5007.
		_set(5007);
		
		string[] countArr = CountArr.Split(new char[]{'/'});
		string[] codeArr = CodeArr.Split(new char[]{'/'});
		
		for(int i = 0; i < countArr.Length; i++) 
		{
			long upOfCount = long.Parse(countArr[i]);
			
			int chkLen = (i+1);
			if(chkLen >= countArr.Length) chkLen = (countArr.Length -1);
			long dwnOfCount = (long.Parse(countArr[chkLen]) -1);
			
			if(isCount >= upOfCount && (isCount <= dwnOfCount || chkLen == i)) 
			{
				Social.ReportProgress(codeArr[i], 100, (bool success) => 
				{
				});
			}
		}
	}
	
	// 골드 획득
	public static void _Get_Gold(int isCount)
	{
		// Same bracket search as _Stats_Upgrade, against row 5008.
		_set(5008);
		
		string[] countArr = CountArr.Split(new char[]{'/'});
		string[] codeArr = CodeArr.Split(new char[]{'/'});
		
		for(int i = 0; i < countArr.Length; i++) 
		{
			long upOfCount = long.Parse(countArr[i]);
			
			int chkLen = (i+1);
			if(chkLen >= countArr.Length) chkLen = (countArr.Length -1);
			long dwnOfCount = (long.Parse(countArr[chkLen]) -1);
			
			if(isCount >= upOfCount && (isCount <= dwnOfCount || chkLen == i)) 
			{
				Social.ReportProgress(codeArr[i], 100, (bool success) => 
				{
				});
			}
		}
	}

	// 글로벌 랭킹
	public static void _set_Global_Rank()
	{

		Dictionary<int, IProfileDTO> tmpProfileList = InvenProfileManager._getList();
		IProfileDTO tmpProfileInfo = InvenProfileManager._getOne(tmpProfileList, 0);
		
		// The leaderboard id comes from the Google config, not from the DataLoader table. The
		// submitted score is the profile's StageLevel.
		Google_ids_DTO google_ids_DTO = Conf_base._get_conf_google();
		Social.ReportScore(tmpProfileInfo.StageLevel, google_ids_DTO.leaderboard_id, (bool success) => {
		});	
	}
}
