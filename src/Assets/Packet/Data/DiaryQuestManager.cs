/*
 * Builds a static map of quest groups from the "Dquest" lines of the diary document, where each
 * line is uno|GroupNo|Icon|slash-separated quest indexes. Each index above -1 becomes a DQuestInfo
 * copied from the shared DataQuest_base after loading that row. _AddQuestInfo appends an index to
 * one group's slash list, rebuilds that group's quest list from the whole list, and saves the full
 * map. Callers should check with _CheckQuestInfo first so an index is not added twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiaryQuestManager  {
	public static Dictionary<long, DQuestDTO> dtoList;
	public static List<string> LocalList;

	/// <summary>
	/// This is a shared scratch object: each _set overwrites its fields, so values must be copied
	/// out before the next call.
	/// </summary>
	public static DataQuest_base _QuestBase = new DataQuest_base ();

	public static void _Init() {
		dtoList = new Dictionary<long, DQuestDTO> ();
		Dictionary<string, List<string>> _dictionary = DataLoader.getDiaryDoc ();
		_dictionary.TryGetValue ("Dquest", out LocalList);

		for(int i = 0;i<LocalList.Count; i++){
			
			DQuestDTO dto = new DQuestDTO();
			List<DQuestInfo> Quest = new List<DQuestInfo> ();
			string[] _infoarray;
			// Example: the line "5|2|icon|101/-1/102" gives uno 5, GroupNo 2 and quests 101 and
			// 102; the -1 entry is skipped but stays in Dialog_idxs.
			_infoarray = LocalList[i].Split('|');
			dto.uno = long.Parse(_infoarray[0]);
			dto.GroupNo = int.Parse(_infoarray[1]);
			dto.Icon = _infoarray[2];
			
			string[] _Questidxs;
			_Questidxs = _infoarray[3].Split('/'); //리스트로 바꿔서 가지고 있고 또 말로 바꿔서 줘야한다.
			
			for(int j=0; j<_Questidxs.Length; j++){
				
				int idx = int.Parse(_Questidxs[j]);  // idx
				
				if(idx > -1){
					DQuestInfo _Questdto = new DQuestInfo();
					_QuestBase._set(idx);
					
					// 저장해주고
					_Questdto.Index  = _QuestBase.Index; 
					_Questdto.Name  = _QuestBase.Name; 
					_Questdto.Type  = _QuestBase.QuestType; 
					_Questdto.OpenType  = _QuestBase.OpenType; 
					_Questdto.OpenValue  = _QuestBase.OpenValue; 
					_Questdto.GroupNo  = _QuestBase.GroupNo; 
					_Questdto.Scane_Prefab  = _QuestBase.Scane_Prefab; 
					_Questdto.Scane_Text  = _QuestBase.Scane_Text; 

					Quest.Add(_Questdto);
				}
			}
			
			dto.QuestDtos = Quest;
			dto.Dialog_idxs = _infoarray[3];
			// Dictionary.Add throws if two lines share the same uno.
			dtoList.Add(dto.uno, dto);
		}
	} 
	public static Dictionary<long, DQuestDTO> _getList() {
		return dtoList;
	}
	/// <summary>
	/// The new DQuestDTO is discarded, because TryGetValue sets dto to null when the key is
	/// missing.
	/// </summary>
	public static DQuestDTO _getOne(Dictionary<long, DQuestDTO> dtoList, long key) {
		
		DQuestDTO dto = new DQuestDTO();
		dtoList.TryGetValue (key, out dto);
		return dto;
	}
	
	// list안에 quest가 없으면 1 있으면 -1
	public static int _CheckQuestInfo(Dictionary<long, DQuestDTO> dtoList, DataQuest_base _QuestBase){
		// Returns 1 when no group holds a quest with the same Index, and -1 otherwise. The break
		// only leaves the inner loop, so the scan continues over the remaining groups.
		int _re = 1;
		foreach (KeyValuePair<long, DQuestDTO> item in dtoList) {
			for(int i = 0; i< item.Value.QuestDtos.Count; i++){
				if(_QuestBase.Index == item.Value.QuestDtos[i].Index){
					_re = -1;
					break;
				}
			}
		}
		return _re;
	}
	
	// List안에 Quest를 넣어준다. 저장하기 전에 체크 해주고 넣어줘야한다.
	public static void _AddQuestInfo(Dictionary<long, DQuestDTO> dtoList, long quest_uno , DataQuest_base _QuestBase){
		
		DQuestDTO dto = new DQuestDTO ();
		// quest_uno must already be in the map, because a missing key leaves dto null.
		dtoList.TryGetValue (quest_uno, out dto);
		
		// The index is appended with a leading slash, so "101/102" becomes "101/102/103".
		dto.Dialog_idxs += "/" +  _QuestBase.Index;
		// 리스트로 만든다. 왜냐 Update를 만들어줘야 하니까 
		
		List<DQuestInfo> Quest = new List<DQuestInfo> ();
		
		string[] _Questidxs;
		_Questidxs = dto.Dialog_idxs.Split('/'); //리스트로 바꿔서 가지고 있고 또 말로 바꿔서 줘야한다.
		
		for(int i=0; i<_Questidxs.Length; i++){
			
			int idx = int.Parse(_Questidxs[i]);  // idx
			
			// 이건 아래에 _QuestBase를 업데이트해주는 구조가되니까
			if(idx > -1){
				DQuestInfo _Questdto = new DQuestInfo();
				// This reuses the caller's _QuestBase, so after the loop it holds the last listed
				// quest rather than the one passed in.
				_QuestBase._set(idx);
				
				// 저장해주고
				_Questdto.Index  = _QuestBase.Index; 
				_Questdto.Name  = _QuestBase.Name; 
				_Questdto.Type  = _QuestBase.QuestType; 
				_Questdto.OpenType  = _QuestBase.OpenType; 
				_Questdto.OpenValue  = _QuestBase.OpenValue; 
				_Questdto.GroupNo  = _QuestBase.GroupNo; 
				_Questdto.Scane_Prefab  = _QuestBase.Scane_Prefab; 
				_Questdto.Scane_Text  = _QuestBase.Scane_Text; 

				Quest.Add(_Questdto);
			}

		}
		
		dto.QuestDtos = Quest; // 여기에 업데이트 해준다.
		// Remove then Add stores the entry again under the same key before the whole map is saved.
		dtoList.Remove (quest_uno);
		dtoList.Add (quest_uno, dto);
		
		SaveLoader._saveDiaryQuest (dtoList);
	}

}

public class DQuestDTO{
	public long uno {get;set;}
	public int GroupNo {get;set;}
	public string Icon {get;set;}
	
	public List<DQuestInfo> QuestDtos {get;set;}
	public string Dialog_idxs {get;set;}
}
public class DQuestInfo{
	public int Index {get;set;}
	public string Name {get;set;}
	public int Type {get;set;}
	public int OpenType {get;set;}
	public int OpenValue {get;set;}
	public int GroupNo {get;set;}
	public string Scane_Prefab {get;set;}
	public string Scane_Text {get;set;}
}
