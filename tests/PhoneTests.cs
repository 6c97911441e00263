/*
 * Plays through the phone app and the story calls built on it: dialling plain, emergency and
 * special numbers, the call history, incoming calls, the call chat, contacts, alert dialogs, the
 * red button and a timed lock-screen event. The internal helpers are command builders the other
 * test classes also use: Keys makes one tap per character, Open starts an app from the home
 * screen, and the constants name the home, hang-up, answer and decline taps. Unlocked gives every
 * test a home screen after 1105. The man's first call depends on how many apps have been started
 * since the unlock, which is why tests open CONTACTS or STORE before the app that brings it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Screen = GameController.LiveScreen;

public class PhoneTests
{
    internal static int Var(string key) { return PlayerPrefsControl.me.GetVars(key); }
    /// <summary>
    /// Keys splits the string into characters, so Keys(x, "1105") taps 1, 1, 0 and 5. An argument
    /// longer than one character needs a direct tap instead.
    /// </summary>
    internal static string[] Keys(string tap, string digits) { return digits.Select(c => "tap " + tap + " " + c).ToArray(); }
    internal static string Open(string app) { return "tap GraphicController StartAppsClicked " + app; }
    internal const string Home = "tap UnderBarControl HomeButtonClicked", HangUp = "tap PhoneAppControl.HookOffButton HookOffButtonClicked false",
        Answer = "tap PhoneAppControl.DialIncomingButton AnswerIncomingButtonClicked", Decline = "tap PhoneAppControl.HookOffIncomingButton HookOffIncomingButtonClicked";
    /// <summary>
    /// Dial types n and presses call with no wait, so callers add their own waits.
    /// </summary>
    static string[] Dial(string n) { return Keys("PhoneAppControl CallNumInput", n).Append("tap PhoneAppControl CallButtonClicked").ToArray(); }
    /// <summary>
    /// Four deletes empty a field of up to four digits.
    /// </summary>
    static string[] Clear = { "tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText" };
    static PhoneAppControl Phone => PhoneAppControl.me;
    /// <summary>
    /// ChattingDetail lines come in Host order, which the call-chat test uses as line positions.
    /// </summary>
    static ChattingDetail[] Lines() { return Host.Live(typeof(ChattingDetail)).Cast<ChattingDetail>().ToArray(); }

    /// <summary>A fresh game unlocked onto the home screen.</summary>
    internal static Play Unlocked()
    {
        var play = new Play();
        play.Do("tap GraphicController FirstToPassClicked", "wait 1");
        play.Do(Keys("CodeDots IncreaseDotNum", "1105"));
        play.Do("wait 2");
        return play;
    }

    /// <summary>The second app start brings the man's first call: answer, skip the chat, hang up.</summary>
    internal static void TakeFirstCall(Play play)
    {
        // Four seconds let the call ring, Skip jumps the chat to its end, and six more seconds
        // pass before the hang-up. FirstCallFromMan must then read 4.
        play.Do("wait 4", Answer, "wait 2", "tap TopBarControl SkipButtonClicked", "wait 6");
        play.Do(HangUp, "wait 1");
        Assert.Equal(4, Var("FirstCallFromMan"));
    }

    internal static void InstallToDoAndTakeFirstCall(Play play)
    {
        // Opening STORE is the first app start, so opening PHONE afterwards is the second and
        // brings the call.
        play.Do(Open("STORE"), "wait 1", "tap StoreAppControl InstallButtonClicked 1", Home, "wait 1", Open("PHONE"));
        TakeFirstCall(play);
    }

    [Fact]
    public void ADialledNumberShowsItsContactRingsAndIsFiled()
    {
        using var play = Unlocked();
        play.Do(Open("PHONE"), "wait 1");
        // Typing a saved number shows its contact name before any call is made.
        play.Do(Keys("PhoneAppControl CallNumInput", "0104"));
        Assert.Equal("LB_NAME_OF_MOTHER", Phone.NameText.text);
        // Once the field is emptied, pressing call starts nothing.
        play.Do(Clear);
        play.Do("tap PhoneAppControl CallButtonClicked", "wait 1");
        Assert.False(GameController.me.IsOnThePhone);

        // The outputs of both Do calls are joined because the connecting text may appear during
        // either. 123 is filed as unanswered with RCM 2.
        Assert.Contains("ConnectingText: LB_EMERGENCY_CON", play.Do(Dial("123")) + play.Do("wait 5"));
        Assert.Contains("ConnectingText: LB_CALL_NA", play.Do("wait 2"));
        Assert.False(GameController.me.IsOnThePhone);
        var call = Phone.HistoryList[0];
        Assert.Equal(("123", 2, false), (call.Number, call.RCM, call.Answered));

        play.Do(Clear);
        // Calling 0104 connects: FirstCallFromMother goes to 2, the call counts as answered and
        // one save point is recorded.
        play.Do(Dial("0104"));
        play.Do("wait 7");
        Assert.Equal((2, true, 1), (Var("FirstCallFromMother"), Phone.answered, SavePointControl.me.SaveList.Count));
    }

    [Fact]
    public void EmergencyConnectsOnceAndTheDeveloperOnlyWithTheAllEndingsBackground()
    {
        using var play = Unlocked();
        play.Do(Open("PHONE"), "wait 1");
        // 911 connects once, and skipping and hanging up leave EmergencyCall at 2. A second 911
        // gets LB_CALL_NA, so the history keeps exactly one answered 911.
        play.Do(Dial("911"));
        play.Do("wait 7", "tap TopBarControl SkipButtonClicked", "wait 6", HangUp, "wait 1");
        Assert.Equal(2, Var("EmergencyCall"));
        play.Do(Clear);
        play.Do(Dial("911"));
        play.Do("wait 7");
        Assert.Equal(("LB_CALL_NA", 1), (Phone.ConnectingText.text, Phone.HistoryList.Count(c => c.Number == "911" && c.Answered)));
        play.Do(Clear);
        // 7664 goes unanswered while DeveloperCall is 0. Enabling EndAllBackImage lets the same
        // number, still in the field, connect on the next call press.
        play.Do(Dial("7664"));
        play.Do("wait 7");
        Assert.Equal(("LB_CALL_NA", 0), (Phone.ConnectingText.text, Var("DeveloperCall")));
        play.Do("tap MainAppsControl.EndAllBackImage enabled true", "tap PhoneAppControl CallButtonClicked", "wait 7");
        Assert.Equal((1, true), (Var("DeveloperCall"), Phone.answered));
    }

    [Fact]
    public void TheHistoryShowsCallsNewestFirstAndJudgesATappedRow()
    {
        using var play = Unlocked();
        InstallToDoAndTakeFirstCall(play);
        play.Do("tap UnderBarControl PhoneCallListButtonClicked", "wait 1");
        var rows = Host.Live(typeof(CallListButton)).Cast<CallListButton>().ToList();
        var list = Phone.HistoryList;
        // HistoryList itself is kept newest first by CallDate, with one row per entry.
        Assert.Equal(list.OrderByDescending(c => c.CallDate), list);
        Assert.Equal(list.Count, rows.Count);
        // Row 0 shows the Receive icon with 00:08 in its time cell. Row 1 is the mother's missed
        // call, with LB_FIRST_MC in that cell, and at least one row uses the CallOut icon.
        Assert.Equal((rows[0].Receive, "00:08"), (rows[0].Icon.sprite, rows[0].Time.text));
        Assert.Equal((rows[1].Bounce, "LB_NAME_OF_MOTHER", "LB_FIRST_MC"), (rows[1].Icon.sprite, rows[1].Name.text, rows[1].Time.text));
        Assert.Contains(rows[0].CallOut, rows.Select(r => r.Icon.sprite));

        // With the to-do app installed, a tapped row is judged as evidence, and this one is wrong.
        play.Do("tap CallListButton#1 ButtonClicked", "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Wrong.canvasAlpha);
        // Going back to the pad removes the list rows from the phone app.
        play.Do("tap UnderBarControl PhonePadButtonClicked", "wait 1");
        Assert.DoesNotContain("ListPrefab", play.Do("show PhoneAppControl"));
    }

    [Fact]
    public void TheMansFirstCallRingsAndFourDeclinesLeadToEndingZero()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1", Home, "wait 1");
        // Opening MUSIC as the second app rings the man's call and switches to the phone with 4885
        // in the field.
        Assert.Contains("IncomingBell", play.Do(Open("MUSIC"), "wait 4"));
        Assert.Equal((Screen.PHONE, "4885"), (GameController.me.liveScreen, Phone.InputText.text));
        // After two declines and 17.5 s, three RCM 3 entries from 4885 are filed and Zero is still
        // 0. One more decline and 30 s later, Zero is set.
        play.Do(Decline, "wait 4", Decline, "wait 17.5");
        Assert.Equal(3, Phone.HistoryList.Count(c => c.Number == "4885" && c.RCM == 3));
        Assert.Equal(0, PlayerPrefs.GetInt("Zero"));
        play.Do("wait 14", Decline, "wait 30");
        Assert.Equal(1, PlayerPrefs.GetInt("Zero"));
    }

    [Fact]
    public void ACallOnTheLockedScreenIsFiledAsMissedWithABanner()
    {
        using var play = new Play();
        // Sixteen seconds on the passcode screen bring the mother's call while locked. It is filed
        // first with RCM 3, it is bannered, and the phone never goes onto a call.
        var said = play.Do("tap GraphicController FirstToPassClicked", "wait 16");
        Assert.Equal(("0104", 3), (Phone.HistoryList[0].Number, Phone.HistoryList[0].RCM));
        Assert.Contains("NotificationController/TextText: LB_NOTI_INCOMING", said);
        Assert.False(GameController.me.IsOnThePhone);
    }

    [Fact]
    public void TheCallChatTypesLineByLineSkipsToTheEndAndTheHangUpGivesTheMusicBack()
    {
        using var play = Unlocked();
        // The second CONTACTS start is the second app start, so it rings the call, and answering
        // starts the chat.
        play.Do(Open("CONTACTS"), "wait 1", Home, "wait 1", Open("CONTACTS"), "wait 4");
        play.Do(Answer, "wait 1.2");
        Assert.Equal(2, Var("FirstCallFromMan"));
        var first = Lines().Single();
        // At 1.2 s only the first line exists, and it is still typing, showing fewer characters
        // than its text holds.
        Assert.True(first.IsTyping && first.ChatText.maxVisibleCharacters < first.ChatText.text.Length);
        // Hang-up is refused while the chat runs, and the tap output reports the button as not
        // interactable.
        Assert.Contains("not interactable", play.Do(HangUp));

        // After skipping, every line is present: index 17 holds LB_MAN_1_20, index 7 holds
        // LB_MAN_1_8 drawn at alpha 0.5, and the background music stays off until the hang-up.
        play.Do("wait 4", "tap TopBarControl SkipButtonClicked", "wait 4");
        var lines = Lines();
        Assert.Equal(("LB_MAN_1_20", "LB_MAN_1_8", 0.5f), (lines[17].ChatText.text, lines[7].ChatText.text, lines[7].ChatText.color.a));
        Assert.True(Phone.HookOffButton.interactable);
        Assert.False(MusicAppControl.me.BGMSource.isPlaying);
        play.Do(HangUp, "wait 1");
        Assert.False(GameController.me.IsOnThePhone);
        Assert.True(MusicAppControl.me.BGMSource.isPlaying);
    }

    [Fact]
    public void ContactRowsAreSortedAndCallTextAndOfferThePersonOnceTheToDoAppIsIn()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1");
        var names = Host.Live(typeof(ContactListButton)).Cast<ContactListButton>().Select(r => r.NameText.text);
        // The first 11 characters, LB_NAME_OF_, are cut off, and what is left must be in
        // alphabetical order.
        Assert.Equal(new[] { "FATHER", "FREDDIE", "MARGE", "MEREDITH", "MOTHER", "TEACHER" }, names.Select(n => n.Substring(11)));
        // Before the to-do app is installed, tapping a contact shows no wrong mark. Once it is
        // installed, the same tap on row 4 is judged wrong.
        play.Do("tap ContactListButton#4 ButtonClicked", "wait 0.3");
        Assert.Equal(0f, AchievementControl.me.Wrong.canvasAlpha);

        // Row 4 is the mother in the sorted order, and its text button opens her thread.
        play.Do("tap ContactListButton#4 TextButtonClicked", "wait 1");
        Assert.Equal((Screen.MESSAGE, "LB_NAME_OF_MOTHER"), (GameController.me.liveScreen, UnderBarControl.me.NameText.text));
        TakeFirstCall(play);
        // After the first call, row 1 (FREDDIE) can be called, and the call connects to 8388.
        play.Do(Home, "wait 1", Open("CONTACTS"), "wait 1", "tap ContactListButton#1 CallButtonClicked", "wait 1");
        Assert.Equal((Screen.PHONE, "8388", true), (GameController.me.liveScreen, Phone.InputText.text, GameController.me.IsOnThePhone));

        play.Do("wait 8", Home, "wait 1", Open("STORE"), "wait 1", "tap StoreAppControl InstallButtonClicked 1", Home, "wait 1", Open("CONTACTS"), "wait 1");
        play.Do("tap ContactListButton#4 ButtonClicked", "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Wrong.canvasAlpha);
    }

    [Fact]
    public void AlertsShowTheirButtonsAndHoldTheStoryUntilAnswered()
    {
        using var play = Unlocked();
        // Opening GMAIL as the second app raises an alert with only the big OK button. The story
        // waits on MAIN_1 until OK is tapped, and the call rings within four seconds.
        play.Do(Open("CONTACTS"), "wait 1", Home, "wait 1", Open("GMAIL"), "wait 6");
        var shown = play.Do("show AlarmControl");
        Assert.Contains("OkayBigText", shown);
        Assert.DoesNotContain("CancelText", shown);
        Assert.Equal(Screen.MAIN_1, GameController.me.liveScreen);
        play.Do("tap AlarmControl OKClicked", "wait 4");
        Assert.Equal(Screen.PHONE, GameController.me.liveScreen);
        TakeFirstCall(play);

        // Language button 3 asks for confirmation with a small OK and a Cancel. Cancelling leaves
        // LANGUAGE at 0 and touch enabled, while OKSmall stores 3.
        play.Do(Home, "wait 1", Open("SETTINGS"), "wait 1", "tap SettingsControl LanguageButtonClicked 3", "wait 1");
        Assert.DoesNotContain("OkayBigText", play.Do("show AlarmControl"));
        play.Do("tap AlarmControl CancelClicked", "wait 1");
        Assert.Equal((0, true), (PlayerPrefs.GetInt("LANGUAGE"), GameController.me.IsTouchAvailable));
        play.Do("tap SettingsControl LanguageButtonClicked 3", "wait 1", "tap AlarmControl OKSmallClicked", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("LANGUAGE"));
    }

    [Fact]
    public void TheRedButtonSlidesAddsMinutesAndStartsTheButtonEndingOnlyAfterMidnight()
    {
        using var play = Unlocked();
        var red = RedButtonControl.me;
        // Until the arrow slides the panel to x 0, pressing the red button leaves the back image
        // empty. Once slid, a press shows DownSprite for under a second, then UpSprite, and does
        // not start the ending before midnight.
        play.Do("tap RedButtonControl RedButtonClicked", "wait 1");
        Assert.Null(red.BackButtonImage.sprite);
        play.Do("tap RedButtonControl ArrowButtonClicked", "wait 1", "tap RedButtonControl RedButtonClicked");
        Assert.Equal((0f, red.DownSprite), (red.transform.localPosition.x, red.BackButtonImage.sprite));
        play.Do("wait 1");
        Assert.Equal((red.UpSprite, 0), (red.BackButtonImage.sprite, Var("EndingCallFromManForButton")));

        // At 23:59, the time button adds enough minutes to pass midnight into the next day. Only
        // then does the red button set EndingCallFromManForButton to 1 and move the panel to x 58.
        ClockController.me.SetDateTime(new System.DateTime(2014, 11, 4, 23, 59, 0));
        play.Do("tap RedButtonControl TimeButtonClicked", "tap RedButtonControl RedButtonClicked", "wait 1");
        Assert.Equal(5, ClockController.me.GetDateTime().Day);
        Assert.Equal((1, 58f), (Var("EndingCallFromManForButton"), red.transform.localPosition.x));
        // Lines 5, 7, 10 and 11 of his call each bring a sound the muted text sound does not silence.
        var call = play.Do("wait 4", Answer, "wait 120");
        Assert.Contains("sound ChattingControl/AppCV/source: FartClip", call);
        Assert.DoesNotContain("(muted)", call);
    }

    [Fact]
    public void At2133TheGeniusTextsComeOnlyIfTheLockScreenWasNeverTouched()
    {
        using (var play = new Play())
        {
            // Left untouched for 320 s from the 21:28 start, the game passes 21:33 and sends the
            // genius texts. A single tap on the lock screen, as in the second run, keeps
            // SMSForGandi at 0.
            play.Do("wait 320");
            Assert.Equal((2, 1), (Var("SMSForGandi"), PlayerPrefs.GetInt("GandiBonus")));
        }
        using (var play = new Play())
        {
            play.Do("tap GraphicController FirstToPassClicked", "wait 320");
            Assert.Equal(0, Var("SMSForGandi"));
        }
    }
}
