using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Fills a drop record from the row table returned by DataLoader.getDataDoc(). _set copies columns
/// 0–3 and leaves DropIndex as unparsed text.
/// </summary>
public class DataDrop_shop{
	public int Index;
	public int DropGrade;
	public int DropType;
	public string DropIndex;

	public DataDrop_shop(){
	}
	
	public void _set(int idx){
		Dictionary<int, string[]> doc = DataLoader.getDataDoc();
		string[] rResult;
		if(doc.TryGetValue(idx, out rResult)){
			
			Index = int.Parse(rResult[0]);
			DropGrade = int.Parse(rResult[1]);
			DropType = int.Parse(rResult[2]);
			DropIndex = rResult[3];
			
			
		}else{
			// On a miss, the last digit becomes 1 (13007 becomes 13001) and the lookup is retried.
			// If that fails, fixed key 13001 is used unchecked, so it must exist.
			string tmpstr = idx.ToString().Substring(0, idx.ToString().Length - 1);
			tmpstr += "1";
			
			if(doc.TryGetValue(int.Parse(tmpstr), out rResult)){
				
				Index = int.Parse(rResult[0]);
				DropGrade = int.Parse(rResult[1]);
				DropType = int.Parse(rResult[2]);
				DropIndex = rResult[3];
				
			}else{
				doc.TryGetValue(13001, out rResult);
				
				Index = int.Parse(rResult[0]);
				DropGrade = int.Parse(rResult[1]);
				DropType = int.Parse(rResult[2]);
				DropIndex = rResult[3];
				
			}
		}
		
	}
	
	
	
}
