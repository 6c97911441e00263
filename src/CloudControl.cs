/*
 * Moves saved progress between PlayerPrefs and the platform backend chosen by
 * GameModeControl.me.gameMode. In MOBILE mode, Awake starts CloudOnce, and when initialization
 * completes the nonzero cloud variables are copied into PlayerPrefs under matching keys.
 * CloudAchievementChange turns a number from 1 to 8 into a CloudOnce unlock or a SteamScript call,
 * then always runs CloudSave. CloudSave writes every PlayerPrefs key back to the cloud variables
 * and saves in MOBILE mode, or hands off to SteamScript.me.SaveScores in STEAM mode.
 */
using UnityEngine;

public class CloudControl : MonoBehaviour {

	/// <summary>
	/// Activated only in MOBILE mode; in other modes it keeps whatever active state the scene gives
	/// it.
	/// </summary>
	public GameObject TrophyButton;

	/// <summary>
	/// Assigned in Awake so other scripts can reach this instance without a reference; a later
	/// Awake on another instance replaces it.
	/// </summary>
	public static CloudControl me;

	void Awake(){
		me = this;
		// GameModeControl.me must already be assigned when this Awake runs, otherwise this line
		// throws a NullReferenceException.
		if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
			TrophyButton.SetActive (true);
			// The handler is attached before Initialize is called, so a completion raised during
			// initialization still reaches it.
			Trollpants.CloudOnce.Cloud.OnInitializeComplete += CloudOnceInitializeComplete;
			Trollpants.CloudOnce.Cloud.Initialize (true, true, true);
		}
	}

	public void CloudOnceInitializeComplete (){
		// Detaching first means a later completion event does not copy cloud values over local
		// progress a second time.
		Trollpants.CloudOnce.Cloud.OnInitializeComplete -= CloudOnceInitializeComplete;

		// A cloud value of 0 leaves the local key untouched, so local First=5 with cloud First=0
		// stays 5, while cloud First=3 replaces local 5 with 3 because no larger-value check is
		// made.
		if(Trollpants.CloudOnce.CloudVariables.Zero != 0)
			PlayerPrefs.SetInt ("Zero", Trollpants.CloudOnce.CloudVariables.Zero);

		if(Trollpants.CloudOnce.CloudVariables.First != 0)
			PlayerPrefs.SetInt ("First", Trollpants.CloudOnce.CloudVariables.First);

		if(Trollpants.CloudOnce.CloudVariables.Second != 0)
			PlayerPrefs.SetInt ("Second", Trollpants.CloudOnce.CloudVariables.Second);

		if(Trollpants.CloudOnce.CloudVariables.Third != 0)
			PlayerPrefs.SetInt ("Third", Trollpants.CloudOnce.CloudVariables.Third);

		if(Trollpants.CloudOnce.CloudVariables.Fourth != 0)
			PlayerPrefs.SetInt ("Fourth", Trollpants.CloudOnce.CloudVariables.Fourth);

		if(Trollpants.CloudOnce.CloudVariables.Fifth != 0)
			PlayerPrefs.SetInt ("Fifth", Trollpants.CloudOnce.CloudVariables.Fifth);

		if(Trollpants.CloudOnce.CloudVariables.Sixth != 0)
			PlayerPrefs.SetInt ("Sixth", Trollpants.CloudOnce.CloudVariables.Sixth);

		if(Trollpants.CloudOnce.CloudVariables.Seventh != 0)
			PlayerPrefs.SetInt ("Seventh", Trollpants.CloudOnce.CloudVariables.Seventh);

		if(Trollpants.CloudOnce.CloudVariables.Eighth != 0)
			PlayerPrefs.SetInt ("Eighth", Trollpants.CloudOnce.CloudVariables.Eighth);

		if(Trollpants.CloudOnce.CloudVariables.Ninth != 0)
			PlayerPrefs.SetInt ("Ninth", Trollpants.CloudOnce.CloudVariables.Ninth);

		if(Trollpants.CloudOnce.CloudVariables.Tenth != 0)
			PlayerPrefs.SetInt ("Tenth", Trollpants.CloudOnce.CloudVariables.Tenth);

		if(Trollpants.CloudOnce.CloudVariables.KillDickey != 0)
			PlayerPrefs.SetInt ("KillDickey", Trollpants.CloudOnce.CloudVariables.KillDickey);

		if(Trollpants.CloudOnce.CloudVariables.Break != 0)
			PlayerPrefs.SetInt ("Break", Trollpants.CloudOnce.CloudVariables.Break);

		if(Trollpants.CloudOnce.CloudVariables.Bonus != 0)
			PlayerPrefs.SetInt ("Bonus", Trollpants.CloudOnce.CloudVariables.Bonus);

		if(Trollpants.CloudOnce.CloudVariables.EmergencyBonus != 0)
			PlayerPrefs.SetInt ("EmergencyBonus", Trollpants.CloudOnce.CloudVariables.EmergencyBonus);

		if(Trollpants.CloudOnce.CloudVariables.StanleyBonus != 0)
			PlayerPrefs.SetInt ("StanleyBonus", Trollpants.CloudOnce.CloudVariables.StanleyBonus);

		if(Trollpants.CloudOnce.CloudVariables.PeepingTomBonus != 0)
			PlayerPrefs.SetInt ("PeepingTomBonus", Trollpants.CloudOnce.CloudVariables.PeepingTomBonus);
	
		if(Trollpants.CloudOnce.CloudVariables.PaperBonus != 0)
			PlayerPrefs.SetInt ("PaperBonus", Trollpants.CloudOnce.CloudVariables.PaperBonus);

		if(Trollpants.CloudOnce.CloudVariables.FastBonus != 0)
			PlayerPrefs.SetInt ("FastBonus", Trollpants.CloudOnce.CloudVariables.FastBonus);

		if(Trollpants.CloudOnce.CloudVariables.GandiBonus != 0)
			PlayerPrefs.SetInt ("GandiBonus", Trollpants.CloudOnce.CloudVariables.GandiBonus);

		if(Trollpants.CloudOnce.CloudVariables.DogBonus != 0)
			PlayerPrefs.SetInt ("DogBonus", Trollpants.CloudOnce.CloudVariables.DogBonus);
	}

	/// <summary>
	/// Maps 1 Medal, 2 Emergency, 3 Room430, 4 PeepingTom, 5 Button, 6 SpeedUp, 7 Resist, 8
	/// HuntingDog; in STEAM mode the same number is passed to SteamScript.me.
	/// </summary>
	public void CloudAchievementChange(int num){
		// A number outside 1 to 8 matches no case, unlocks nothing, and still reaches the save
		// below.
		switch(num){
		case 1:
			// A mode that is neither MOBILE nor STEAM skips the unlock in every case.
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.Medal.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (1);
			}
			break;
		case 2:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.Emergency.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (2);
			}
			break;
		case 3:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.Room430.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (3);
			}
			break;
		case 4:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.PeepingTom.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (4);
			}
			break;
		case 5:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.Button.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (5);
			}
			break;
		case 6:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.SpeedUp.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (6);
			}
			break;
		case 7:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.Resist.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (7);
			}
			break;
		case 8:
			if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
				Trollpants.CloudOnce.Achievements.HuntingDog.Unlock (null);
			} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
				SteamScript.me.AchievementStatusChange (8);
			}
			break;
		}
		// The save runs after every call, whatever the number, so progress stored in PlayerPrefs
		// is pushed along with the achievement.
		CloudSave ();
	}

	/// <summary>
	/// Unlike the load in CloudOnceInitializeComplete, zeros are written here: a missing key reads
	/// as 0 and sets the cloud variable to 0.
	/// </summary>
	public void CloudSave (){
		if (GameModeControl.me.gameMode == GameModeControl.GameMode.MOBILE) {
			Trollpants.CloudOnce.CloudVariables.Zero = PlayerPrefs.GetInt ("Zero", 0);
			Trollpants.CloudOnce.CloudVariables.First = PlayerPrefs.GetInt ("First", 0);
			Trollpants.CloudOnce.CloudVariables.Second = PlayerPrefs.GetInt ("Second", 0);
			Trollpants.CloudOnce.CloudVariables.Third = PlayerPrefs.GetInt ("Third", 0);
			Trollpants.CloudOnce.CloudVariables.Fourth = PlayerPrefs.GetInt ("Fourth", 0);
			Trollpants.CloudOnce.CloudVariables.Fifth = PlayerPrefs.GetInt ("Fifth", 0);
			Trollpants.CloudOnce.CloudVariables.Sixth = PlayerPrefs.GetInt ("Sixth", 0);
			Trollpants.CloudOnce.CloudVariables.Seventh = PlayerPrefs.GetInt ("Seventh", 0);
			Trollpants.CloudOnce.CloudVariables.Eighth = PlayerPrefs.GetInt ("Eighth", 0);
			Trollpants.CloudOnce.CloudVariables.Ninth = PlayerPrefs.GetInt ("Ninth", 0);
			Trollpants.CloudOnce.CloudVariables.Tenth = PlayerPrefs.GetInt ("Tenth", 0);
			Trollpants.CloudOnce.CloudVariables.KillDickey = PlayerPrefs.GetInt ("KillDickey", 0);
			Trollpants.CloudOnce.CloudVariables.Break = PlayerPrefs.GetInt ("Break", 0);
			Trollpants.CloudOnce.CloudVariables.Bonus = PlayerPrefs.GetInt ("Bonus", 0);
			Trollpants.CloudOnce.CloudVariables.EmergencyBonus = PlayerPrefs.GetInt ("EmergencyBonus", 0);
			Trollpants.CloudOnce.CloudVariables.StanleyBonus = PlayerPrefs.GetInt ("StanleyBonus", 0);
			Trollpants.CloudOnce.CloudVariables.PeepingTomBonus = PlayerPrefs.GetInt ("PeepingTomBonus", 0);
			Trollpants.CloudOnce.CloudVariables.PaperBonus = PlayerPrefs.GetInt ("PaperBonus", 0);
			Trollpants.CloudOnce.CloudVariables.FastBonus = PlayerPrefs.GetInt ("FastBonus", 0);
			Trollpants.CloudOnce.CloudVariables.GandiBonus = PlayerPrefs.GetInt ("GandiBonus", 0);
			Trollpants.CloudOnce.CloudVariables.DogBonus = PlayerPrefs.GetInt ("DogBonus", 0);
			// Storage is saved once, after all 21 variables have been assigned.
			Trollpants.CloudOnce.Cloud.Storage.Save ();
		} else if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM) {
			// Steam mode leaves the PlayerPrefs copying to SteamScript.me; any other mode saves
			// nothing.
			SteamScript.me.SaveScores ();
		}
	}
}
