/*
 * Works out where the portal leads from profile entry 0. It reads the StageFlag and tutorial
 * progress, advances or resets the flag, reports the stage level and saves the profile. It also
 * builds the home stage DTO from the theme's stage row, resets a profile for a new cycle, and
 * converts small numbers to Roman numerals.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortalManager {

	/// <summary>
	/// Holds the latest portal decision; each _Init call replaces it.
	/// </summary>
	public static PortalDTO _PortalInfo;

	public PortalManager()
	{
	}

	// Stage Change Check
	// use this for init portal
	public static PortalDTO _Init () {

		_PortalInfo = new PortalDTO();

		Dictionary<int, IProfileDTO> IProfileDictionary = InvenProfileManager._getList();
		IProfileDTO _IProfileDTO = InvenProfileManager._getOne (IProfileDictionary, 0);
	
		// Flag 0 or 2 leads to StageType 1 and leaves the flag unchanged. Flag 1 leads to type 3
		// and moves the flag to 2. Any other flag leads to type 2 and resets the flag to 0.
		if (_IProfileDTO.StageFlag == 0 || _IProfileDTO.StageFlag == 2) {
			//Game Stage
			_PortalInfo.StageType = 1;

			//Remove && Re-Add
			IProfileDictionary.Remove(0);
			// Remove comes first because Dictionary.Add throws when key 0 already exists.
			IProfileDictionary.Add( 0, _IProfileDTO );
		}
		else{

			if(_IProfileDTO.StageFlag == 1)
			{
				// Move To Boss Stage
				_PortalInfo.StageType = 3;
				_IProfileDTO.StageFlag++;
				//Save Later
			}
			else
			{
				//Old To Boss Stage
				_PortalInfo.StageType = 2;
				_IProfileDTO.StageFlag = 0;
				//Save Later
			}
			

			//Remove && Re-Add
			IProfileDictionary.Remove(0);
			IProfileDictionary.Add( 0, _IProfileDTO );
		}



		//Check Tutorial progress
		if (_IProfileDTO.tutorial <= 4022) {
			// Tutorial progress at or below 4022 overrides the StageType chosen above, but any
			// flag change made above is still saved.
			_PortalInfo.StageType = 4;
		}

		GoogleArchieveManager._Portal_Number (_IProfileDTO.StageLevel);
		// The profile is saved on every call, including the paths that leave the flag unchanged.
		SaveLoader._saveInvenProfile (_IProfileDTO);

		return _PortalInfo;
	}





	public static HomeDTO _Home() {
		
		HomeDTO _HomeDTO = new HomeDTO();

		Dictionary<int, IProfileDTO> IProfileDictionary = InvenProfileManager._getList();
		IProfileDTO _IProfileDTO = InvenProfileManager._getOne (IProfileDictionary, 0);
		
		int CurTheme = _IProfileDTO.CurTheme;
		int Stage_Index = 37000000;	//Home
		// For example, CurTheme 2 gives home stage row 37000200.
		Stage_Index += CurTheme * 100;

		//Stage Data
		DataStage_base _DataStage_base = new DataStage_base ();
		_DataStage_base._set (Stage_Index);

		_HomeDTO.StageIndex = Stage_Index;
		_HomeDTO.StageName = _DataStage_base.Name;
		_HomeDTO.StageIcon = _DataStage_base.Icon;
		_HomeDTO.Prefab_Theme = _DataStage_base.Prefab_Theme;
		
		//--------*
		//Background Audio Info
		_HomeDTO.AudioType = 0;
		_HomeDTO.AudioDelay = 10.0f;
		_HomeDTO.StageBGM = _DataStage_base.BGM;
		_HomeDTO.StageFX = _DataStage_base.FX;
		
		return _HomeDTO;
	}



	/// <summary>
	/// Starts a new cycle: theme and stage go back to 1, Recycle increases by one, and the same
	/// profile object is saved and returned.
	/// </summary>
	public static IProfileDTO _ResetStageProfile(IProfileDTO _IProfileDTO)
	{

		_IProfileDTO.CurTheme = 1;
		_IProfileDTO.CurStage = 1;
		_IProfileDTO.Recycle += 1;

		SaveLoader._saveInvenProfile (_IProfileDTO);
		
		return _IProfileDTO;
	}
	

	public static string _GetStageName(int Recycle, int Theme)
	{	//사용중인 Stage 이름.

		string _LogStageName = string.Empty;

		return _LogStageName;
	}

	public static string _GetRomanNumber(int No)
	{

		string[] Romenums  = new string[25];
		Romenums[0]="O";
		Romenums[1]="I";
		Romenums[2]="II";
		Romenums[3]="III";
		Romenums[4]="IV";
		Romenums[5]="V";
		Romenums[6]="VI";
		Romenums[7]="VII";
		Romenums[8]="VIII";
		Romenums[9]="IX";
		Romenums[10]="X";
		Romenums[11]="XI";
		Romenums[12]="XII";
		Romenums[13]="XIII";
		Romenums[14]="XIV";
		Romenums[15]="XV";
		Romenums[16]="XVI";
		Romenums[17]="XVII";
		Romenums[18]="XVIII";
		Romenums[19]="XIX";
		Romenums[20]="XX";
		Romenums[21]="XXI";
		Romenums[22]="XXII";
		Romenums[23]="XXIII";
		Romenums[24]="XXIV";

		// Only 0 to 24 are valid, with 0 mapped to "O"; any other index throws
		// IndexOutOfRangeException.
		return Romenums[No];
	}


}
