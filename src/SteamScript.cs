using UnityEngine;
using Steamworks;

/// <summary>
/// The Steam side of CloudControl: the same eight achievements as the CloudOnce build, and the 21
/// progress keys stored as Steam stats. Steam is started in Start for the Steam build, and on first
/// use otherwise (the OPERATION debug reset calls ResetAllAchivements in any build).
/// </summary>
public class SteamScript : MonoBehaviour
{
	public static SteamScript me;

	// Achievement n of CloudControl.CloudAchievementChange is AchievementNames[n - 1].
	static readonly string[] AchievementNames = { "Medal", "Emergency", "Room430", "PeepingTom", "Button", "SpeedUp", "Resist", "HuntingDog" };

	// The PlayerPrefs keys that CloudControl.CloudSave sends to the cloud.
	static readonly string[] ScoreKeys = { "Zero", "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "Tenth", "KillDickey", "Break", "Bonus", "EmergencyBonus", "StanleyBonus", "PeepingTomBonus", "PaperBonus", "FastBonus", "GandiBonus", "DogBonus" };

	bool initialized;

	void Awake()
	{
		me = this;
	}

	void Start()
	{
		if (GameModeControl.me.gameMode == GameModeControl.GameMode.STEAM)
		{
			SteamReady();
		}
	}

	bool SteamReady()
	{
		if (!initialized)
		{
			initialized = SteamAPI.Init();
		}
		return initialized;
	}

	/// <summary>
	/// Unlocks achievement num (1 to 8); other numbers do nothing.
	/// </summary>
	public void AchievementStatusChange(int num)
	{
		if (num < 1 || num > AchievementNames.Length || !SteamReady())
		{
			return;
		}
		SteamUserStats.SetAchievement(AchievementNames[num - 1]);
		SteamUserStats.StoreStats();
	}

	public void SaveScores()
	{
		if (!SteamReady())
		{
			return;
		}
		foreach (string key in ScoreKeys)
		{
			SteamUserStats.SetStat(key, PlayerPrefs.GetInt(key, 0));
		}
		// One store carries every stat set above.
		SteamUserStats.StoreStats();
	}

	public void ResetAllAchivements()
	{
		if (!SteamReady())
		{
			return;
		}
		foreach (string name in AchievementNames)
		{
			SteamUserStats.ClearAchievement(name);
		}
		SteamUserStats.StoreStats();
	}
}
