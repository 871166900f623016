using UnityEngine;

public class PortalDTO {

	//1.Game(Main) 스테이지 이동
	//2.보물쩍 이동
	//--
	public PortalDTO()
	{

	}

	/// <summary>
	/// PortalManager._Init also sets 3 on the way to the boss stage, and 4 during the tutorial.
	/// </summary>
	public int StageType
	{
		get;
		set;
	}
}
