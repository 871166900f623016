/*
 * Only declares two static fields: statistics records keyed by long, and a list of strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiaryCloudManager  {

	public static Dictionary<long, DStatstics> dtoList;
	public static List<string> LocalList;
}
