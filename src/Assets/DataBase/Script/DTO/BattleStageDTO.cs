/*
 * Plain property holders for stage data. DropDTO pairs a drop type with a float value.
 * BattleStageDTO gathers a stage's display assets, spawn counts, enemy stat list, drop list, total
 * count and audio settings. Its lists stay null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropDTO 
{
	public DropDTO ()
	{
	}

	public int DropType { get; set;}
	public float DropValue { get; set;}
}


public class BattleStageDTO
{
	public BattleStageDTO ()
	{
	}

	public int StageIndex { get; set; }
	public string StageAtlas { get; set; }
	public string StageIcon { get; set; }
	public string StageName { get; set; }
	public string Prefab_Theme { get; set; }
	public List<int> SpawnCount { get; set; }
	public List<EnemyStatsDTO> SpawnList { get; set; }
	public List<DropDTO> DropList { get; set; }
	public int TotalCount { get; set; }

	public int AudioType { get; set; }
	public float AudioDelay { get; set; }

	public string StageBGM { get; set; }
	public string StageFX { get; set; }
}
