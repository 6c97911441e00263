// Issue 9: settings, music, the calculator and the screen shake, played through the host.
using System.Linq;
using System.Text.RegularExpressions;
using I2.Loc;
using UnityEngine;
using Xunit;

public class SettingsMusicCalcTests
{
    /// <summary>
    /// Builds a new Play in the given mode, reusing dir when one is passed. It taps the
    /// first-to-pass button, enters the four code dots and waits two seconds, so every test starts
    /// on the home screen. The language and music tests pass a saved Dir back in to check that
    /// stored choices survive a second run.
    /// </summary>
    static Play Unlocked(GameModeControl.GameMode mode = GameModeControl.GameMode.STEAM, string dir = null)
    {
        var play = new Play(mode, dir);
        play.Do("tap GraphicController FirstToPassClicked", "wait 1", "tap CodeDots IncreaseDotNum 1", "tap CodeDots IncreaseDotNum 1",
            "tap CodeDots IncreaseDotNum 0", "tap CodeDots IncreaseDotNum 5", "wait 2");
        return play;
    }

    /// <summary>
    /// Taps one keypad number button for each character of digits and then waits. It returns the
    /// host's output for the whole sequence so callers can search it for sounds and texts. The
    /// shake test passes 0.6 instead of 1 so the output is read before the shake has settled.
    /// </summary>
    static string Code(Play play, string digits, float wait = 1f)
    {
        return play.Do(digits.Select(d => "tap KeyPadControl NumberButtonClicked " + d).Append("wait " + wait).ToArray());
    }

    /// <summary>
    /// Maps each space-separated key to one calculator tap: "=" is equals, "C" is clear, a token
    /// starting with a digit is a number button, and "b" plus a base (b16, b2, b8) converts the
    /// display to that base. Anything else goes to the operation button as is. Keys must be
    /// separated by single spaces, because an empty token would fail on k[0]. Returns the display
    /// text after the last key.
    /// </summary>
    static string Calc(Play play, string keys)
    {
        foreach (var k in keys.Split(' '))
            play.Do(k == "=" ? "tap CalcAppControl EqualButtonClicked" : k == "C" ? "tap CalcAppControl ClearButtonClicked"
                : char.IsDigit(k[0]) ? "tap CalcAppControl NumButtonClicked " + k : k.StartsWith("b") ? "tap CalcAppControl HexButtonClicked " + k.Substring(1)
                : "tap CalcAppControl OperationButtonClicked " + k);
        return CalcAppControl.me.NumText.text;
    }

    [Fact]
    public void SettingsSwitchesAndBluetoothPairingPlayTheCallOnce()
    {
        using var play = Unlocked();
        var s = SettingsControl.me;
        // Arrow 3 opens the detail page whose toggles the rest of this test drives, and Detail3CV
        // must accept input before any toggle is tapped.
        play.Do("tap GraphicController StartAppsClicked SETTINGS", "wait 1", "tap SettingsControl ArrowButtonClicked 3", "wait 1");
        Assert.Equal(SettingsControl.LiveScreen.Detail, s.liveScreen);
        Assert.True(s.Detail3CV.interactable);
        // Switching airplane mode on only raises the flight alert and leaves the toggle off, so
        // the alert is dismissed with OK before the next taps.
        Assert.Contains("LB_ALERT_FLIGHT", play.Do("tap SettingsControl.AirToggle isOn true"));
        Assert.False(s.AirToggle.isOn);
        play.Do("tap AlarmControl OKClicked", "tap SettingsControl.SFXToggle isOn false", "tap SettingsControl.VibToggle isOn false",
            "tap SettingsControl.LocToggle isOn true", "tap SettingsControl.BlueToggle isOn true", "wait 1");
        // Both reads default to 1, so a 0 proves the switch wrote the value rather than leaving
        // the key absent; location is read through PlayerPrefsControl instead.
        Assert.Equal(0, PlayerPrefs.GetInt("SFX", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Vibration", 1));
        Assert.Equal(1, PlayerPrefsControl.me.GetVars("Location"));
        // With Bluetooth on, the device list shows at once, while the pass-code area appears only
        // after the 1.5-second wait and the passcode button tap.
        Assert.True(s.DeviceParent.activeSelf);
        Assert.False(s.PassCodeParent.activeSelf);
        play.Do("wait 1.5", "tap SettingsControl PassCodeButtonClicked", "wait 0.5");
        Assert.True(s.PassCodeParent.activeSelf);
        // The right code marks the device connected and sets BluetoothConnectCall to 1. After 150
        // more seconds the call label is logged, the counter is 2, the red button is fully visible
        // and the detail page still blocks raycasts.
        Code(play, "1015");
        Assert.Equal("LB_SETTINGS_BLUETOOTH_Y", s.DeviceConnectedText.text);
        Assert.Equal(1, PlayerPrefsControl.me.GetVars("BluetoothConnectCall"));
        Assert.Contains("LB_DICKEY_22", play.Do("wait 150"));
        Assert.Equal(2, PlayerPrefsControl.me.GetVars("BluetoothConnectCall"));
        Assert.Equal(1f, RedButtonControl.me.RedButtonCV.alpha);
        Assert.True(s.Detail3CV.blocksRaycasts);

        // Back to the menus, and pairing again connects without a second call.
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1");
        Assert.Equal(SettingsControl.LiveScreen.Menus, s.liveScreen);
        play.Do("tap SettingsControl ArrowButtonClicked 3", "wait 1", "tap SettingsControl PassCodeButtonClicked", "wait 0.5");
        // Here the counter already stands at 2, and only two things are checked: the chat cell
        // stays hidden, and the opening call label is not logged within ten seconds.
        Code(play, "0175");
        Assert.False(s.ChatCellParent.activeSelf);
        Assert.DoesNotContain("LB_DICKEY_1", play.Do("wait 10"));
    }

    [Fact]
    public void TheChosenLanguageRestartsTheGameAndStaysChosen()
    {
        // dir lives outside the first using block so that the second run, built after the first is
        // disposed, reads the same saved data.
        string dir;
        using (var play = Unlocked())
        {
            dir = play.Dir;
            // Choosing language 5 and then cancelling must leave LANGUAGE at its default 0, so
            // only a confirmed choice is stored.
            play.Do("tap GraphicController StartAppsClicked SETTINGS", "wait 1", "tap SettingsControl ArrowButtonClicked 2", "wait 1",
                "tap SettingsControl LanguageButtonClicked 5", "wait 0.5", "tap AlarmControl CancelClicked", "wait 1");
            Assert.Equal(0, PlayerPrefs.GetInt("LANGUAGE", 0));
            play.Do("tap SettingsControl LanguageButtonClicked 3");
            Assert.Equal("LB_ALERT_RESTART", AlarmControl.me.Content.text);
            // Confirming language 3 with OK takes the game back to the first screen within eight
            // seconds, with Japanese active.
            Assert.Contains("screen: FIRST_SCREEN", play.Do("wait 0.5", "tap AlarmControl OKSmallClicked", "wait 8"));
            Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
        }
        // The second run unlocks again on the same directory, and the settings page still shows
        // Japanese selected and English not.
        using (var again = Unlocked(dir: dir))
        {
            again.Do("tap GraphicController StartAppsClicked SETTINGS", "wait 1");
            Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
            Assert.True(SettingsControl.me.JapaneseV.enabled);
            Assert.False(SettingsControl.me.EnglishV.enabled);
        }
    }

    [Fact]
    public void ResetWipesProgressKeepsAKilledDickeySavesToTheCloudAndRestarts()
    {
        // The prefs are written directly before the reset, so there is progress to wipe and a kill
        // count to keep.
        using var play = Unlocked(GameModeControl.GameMode.MOBILE);
        PlayerPrefs.SetInt("Third", 1);
        PlayerPrefs.SetInt("KillDickey", 2);
        play.Do("tap GraphicController StartAppsClicked SETTINGS", "wait 1", "tap SettingsControl ResetButtonClicked", "wait 0.5",
            "tap AlarmControl OKSmallClicked", "wait 8");
        // After the reset the first screen is back and Third and MainLock are zero, while the kill
        // count keeps 2 both in PlayerPrefs and in the cloud variables.
        Assert.Equal(GameController.LiveScreen.FIRST_SCREEN, GameController.me.liveScreen);
        Assert.Equal(0, PlayerPrefs.GetInt("Third", 0));
        Assert.Equal(0, PlayerPrefsControl.me.GetVars("MainLock"));
        Assert.Equal(2, PlayerPrefs.GetInt("KillDickey", 0));
        Assert.Equal(0, Trollpants.CloudOnce.CloudVariables.Third);
        Assert.Equal(2, Trollpants.CloudOnce.CloudVariables.KillDickey);
    }

    [Fact]
    public void MusicPlaysPausesSkipsFollowsCallsAndKeepsItsChoices()
    {
        string dir;
        using (var play = Unlocked())
        {
            dir = play.Dir;
            var m = MusicAppControl.me;
            // Music is already playing once the phone is unlocked, before the music app is opened.
            Assert.True(m.BGMSource.isPlaying);
            play.Do("tap GraphicController StartAppsClicked MUSIC", "wait 1", "tap MusicAppControl PlayOrPauseButtonClicked");
            Assert.False(m.BGMSource.isPlaying);
            // Each PlayerPrefWantBGM read uses the opposite default, so each assertion proves a
            // written value: 0 after pausing, 1 after playing again.
            Assert.Equal(0, PlayerPrefs.GetInt("PlayerWantBGM", 1));
            play.Do("tap MusicAppControl PlayOrPauseButtonClicked", "tap MusicAppControl ForwardButtonClicked");
            Assert.Equal(1, PlayerPrefs.GetInt("PlayerWantBGM", 0));
            Assert.Equal("MusicClips1", m.BGMSource.clip.name);
            // Starting from MusicClips1, five more forward taps must pass MusicClips0 at some
            // point, so the clip list wraps around to its first clip.
            Assert.Contains("MusicClips0", play.Do(Enumerable.Repeat("tap MusicAppControl ForwardButtonClicked", 5).ToArray()));
            Assert.StartsWith("The rain song II\n", m.TitleText.text);
            play.Do("tap MusicAppControl BackButtonClicked", "tap MusicAppControl.VolumeSlider normalizedValue 0.8", "wait 0.5");
            // A slider position of 0.8 gives a source volume of 0.2, compared to three decimals.
            Assert.Equal(0.2f, m.BGMSource.volume, 3);
            // Within thirty seconds the next clip is logged as starting, as MusicClips1.
            Assert.Contains("sound MusicAppControl: MusicClips1", play.Do("wait 30"));
            // The second app opened brings the man's first call; the music waits for it to end.
            play.Do("tap UnderBarControl HomeButtonClicked", "wait 1", "tap GraphicController StartAppsClicked PHONE", "wait 3");
            // Three seconds after the phone opens, the connecting text shows an incoming call and
            // the music has stopped; it is logged as starting again within fifteen more seconds.
            Assert.Equal("LB_CALL_IC", PhoneAppControl.me.ConnectingText.text);
            Assert.False(m.BGMSource.isPlaying);
            Assert.Contains("sound MusicAppControl: MusicClips1", play.Do("wait 15"));
        }
        // This run is not unlocked, yet the slider already reads 0.8, so the position is restored
        // at start-up.
        using (var again = new Play(dir: dir))
            Assert.Equal(0.8f, MusicAppControl.me.VolumeSlider.normalizedValue, 3);
    }

    [Fact]
    public void CalculatorWorksDigitsOperationsBasesAndClear()
    {
        using var play = Unlocked();
        play.Do("tap GraphicController StartAppsClicked CALC", "wait 1");
        // 12 + 4 gives 16 and 10 / 4 gives 2.5, each read after "=".
        Assert.Equal("16", Calc(play, "1 2 + 4 ="));
        Assert.Equal("2.5", Calc(play, "1 0 / 4 ="));
        // 25 converted to base 16 gives 19 (1×16 + 9), and NumButton1 stays disabled until C
        // clears the display and enables it again.
        Assert.Equal("19", Calc(play, "2 5 b16"));
        Assert.False(CalcAppControl.me.NumButton1.interactable);
        Assert.Equal("", Calc(play, "C"));
        Assert.True(CalcAppControl.me.NumButton1.interactable);
        // 6 in base 2 gives 110, 15 in base 8 gives 17 (1×8 + 7), and 9999999999 in base 16 gives
        // 2540BE3FF, a value too large for 32 bits.
        Assert.Equal("110", Calc(play, "6 b2"));
        Assert.Equal("17", Calc(play, "C 1 5 b8"));
        Assert.Equal("2540BE3FF", Calc(play, "C 9 9 9 9 9 9 9 9 9 9 b16"));
        // A chain works out the pending pair with its own operator; a lone 0 is an operand.
        Assert.Equal("16", Calc(play, "C 5 + 3 * 2 ="));
        // 5 + 3 * 2 gives 16 because 5 + 3 = 8 is settled when * is pressed, and then 8 × 2 = 16.
        // 5 * 0 shows that a zero operand yields 0, and 9 - 005 reads the leading zeros as 5,
        // giving 4.
        Assert.Equal("0", Calc(play, "5 * 0 ="));
        Assert.Equal("4", Calc(play, "9 - 0 0 5 ="));
        // The expected text comes from .NET's own formatting of 5d / 0d, positive infinity, so the
        // check holds whatever the culture's infinity symbol is.
        Assert.Equal((5d / 0d).ToString(), Calc(play, "5 / 0 ="));
    }

    [Fact]
    public void AWrongCodeShakesAndRumblesUntilTheShakeIsOverEvenWithVibrationOff()
    {
        using var play = Unlocked();
        var cam = CameraController.me;
        var rest = cam.transform.localPosition;
        play.Do("tap GraphicController StartAppsClicked SETTINGS", "wait 1", "tap SettingsControl ArrowButtonClicked 3", "wait 1",
            "tap SettingsControl.BlueToggle isOn true", "wait 2.5", "tap SettingsControl PassCodeButtonClicked", "wait 0.5");
        // Read 0.6 seconds after the last digit, the camera is still off its rest position. Two
        // seconds later it is back at rest, the code dots are hidden and the device is still not
        // connected.
        Assert.Contains("sound CameraController", Code(play, "1234", 0.6f));
        Assert.NotEqual(rest, cam.transform.localPosition);
        play.Do("wait 2");
        Assert.Equal(rest, cam.transform.localPosition);
        Assert.Equal(0f, KeyPadControl.me.PassCodeNumCV.alpha);
        Assert.Equal("LB_SETTINGS_BLUETOOTH_N", SettingsControl.me.DeviceConnectedText.text);

        play.Do("tap SettingsControl.VibToggle isOn false", "tap SettingsControl PassCodeButtonClicked", "wait 0.5");
        // With vibration off, the code plus five more seconds logs the camera sound exactly once,
        // and afterwards the camera's AudioSource is idle and the camera is at rest.
        var rumble = Code(play, "1234") + play.Do("wait 5");
        Assert.Single(Regex.Matches(rumble, "sound CameraController"));
        Assert.False(cam.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(rest, cam.transform.localPosition);

        play.Do("tap SettingsControl.SFXToggle isOn false", "tap SettingsControl.VibToggle isOn true", "tap SettingsControl PassCodeButtonClicked", "wait 0.5");
        // With SFX off, the camera sound is never logged, even with vibration back on.
        Assert.DoesNotContain("sound CameraController", Code(play, "1234"));
    }
}
