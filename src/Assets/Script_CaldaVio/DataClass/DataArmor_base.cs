/*
 * Fills an armor record from the int-keyed row table returned by DataLoader.getDataDoc(). _set
 * copies columns 0–5 of the resolved row into the public fields for callers to read, so each row
 * needs at least six columns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DataArmor_base{
	public int Index;
	public int Type;
	public string Prefab;
	public string Atlas;
	public string Icon;
	public string Name;

	public DataArmor_base(){
	}
	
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
			
		}else{
			// On a miss, the last digit of idx becomes 1 (11010105 becomes 11010101) and the
			// lookup is retried. If that fails too, the fixed key 11010101 is read unchecked, so
			// it must exist in the table.
			string tmpstr = idx.ToString().Substring(0, idx.ToString().Length - 1);
			tmpstr += "1";
			
			if(doc.TryGetValue(int.Parse(tmpstr), out rResult)){
				
				Index = int.Parse(rResult[0]);
				Type = int.Parse(rResult[1]);
				Prefab = rResult[2];
				Atlas  = rResult[3];
				Icon = rResult[4];
				Name = rResult[5];			
			}else{
				doc.TryGetValue(11010101, out rResult);
				
				Index = int.Parse(rResult[0]);
				Type = int.Parse(rResult[1]);
				Prefab = rResult[2];
				Atlas  = rResult[3];
				Icon = rResult[4];
				Name = rResult[5];
				
				
				
			}
		}
		
	}
	
	
	
}
