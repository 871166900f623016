/*
 * Reads one line of play statistics from the "Dstastics" list of the diary document into a static
 * DStatstics, and saves a given record back through SaveLoader. Only the first line is read. It
 * must hold at least fourteen pipe-separated integer fields, in the order of the assignments
 * below. Any field that fails long.Parse throws and leaves the static dto partly filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiaryStaticsManager {

	public static DStatstics dto;
	public static List<string> LocalList;

	public static void _Init() {

		Dictionary<string, List<string>> _dictionary = DataLoader.getDiaryDoc ();
		_dictionary.TryGetValue ("Dstastics", out LocalList);

		dto = new DStatstics ();
		string[] _staticsarray;
		_staticsarray = LocalList [0].Split ('|');



		dto.uno = long.Parse(_staticsarray[0]);
		dto.ReMortal = long.Parse(_staticsarray[1]);
		dto.GetGold = long.Parse(_staticsarray[2]);
		dto.GetKey = long.Parse(_staticsarray[3]);
		dto.GetExp = long.Parse(_staticsarray[4]);
		dto.GetItem = long.Parse(_staticsarray[5]);
		dto.OpenChest = long.Parse(_staticsarray[6]);
		dto.MoveStage = long.Parse(_staticsarray[7]);
		dto.KillEnemy = long.Parse(_staticsarray[8]);
		dto.KillGiant = long.Parse(_staticsarray[9]);
		dto.KillRaid = long.Parse(_staticsarray[10]);
		dto.HighStage = long.Parse(_staticsarray[11]);
		dto.PlayTime = long.Parse(_staticsarray[12]);
		dto.StatsUpgrade = long.Parse(_staticsarray[13]);

	}

	/// <summary>
	/// Returns the object built by _Init, or null before _Init runs.
	/// </summary>
	public static DStatstics _GetStastics(){
		return dto;
	}
	
	/// <summary>
	/// Saves the passed record without replacing the static dto, so callers that want both in step
	/// must pass that same object.
	/// </summary>
	public static void _SaveStastics(DStatstics dto){
		SaveLoader._saveDiaryStastics (dto);
	}
}

public class DStatstics{
	public long uno {get;set;}
	public long ReMortal {get;set;}
	public long GetGold {get;set;}
	public long GetKey {get;set;}
	public long GetExp {get;set;}
	public long GetItem {get;set;}
	public long OpenChest {get;set;}
	public long MoveStage {get;set;}
	public long KillEnemy {get;set;}
	public long KillGiant {get;set;}
	public long KillRaid {get;set;}
	public long HighStage {get;set;}
	public long PlayTime {get;set;}
	public long StatsUpgrade {get;set;}
}
