/*
 * Carries the outcome of one battle: result code, gold, keys, experience and kills.
 */
using UnityEngine;

public class BattleResultDTO
{
	public BattleResultDTO ()
	{
	}

	public int Result { get; set; }
	public int GetGold { get; set; }
	public int GetKey { get; set; }
	public int GetExp { get; set; }
	public int KillCount { get; set; }
}
