// Issue 11: game modes, cloud save and Steam, debug keys, restart, the tools in src.
using System.IO;
using System.Linq;
using Steamworks;
using Trollpants.CloudOnce;
using UnityEngine;
using Xunit;
using Mode = GameModeControl.GameMode;

public class ModesTests
{
    /// <summary>
    /// Achievement names in bonus order: SetDecorations n must unlock Names[n-1], and the Steam
    /// check compares them in this order.
    /// </summary>
    static readonly string[] Names = { "Medal", "Emergency", "Room430", "PeepingTom", "Button", "SpeedUp", "Resist", "HuntingDog" };

    // Unlocks the phone and calls 112: the emergency call ends with bonus 2.
    static string Emergency(Play play) => play.Do("tap GraphicController FirstToPassClicked", "wait 1", "tap CodeDots IncreaseDotNum 1",
        "tap CodeDots IncreaseDotNum 1", "tap CodeDots IncreaseDotNum 0", "tap CodeDots IncreaseDotNum 5", "wait 2",
        "tap GraphicController StartAppsClicked PHONE", "wait 1", "tap PhoneAppControl CallNumInput 1", "tap PhoneAppControl CallNumInput 1",
        "tap PhoneAppControl CallNumInput 2", "tap PhoneAppControl CallButtonClicked", "wait 100");

    [Fact]
    public void MobileSavesToTheCloudAndAFreshStartGetsTheProgressBack()
    {
        // MOBILE mode shows the trophy button, reports the emergency achievement through CloudOnce
        // and mirrors EmergencyBonus into its cloud variable.
        var play = new Play(Mode.MOBILE);
        Assert.True(CloudControl.me.TrophyButton.activeSelf);
        Assert.Contains("achievement CloudOnce: Emergency", Emergency(play));
        Assert.Equal(1, CloudVariables.EmergencyBonus);
        // Dispose ends the first session before its folder is reused. WriteAllText replaces
        // player.prefs with a single tab-separated key, so EmergencyBonus can only come back from
        // the cloud when the new MOBILE Play opens the same Dir.
        play.Dispose();
        File.WriteAllText(Path.Combine(play.Dir, "player.prefs"), "Third\t1\n");
        using var again = new Play(Mode.MOBILE, play.Dir);
        Assert.Equal(1, PlayerPrefs.GetInt("EmergencyBonus"));
        Assert.Equal(1, PlayerPrefs.GetInt("Third"));
        // The top bar's emergency sprite returns together with the restored bonus.
        Assert.Equal("EmergencySprite", TopBarControl.me.EmergencyImage.sprite.name);
    }

    [Fact]
    public void SteamUnlocksTheBonusAndStoresTheProgress()
    {
        // STEAM hides the trophy button and reports through the Steam user stats instead.
        using var play = new Play(Mode.STEAM);
        Assert.False(CloudControl.me.TrophyButton.activeSelf);
        var said = Emergency(play);
        Assert.Contains("steam: SetAchievement Emergency", said);
        Assert.Contains("steam: SetStat EmergencyBonus 1", said);
        Assert.Equal(1, SteamUserStats.StoredStats["EmergencyBonus"]);
        // Storing writes a full set of 21 stats, not only EmergencyBonus.
        Assert.Equal(21, SteamUserStats.StoredStats.Count);
        Assert.Contains("Emergency", SteamUserStats.StoredAchievements);
    }

    [Fact]
    public void BonusesOneToEightUnlockTheirOwnAchievementOnce()
    {
        using (var play = new Play(Mode.MOBILE))
        {
            // Each bonus is set twice, so a repeat must not unlock again. CloudAchievementChange 9
            // is outside 1 to 8 and must add nothing, which leaves the list equal to Names.
            for (int n = 1; n <= 8; n++) play.Do("tap TopBarControl SetDecorations " + n, "tap TopBarControl SetDecorations " + n);
            play.Do("tap CloudControl CloudAchievementChange 9");
            Assert.Equal(Names, Cloud.UnlockedAchievements);
            // Bonus 8, HuntingDog, sets the DogBonus cloud variable.
            Assert.Equal(1, CloudVariables.DogBonus);
        }
        using var steam = new Play(Mode.STEAM);
        // The outputs of the eight taps are joined, and only their SetAchievement lines are
        // compared, in order.
        var said = string.Concat(Enumerable.Range(1, 8).Select(n => steam.Do("tap TopBarControl SetDecorations " + n)));
        Assert.Equal(Names.Select(n => "steam: SetAchievement " + n), said.Split('\n').Where(l => l.StartsWith("steam: SetAch")));
    }

    [Fact]
    public void OperationKeysSetProgressTakeAScreenshotMoveTheClockAndWipe()
    {
        using (var steam = new Play(Mode.STEAM))
        {
            // The debug keys do nothing outside OPERATION mode, so Fourth stays at 0.
            steam.Do("key Q", "key W", "key D");
            Assert.Equal(0, PlayerPrefs.GetInt("Fourth"));
        }
        using var play = new Play(Mode.OPERATION);
        play.Do("key Q");
        // Q sets two progress keys to 1. W sets five more keys and raises KillDickey to 2.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Fourth"), PlayerPrefs.GetInt("KillDickey")));
        play.Do("key W");
        Assert.All(new[] { "Zero", "Tenth", "Break", "Bonus", "DogBonus" }, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));
        Assert.Equal(2, PlayerPrefs.GetInt("KillDickey"));
        // The A key's output is split on spaces and colons, and the second piece is the screenshot
        // file name. The file lands in the working directory and is deleted after the check.
        var shot = play.Do("key A").Split(' ', ':')[1];
        Assert.Matches(@"^Screenshot\d+\.png$", shot);
        Assert.True(File.Exists(shot));
        File.Delete(shot);
        // T sets the clock to 23:59, and Y moves it forward one day.
        play.Do("key T");
        Assert.Equal("2014-11-04 23:59", ClockController.me.GetDateTime().ToString("yyyy-MM-dd HH:mm"));
        play.Do("key Y");
        Assert.Equal("2014-11-05 23:59", ClockController.me.GetDateTime().ToString("yyyy-MM-dd HH:mm"));
        // D wipes progress: it clears the Steam achievements and resets Zero to 0.
        Assert.Contains("steam: ClearAchievement HuntingDog", play.Do("key D"));
        Assert.Equal(0, PlayerPrefs.GetInt("Zero"));
    }

    [Fact]
    public void RestartWithRKeepsProgressButFestWipesItAndLanguageAndSpeedTests()
    {
        using (var play = new Play(Mode.STEAM))
        {
            // Zero is set by hand to see whether the restart keeps it.
            PlayerPrefs.SetInt("Zero", 1);
            var logo = LogoControl.me;
            play.Do("tap GameController TestLanguage 2");
            Assert.Equal("Korean", I2.Loc.LocalizationManager.CurrentLanguage);
            // R restarts the game. After 6 s a new LogoControl instance exists, the language is
            // back to English and Zero is still 1.
            play.Do("tap GameController TestLanguage 1", "key R", "wait 6");
            Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
            Assert.NotSame(logo, LogoControl.me);
            Assert.Equal(1, PlayerPrefs.GetInt("Zero"));
            // AdjustSpeed 2 sets Time.timeScale to 2. A wait of 10 then takes exactly 50 engine
            // frames.
            play.Do("tap GameController AdjustSpeed 2");
            int frames = Engine.FrameCount;
            play.Do("wait 10");
            Assert.Equal(2f, Time.timeScale);
            Assert.Equal(50, Engine.FrameCount - frames);
        }
        using var fest = new Play(Mode.FEST);
        PlayerPrefs.SetInt("Zero", 1);
        // In FEST mode the same R restart wipes Zero.
        fest.Do("key R", "wait 6");
        Assert.Equal(0, PlayerPrefs.GetInt("Zero"));
    }

    [Fact]
    public void TheToolsPrintTheCharacterSetAndSpawnTwelveAts()
    {
        using var play = new Play();
        // Without replicaJP.txt in the working directory, the tool reports a
        // FileNotFoundException. With the file, it logs the text and then its distinct characters
        // in first-seen order, so ことこば abca becomes ことば abc.
        Assert.Contains("FileNotFoundException", play.Do("add ChatacterSetControl"));
        File.WriteAllText("replicaJP.txt", "ことこば abca");
        try
        {
            var said = play.Do("add ChatacterSetControl");
            Assert.Contains("log: ことこば abca", said);
            Assert.Contains("log: ことば abc", said);
        }
        finally { File.Delete("replicaJP.txt"); }
        // Together these three scripts leave exactly 12 TextMeshPro objects whose text is @.
        play.Do("add Benchmark03", "add MyExampleScript", "add EventController");
        Assert.Equal(12, Host.Live(typeof(TMPro.TextMeshPro)).Count(t => ((TMPro.TextMeshPro)t).text == "@"));
    }
}
