/*
 * Drives a fresh game through the lock screen, the passcode pad and the emergency dialler with
 * scripted Play commands, then checks the current screen, saved variables, notifications and clock
 * displays. Each test opens and disposes its own Play, and waits add up, so later checks depend on
 * everything run before them. Go turns screen-button names into GraphicController taps a second
 * apart. Code taps the CodeDots pad once per digit and then waits a second so the pad can judge
 * the full code before the asserts run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Screen = GameController.LiveScreen;

public class LockScreenTests
{
    static Screen Live => GameController.me.liveScreen;
    static int Var(string key) => PlayerPrefsControl.me.GetVars(key);

    /// <summary>
    /// Each character becomes its own IncreaseDotNum tap with no wait between taps. For "1105" that
    /// is taps with 1, 1, 0 and 5, then "wait 1".
    /// </summary>
    static string Code(Play play, string digits) => play.Do(digits.Select(d => "tap CodeDots IncreaseDotNum " + d).Append("wait 1").ToArray());

    // Taps of GraphicController's screen buttons, a second apart.
    static string[] Go(params string[] clicks) => clicks.SelectMany(c => new[] { "tap GraphicController " + c + "Clicked", "wait 1" }).ToArray();

    [Fact]
    public void LeavingTheLockScreenBringsTheMothersMissedCallAndTextsThenTheTeachers()
    {
        using var play = new Play();
        play.Do(Go("FirstToPass"));
        Assert.Equal(Screen.PASSCODE, Live);
        // Passing to the passcode screen raises MainLock to 1. Unlocking later raises it to 2.
        Assert.Equal(1, Var("MainLock"));
        Assert.True(MusicAppControl.me.BGMSource.isPlaying);
        play.Do(Go("PassToCall"));
        Assert.Equal(Screen.EMERGENCY_CALL, Live);
        play.Do(Go("CallToPass", "PassToFirst"));
        Assert.Equal(Screen.FIRST_SCREEN, Live);
        // This second round trip goes back through CallToFirst, so both return routes from the
        // dialler are covered.
        play.Do(Go("FirstToPass", "PassToCall", "CallToFirst"));
        Assert.Equal(Screen.FIRST_SCREEN, Live);

        // After ten more seconds on the first screen, the mother's call has rung unanswered. It is
        // filed in the history with RCM 3, the code the phone tests also expect for calls that
        // ring on a locked or declined phone.
        play.Do("wait 10");
        var nc = NotificationController.me;
        Assert.Equal(1, nc.MissedCallNum);
        Assert.Equal(3, PhoneAppControl.me.HistoryList[0].RCM);
        Assert.Equal("LB_NOTI_INCOMING", nc.TextText.text);
        // The call line is only checked with Contains, while the text line below is matched whole,
        // including the font tag around its count.
        Assert.Contains(">1</font> LB_FIRST_MC", NotiChanger.me.MissedCalls.text);

        play.Do("wait 10");
        Assert.Equal(3, nc.MissedTextNum);
        Assert.Equal("<font=\"Replica6 SDF\">3</font> LB_FIRST_MMS", NotiChanger.me.MissedTexts.text);

        // Sixty more seconds bring two teacher texts and raise the count from 3 to 5. The show
        // dump is searched only for the start of a teacher key.
        var shown = play.Do("wait 60", "show NotificationController");
        Assert.Equal(5, nc.MissedTextNum);
        Assert.Contains("TextText: LB_TEACHER_1_", shown);
    }

    [Fact]
    public void TheRightCodeOpensTheHomeScreenWithTheLockScreenTextsFiledAndBadged()
    {
        using var play = new Play();
        // Twenty seconds on the passcode screen let the mother's call and texts arrive before the
        // code is entered. The unlock must then file the teacher's texts into the message history
        // and copy the missed counts onto the home badges.
        play.Do("tap GraphicController FirstToPassClicked", "wait 20");
        Code(play, "1105");
        Assert.Equal(Screen.MAIN_1, Live);
        Assert.Equal(2, Var("MainLock"));
        Assert.Equal(2, Var("TeacherFirstMessage"));
        Assert.Contains(MessageAppControl.me.HistoryList, m => m.Content == "LB_TEACHER_1_3");
        Assert.Equal("1", MainAppsControl.me.PhoneNotiText.text);
        // The badge is compared with MissedTextNum rather than a literal, so the check follows
        // whatever count the unlock leaves.
        Assert.Equal(NotificationController.me.MissedTextNum.ToString(), MainAppsControl.me.MessageNotiText.text);
    }

    [Fact]
    public void AWrongCodeShakesAndClearsTheDotsALeadingZeroStillUnlocksAnd4989OpensThePartition()
    {
        using (var play = new Play())
        {
            play.Do(Go("FirstToPass"));
            var dots = (CodeDots)Host.Resolve("CodeDots");
            // 1234 is a wrong code. After 0.2 s the camera shakes, and a second later the pad is
            // still on PASSCODE with every dot back to EmptyDot.
            play.Do("tap CodeDots IncreaseDotNum 1", "tap CodeDots IncreaseDotNum 2", "tap CodeDots IncreaseDotNum 3",
                "tap CodeDots IncreaseDotNum 4", "wait 0.2");
            Assert.True(CameraController.me.shake > 0f);
            play.Do("wait 1");
            Assert.Equal(Screen.PASSCODE, Live);
            Assert.Same(dots.EmptyDot, dots.FirstDot.sprite);
            Assert.Same(dots.EmptyDot, dots.FourthDot.sprite);

            // A code that starts with 0 must also be accepted: 0511 reaches MAIN_1, the same
            // screen 1105 reaches.
            Code(play, "0511");
            Assert.Equal(Screen.MAIN_1, Live);
        }
        // A second Play is needed because the first one has already unlocked. 4989 opens PARTITION
        // instead of MAIN_1 but still sets MainLock to 2, like a normal unlock.
        using (var play = new Play())
        {
            play.Do(Go("FirstToPass"));
            Code(play, "4989");
            Assert.Equal(Screen.PARTITION, Live);
            Assert.Equal(2, Var("MainLock"));
        }
    }

    [Fact]
    public void AnEmergencyNumberConnectsTheScriptedChatAndEndsWithTheHangUpAndTheBonus()
    {
        using var play = new Play();
        play.Do(Go("FirstToPass", "PassToCall"));
        // Typing 1, 1 and 3, deleting once and then typing 2 leaves 112. This also checks that
        // DeleteText removes only the last digit.
        play.Do("tap CallNum CallNumInput 1", "tap CallNum CallNumInput 1", "tap CallNum CallNumInput 3", "tap CallNum DeleteText",
            "tap CallNum CallNumInput 2", "tap CallNum CallButtonClicked", "wait 6");
        // Six seconds after the call button, the emergency call is connected. Hanging up stays
        // disabled while its scripted chat runs.
        Assert.Equal(1, Var("EmergencyCall"));
        Assert.True(GameController.me.IsOnThePhone);
        Assert.False(CallNum.me.HookOffButton.interactable);

        // After 120 s the chat is over and the hang-up button works again. EmergencyBonus is read
        // straight from PlayerPrefs rather than through PlayerPrefsControl.
        play.Do("wait 120");
        Assert.True(CallNum.me.HookOffButton.interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("EmergencyBonus"));
        play.Do("tap CallNum HookOffButtonClicked false", "wait 1");
        Assert.False(GameController.me.IsOnThePhone);
        Assert.Equal(2, Var("EmergencyCall"));
    }

    [Fact]
    public void OnlyAFirstEmergencyNumberConnectsAndAnEmptyNumberDoesNothing()
    {
        using var play = new Play();
        play.Do(Go("FirstToPass", "PassToCall"));
        // With nothing typed, the call button starts no call.
        play.Do("tap CallNum CallButtonClicked", "wait 1");
        Assert.False(GameController.me.IsOnThePhone);

        // A number that is not an emergency number gets LB_EMERGENCY_ONLY on the connecting line
        // after 4.6 s and never connects. EmergencyCall stays at 0.
        var said = play.Do("tap CallNum CallNumInput 5", "tap CallNum CallNumInput 11", "tap CallNum CallButtonClicked", "wait 4.6");
        Assert.Contains("text CallNum/ConnectingText: LB_EMERGENCY_ONLY", said);
        play.Do("wait 2");
        Assert.False(GameController.me.IsOnThePhone);
        Assert.Equal(0, Var("EmergencyCall"));

        // EmergencyCall at 2 marks the emergency call as already made. Even 911 is then answered
        // with LB_EMERGENCY_ONLY, and the variable does not move.
        PlayerPrefsControl.me.SetVars("EmergencyCall", 2);
        play.Do("tap CallNum DeleteText", "tap CallNum DeleteText", "tap CallNum CallNumInput 911", "tap CallNum CallButtonClicked", "wait 4.6");
        Assert.Equal("911", CallNum.me.InputText.text);
        Assert.Equal("LB_EMERGENCY_ONLY", CallNum.me.ConnectingText.text);
        Assert.Equal(2, Var("EmergencyCall"));
    }

    [Fact]
    public void BannersAndTimelineRowsOnTheLockedScreensLeadToThePasscode()
    {
        using var play = new Play();
        play.Do(Go("FirstToPass", "PassToFirst"));
        // Fourteen and a half seconds on the first screen let the banners appear before their
        // buttons are tapped.
        play.Do("wait 14.5");
        // On a locked phone, a banner tap leads to the passcode screen instead of into an app.
        // Tapping banners again from there keeps PASSCODE.
        play.Do("tap NotificationController PhoneButtonClicked", "wait 1");
        Assert.Equal(Screen.PASSCODE, Live);
        play.Do("tap NotificationController PhoneButtonClicked", "tap NotificationController TextButtonClicked", "wait 1");
        Assert.Equal(Screen.PASSCODE, Live);

        play.Do(Go("PassToCall"));
        // The emergency dialler counts as locked too: a text banner tapped there also goes to
        // PASSCODE.
        play.Do("wait 2", "tap NotificationController TextButtonClicked", "wait 1");
        Assert.Equal(Screen.PASSCODE, Live);

        play.Do(Go("PassToFirst"));
        // DownButtonClicked opens the timeline (status 2). A row tap while locked goes to the
        // passcode and closes the timeline back to status 0.
        play.Do("tap TimeLineControl DownButtonClicked", "wait 1");
        Assert.Equal(2, TimeLineControl.me.TimeLineStatus);
        play.Do("tap UnreadNotiButton#1 ButtonClicked", "wait 1");
        Assert.Equal(Screen.PASSCODE, Live);
        Assert.Equal(0, TimeLineControl.me.TimeLineStatus);
    }

    [Fact]
    public void TheTopBarTimeAndTheBigClockFollowTheGameClockMinuteByMinute()
    {
        using var play = new Play();
        var big = BigClockControl.me;
        // A fresh game shows 21:28, with sprite 8 as the big clock's last digit. The minute
        // changes between 53 and 54 seconds after the start.
        Assert.Equal("21:28", TopBarControl.me.Clock.text);
        Assert.Same(big.NumSprites[8], big.FourthNum.sprite);
        play.Do("wait 53");
        Assert.Equal("21:28", TopBarControl.me.Clock.text);
        play.Do("wait 1");
        Assert.Equal("21:29", TopBarControl.me.Clock.text);
        // NumSprites is indexed by digit: 21:29 puts sprite 2 in the third place and sprite 9 in
        // the fourth.
        Assert.Same(big.NumSprites[2], big.ThirdNum.sprite);
        Assert.Same(big.NumSprites[9], big.FourthNum.sprite);

        // Starting two seconds before midnight and waiting two seconds wraps the clock to 00:00.
        // The big clock's date text moves to the next day and weekday.
        ClockController.me.SetDateTime(new System.DateTime(2014, 11, 4, 23, 59, 58));
        play.Do("wait 2");
        Assert.Equal("00:00", TopBarControl.me.Clock.text);
        Assert.Same(big.NumSprites[0], big.FirstNum.sprite);
        Assert.Equal("2014. 11. 05. (WED)", big.DateText.text);
    }
}
