/*
 * Reads ad and Google settings rows from DataLoader.getConfDoc() into two static DTOs and returns
 * them. Every caller of a getter receives the same shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ad_Video_DTO{
	public float Video_A_val { get; set; }
	public float Video_B_val { get; set; }
	
}
public class Google_ids_DTO{
	
	public string leaderboard_id { get; set; }
	public string inapp_buy_gold_id { get; set; }
	public string inapp_buy_key_id { get; set; }
	
}

public class Conf_base 
{

	public static Ad_Video_DTO _ad_video_config_dto = new Ad_Video_DTO();
	public static Google_ids_DTO google_ids = new Google_ids_DTO();

	/// <summary>
	/// If "AD_CONF" is missing, the previously loaded or default values are returned unchanged.
	/// </summary>
	public static Ad_Video_DTO _get_conf_AD()
	{
		Dictionary<string, string[]> doc = DataLoader.getConfDoc();
		string[] rResult;
		if(doc.TryGetValue("AD_CONF", out rResult)){
			_ad_video_config_dto.Video_A_val = float.Parse(rResult[0]);					
			_ad_video_config_dto.Video_B_val = float.Parse(rResult[1]);
		}
		return _ad_video_config_dto;
	}
	
	/// <summary>
	/// Columns 0–2 of "GOOGLE_CONF" are copied as strings; a missing key leaves the earlier values
	/// in place.
	/// </summary>
	public static Google_ids_DTO _get_conf_google()
	{
		Dictionary<string, string[]> doc = DataLoader.getConfDoc();
		string[] rResult;
		if(doc.TryGetValue("GOOGLE_CONF", out rResult)){
			google_ids.leaderboard_id = rResult[0];					
			google_ids.inapp_buy_gold_id = rResult[1];	
			google_ids.inapp_buy_key_id = rResult[2];	

		}
		return google_ids;
	}
}
