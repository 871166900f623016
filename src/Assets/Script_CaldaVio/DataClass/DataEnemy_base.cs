/*
 * Loads an enemy's full definition from one 30-column row of DataLoader.getDataDoc(): identity,
 * rewards, stats, condition and resistance values, effect, sound and animation names, and a skill
 * index. _set resolves the row with the same three-step lookup as the other data classes. It then
 * copies columns 0–29 into the public fields in declaration order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DataEnemy_base{
	public int Index;
	public int Type;
	public string Prefab;
	public string Atlas;
	public string Icon;
	public string Name;
	public int Gold;
	public int Exp;
	/// <summary>
	/// Sts_ fields come from columns 8–11. atk and mspeed parse as float, but life and def parse as
	/// int, so a decimal in column 8 or 10 makes int.Parse throw.
	/// </summary>
	public int Sts_life;
	public float Sts_atk;
	public int Sts_def;
	public float Sts_mspeed;
	public int Cond_Type;
	public float Cond_Value;
	/// <summary>
	/// Reg_ fields come from columns 14–18 and all parse as float.
	/// </summary>
	public float Reg_Stiff;
	public float Reg_Push;
	public float Reg_Pull;
	public float Reg_Slow;
	public float Reg_Poison;
	/// <summary>
	/// Effect, sound and animation names (columns 19–28) are copied as raw strings without any
	/// checks.
	/// </summary>
	public string Eff_Hit;
	public string Eff_Die;
	public string Sound_Init;
	public string Sound_Hit;
	public string Sound_Die;
	public string Ani_Idle;
	public string Ani_Run;
	public string Ani_Die;
	public string Ani_Hit;
	public string Ani_Attack;
	/// <summary>
	/// Column 29, parsed as int.
	/// </summary>
	public int Skill_Index;
	


	public DataEnemy_base(){
	}
	
	/// <summary>
	/// All three branches below repeat the identical column-to-field mapping, so adding or moving a
	/// column means editing each of them.
	/// </summary>
	public void _set(int idx){
		Dictionary<int, string[]> doc = DataLoader.getDataDoc();
		string[] rResult;
		if(doc.TryGetValue(idx, out rResult)){
			
			Index = int.Parse(rResult[0]);
			Type = int.Parse(rResult[1]);
			Prefab = rResult[2];
			Atlas  = rResult[3];
			Icon = rResult[4];
			Name = rResult[5];
			Gold = int.Parse(rResult[6]);
			Exp = int.Parse(rResult[7]);
			Sts_life = int.Parse(rResult[8]);
			Sts_atk = float.Parse(rResult[9]);
			Sts_def = int.Parse(rResult[10]);
			Sts_mspeed = float.Parse(rResult[11]);
			Cond_Type = int.Parse(rResult[12]);
			Cond_Value = float.Parse(rResult[13]);
			Reg_Stiff = float.Parse(rResult[14]);
			Reg_Push = float.Parse(rResult[15]);
			Reg_Pull = float.Parse(rResult[16]);
			Reg_Slow = float.Parse(rResult[17]);
			Reg_Poison = float.Parse(rResult[18]);
			Eff_Hit  = rResult[19];
			Eff_Die  = rResult[20];
			Sound_Init = rResult[21];
			Sound_Hit = rResult[22];
			Sound_Die = rResult[23];
			Ani_Idle = rResult[24];
			Ani_Run = rResult[25];
			Ani_Die = rResult[26];
			Ani_Hit = rResult[27];
			Ani_Attack = rResult[28];
			Skill_Index = int.Parse(rResult[29]);
			
		}else{
			// On a miss, the last digit is replaced with 1 (25000305 becomes 25000301) and the
			// lookup is retried.
			string tmpstr = idx.ToString().Substring(0, idx.ToString().Length - 1);
			tmpstr += "1";
			
			if(doc.TryGetValue(int.Parse(tmpstr), out rResult)){
				
				Index = int.Parse(rResult[0]);
				Type = int.Parse(rResult[1]);
				Prefab = rResult[2];
				Atlas  = rResult[3];
				Icon = rResult[4];
				Name = rResult[5];
				Gold = int.Parse(rResult[6]);
				Exp = int.Parse(rResult[7]);
				Sts_life = int.Parse(rResult[8]);
				Sts_atk = float.Parse(rResult[9]);
				Sts_def = int.Parse(rResult[10]);
				Sts_mspeed = float.Parse(rResult[11]);
				Cond_Type = int.Parse(rResult[12]);
				Cond_Value = float.Parse(rResult[13]);
				Reg_Stiff = float.Parse(rResult[14]);
				Reg_Push = float.Parse(rResult[15]);
				Reg_Pull = float.Parse(rResult[16]);
				Reg_Slow = float.Parse(rResult[17]);
				Reg_Poison = float.Parse(rResult[18]);
				Eff_Hit  = rResult[19];
				Eff_Die  = rResult[20];
				Sound_Init = rResult[21];
				Sound_Hit = rResult[22];
				Sound_Die = rResult[23];
				Ani_Idle = rResult[24];
				Ani_Run = rResult[25];
				Ani_Die = rResult[26];
				Ani_Hit = rResult[27];
				Ani_Attack = rResult[28];
				Skill_Index = int.Parse(rResult[29]);

			}else{
				// Last resort is fixed key 25000101, which must exist because rResult is used here
				// without a check.
				doc.TryGetValue(25000101, out rResult);
				
				Index = int.Parse(rResult[0]);
				Type = int.Parse(rResult[1]);
				Prefab = rResult[2];
				Atlas = rResult[3];
				Icon = rResult[4];
				Name = rResult[5];
				Gold = int.Parse(rResult[6]);
				Exp = int.Parse(rResult[7]);
				Sts_life = int.Parse(rResult[8]);
				Sts_atk = float.Parse(rResult[9]);
				Sts_def = int.Parse(rResult[10]);
				Sts_mspeed = float.Parse(rResult[11]);
				Cond_Type = int.Parse(rResult[12]);
				Cond_Value = float.Parse(rResult[13]);
				Reg_Stiff = float.Parse(rResult[14]);
				Reg_Push = float.Parse(rResult[15]);
				Reg_Pull = float.Parse(rResult[16]);
				Reg_Slow = float.Parse(rResult[17]);
				Reg_Poison = float.Parse(rResult[18]);
				Eff_Hit = rResult[19];
				Eff_Die = rResult[20];
				Sound_Init = rResult[21];
				Sound_Hit = rResult[22];
				Sound_Die = rResult[23];
				Ani_Idle = rResult[24];
				Ani_Run = rResult[25];
				Ani_Die = rResult[26];
				Ani_Hit = rResult[27];
				Ani_Attack = rResult[28];
				Skill_Index = int.Parse(rResult[29]);
				
			}
		}
		
	}
	
}
