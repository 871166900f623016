/*
 * Builds an enemy's skill list and drop list from one table row. Columns 1–9 hold '/'-separated
 * per-skill values and columns 10–11 hold per-drop values; _set turns slot i of every column into
 * one EnemySkillDTO or BossDropDTO. Each drop's value is computed by
 * BattleStageManager._getDropValue from the drop type and the passed olevel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemySkillDTO{
	public int Set_Type {get;set;}
	public float Set_Range {get;set;}
	public float Set_Delay {get;set;}
	public string Ani_Name {get;set;}
	public float Ani_time {get;set;}
	public string Eff_Name {get;set;}
	public int Eff_Count {get;set;}
	public int Cond_Type {get;set;}
	public float Cond_Value{get;set;}
}

public class BossDropDTO{
	public int DropType {get;set;}
	public int DropCount {get;set;}
	public float DropValue {get;set;}
}

public class DataEnemy_Skill{
	public int Index;
	/// <summary>
	/// These two fields hold only the entry built last; the lists hold all of them.
	/// </summary>
	public EnemySkillDTO _enemySkillDTO;
	public BossDropDTO _bossDropDTO;
	public List<EnemySkillDTO> EnemySkillList = new List<EnemySkillDTO>();
	public List<BossDropDTO> BossDropList = new List<BossDropDTO>();
	
	public DataEnemy_Skill(){
	}
	
	/// <summary>
	/// When idx is not in the table nothing changes, so Index and both lists keep what an earlier
	/// call left. Unlike the other data classes, there is no fallback row.
	/// </summary>
	public void _set(int idx, int olevel){
		Dictionary<int, string[]> doc = DataLoader.getDataDoc();
		string[] rResult;
		if(doc.TryGetValue(idx, out rResult)){
			// Fresh lists on each hit, so repeated calls replace entries instead of appending to
			// them.
			EnemySkillList = new List<EnemySkillDTO>();
			BossDropList = new List<BossDropDTO>();
			Index = int.Parse(rResult[0]);

			string[] Set_Type = rResult[1].Split('/');
			string[] Set_Range = rResult[2].Split('/');
			string[] Set_Delay = rResult[3].Split('/');
			string[] Ani_Name = rResult[4].Split('/');
			string[] Ani_time = rResult[5].Split('/');
			string[] Eff_Name = rResult[6].Split('/');
			string[] Eff_Count = rResult[7].Split('/');
			string[] Cond_Type = rResult[8].Split('/');
			string[] Cond_Value = rResult[9].Split('/');
			
			
			string[] Drop_Type = rResult[10].Split('/');
			string[] Drop_Count = rResult[11].Split('/');
			// Exactly four slots are read from every split column, so each column needs at least
			// four '/'-separated entries; any extra entries are ignored.
			for(int i=0; i<4; ++i){
				_enemySkillDTO = new EnemySkillDTO();
				_enemySkillDTO.Set_Type = int.Parse(Set_Type[i]);
				_enemySkillDTO.Set_Range = float.Parse(Set_Range[i]);
				_enemySkillDTO.Set_Delay = float.Parse(Set_Delay[i]);
				_enemySkillDTO.Ani_Name = Ani_Name[i];
				_enemySkillDTO.Ani_time = float.Parse(Ani_time[i]);
				_enemySkillDTO.Eff_Name = Eff_Name[i];
				_enemySkillDTO.Eff_Count = int.Parse(Eff_Count[i]);
				_enemySkillDTO.Cond_Type = int.Parse(Cond_Type[i]);
				_enemySkillDTO.Cond_Value = float.Parse(Cond_Value[i]);
				EnemySkillList.Add(_enemySkillDTO);
			}
			for(int i=0; i<4; ++i){
				_bossDropDTO = new BossDropDTO();
				_bossDropDTO.DropType = int.Parse(Drop_Type[i]);
				_bossDropDTO.DropCount = int.Parse(Drop_Count[i]);
				// DropValue depends on olevel, so the same row yields different values at
				// different levels.
				_bossDropDTO.DropValue = BattleStageManager._getDropValue(_bossDropDTO.DropType, olevel);
				BossDropList.Add(_bossDropDTO);
			}
		}
	}
}
