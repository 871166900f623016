/*
 * Keeps option settings in one static DOptionDTO. _Init builds it from the first pipe-separated
 * line under "Doption" in the diary document, and _setOption writes it back through SaveLoader.
 * _Init must run before the other calls, which otherwise return or save a null OptionDTO.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiaryOptionManager  {
	public static DOptionDTO OptionDTO;
	public static List<string> LocalList;

	public static void _Init() {
		OptionDTO = new DOptionDTO ();
		Dictionary<string, List<string>> _dictionary = DataLoader.getDiaryDoc ();
		_dictionary.TryGetValue ("Doption", out LocalList);
		
		string[] _optionarray;
		// Only the first line is used, and its first four fields are BGM, sound, screen and alert
		// in that order, such as "1|1|0|1".
		_optionarray = LocalList[0].Split('|');
		OptionDTO.Option_BGM = int.Parse(_optionarray[0]);
		OptionDTO.Option_Sound = int.Parse(_optionarray[1]);
		OptionDTO.Option_Screen = int.Parse(_optionarray[2]);
		OptionDTO.Option_Alert = int.Parse (_optionarray [3]);
	}
	
	public static DOptionDTO _GetOptionDTO(){
		return OptionDTO;
	}
	
	public static DOptionDTO _setOption(){
		SaveLoader._saveDiaryOption (OptionDTO);
		return OptionDTO;
	}
}

public class DOptionDTO {
	public int Option_BGM { get; set; }
	public int Option_Sound { get; set; }
	public int Option_Screen { get; set; }
	public int Option_Alert { get; set; }	
}
