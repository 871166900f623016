/*
 * Carries the home stage's table fields and background audio settings; PortalManager._Home fills
 * it from the stage row for the current theme.
 */
using UnityEngine;

public class HomeDTO {

	public HomeDTO()
	{

	}

	public int StageIndex
	{
		get;
		set;
	}
	public string StageAtlas
	{
		get;
		set;
	}
	public string StageIcon
	{
		get;
		set;
	}
	public string StageName
	{
		get;
		set;
	}
	public string Prefab_Theme
	{
		get;
		set;
	}

	//--------
	//Background Audio Info
	public int AudioType
	{
		get;
		set;
	}
	
	public float AudioDelay
	{
		get;
		set;
	}
	
	public string StageBGM
	{
		get;
		set;
	}
	
	public string StageFX
	{
		get;
		set;
	}



}
