using System.Linq;
using UnityEngine;
using Xunit;
using Screen = GameController.LiveScreen;

public class PhoneTests
{
    internal static int Var(string key) { return PlayerPrefsControl.me.GetVars(key); }

    /// <summary>A fresh game, unlocked with the passcode onto the home screen.</summary>
    internal static Play Unlocked()
    {
        var play = new Play();
        play.Do("tap GraphicController FirstToPassClicked", "wait 1");
        play.Do(Digits("CodeDots IncreaseDotNum", "1105"));
        play.Do("wait 2");
        Assert.Equal(Screen.MAIN_1, GameController.me.liveScreen);
        return play;
    }

    internal static string[] Digits(string tap, string number)
    {
        return number.Select(c => "tap " + tap + " " + c).ToArray();
    }

    internal static ChattingDetail[] ChatLines() { return Host.Live(typeof(ChattingDetail)).Cast<ChattingDetail>().ToArray(); }

    internal static string Open(string app) { return "tap GraphicController StartAppsClicked " + app; }

    /// <summary>The man's first call rings after the second app start: answer it, skip and hang up.</summary>
    internal static void TakeFirstCall(Play play)
    {
        play.Do("wait 4", "tap PhoneAppControl AnswerIncomingButtonClicked", "wait 2", "tap TopBarControl SkipButtonClicked", "wait 6");
        Assert.True(PhoneAppControl.me.HookOffButton.interactable);
        play.Do("tap PhoneAppControl HookOffButtonClicked false", "wait 1");
        Assert.Equal(4, Var("FirstCallFromMan"));
    }

    /// <summary>Installs the to-do app from the store, then takes the man's first call in the phone app.</summary>
    internal static void InstallToDoAndTakeFirstCall(Play play)
    {
        play.Do(Open("STORE"), "wait 1", "tap StoreAppControl InstallButtonClicked 1", "wait 1", "tap UnderBarControl HomeButtonClicked", "wait 1", Open("PHONE"));
        TakeFirstCall(play);
    }

    static void Call(Play play, string number)
    {
        play.Do(Digits("PhoneAppControl CallNumInput", number));
        play.Do("tap PhoneAppControl CallButtonClicked");
    }

    [Fact]
    public void ADialledNumberShowsItsContactRingsAndIsFiledInTheHistory()
    {
        using var play = Unlocked();
        play.Do(Open("PHONE"), "wait 1");
        play.Do(Digits("PhoneAppControl CallNumInput", "0104"));
        Assert.Equal("LB_NAME_OF_MOTHER", PhoneAppControl.me.NameText.text);
        play.Do("tap PhoneAppControl DeleteText");
        Assert.Equal(("010", ""), (PhoneAppControl.me.InputText.text, PhoneAppControl.me.NameText.text));
        play.Do("tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText");

        play.Do("tap PhoneAppControl CallButtonClicked", "wait 1");
        Assert.False(GameController.me.IsOnThePhone);

        Call(play, "123");
        var said = play.Do("wait 5");
        Assert.True(GameController.me.IsOnThePhone);
        Assert.Contains("ConnectingText: LB_EMERGENCY_CON", said);
        Assert.Contains("ConnectingText: LB_CALL_NA", play.Do("wait 1"));
        play.Do("wait 1");
        Assert.False(GameController.me.IsOnThePhone);
        var call = PhoneAppControl.me.HistoryList[0];
        Assert.Equal(("123", 2, false), (call.Number, call.RCM, call.Answered));
    }

    [Fact]
    public void EmergencyNumbersConnectOnceAndTheDeveloperOnlyAfterEveryEnding()
    {
        using var play = Unlocked();
        play.Do(Open("PHONE"), "wait 1");
        Call(play, "911");
        play.Do("wait 7");
        Assert.Equal(1, Var("EmergencyCall"));
        Assert.Equal("LB_EMERGENCY_5_1", ChatLines()[0].ChatText.text);
        play.Do("tap TopBarControl SkipButtonClicked", "wait 6", "tap PhoneAppControl HookOffButtonClicked false", "wait 1");
        Assert.Equal(2, Var("EmergencyCall"));

        play.Do("tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText");
        Call(play, "911");
        play.Do("wait 7");
        Assert.Equal(("LB_CALL_NA", false), (PhoneAppControl.me.ConnectingText.text, GameController.me.IsOnThePhone));

        play.Do("tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText", "tap PhoneAppControl DeleteText");
        Call(play, "7664");
        play.Do("wait 7");
        Assert.Equal(("LB_CALL_NA", 0), (PhoneAppControl.me.ConnectingText.text, Var("DeveloperCall")));

        play.Do("tap MainAppsControl.EndAllBackImage enabled true", "tap PhoneAppControl CallButtonClicked", "wait 7");
        Assert.Equal(1, Var("DeveloperCall"));
        Assert.True(PhoneAppControl.me.answered);
    }

    [Fact]
    public void TheHistoryListShowsTheCallsNewestFirstAndJudgesATappedRow()
    {
        using var play = Unlocked();
        InstallToDoAndTakeFirstCall(play);
        play.Do("tap UnderBarControl PhoneCallListButtonClicked", "wait 1");
        Assert.Equal(PhoneAppControl.LiveScreen.HistoryScreen, PhoneAppControl.me.liveScreen);
        var rows = Host.Live(typeof(CallListButton)).Cast<CallListButton>().ToList();
        var list = PhoneAppControl.me.HistoryList;
        Assert.Equal(list.Count, rows.Count);
        Assert.True(list.Zip(list.Skip(1), (a, b) => a.CallDate >= b.CallDate).All(x => x));
        Assert.Equal("<font=\"Pixel Millennium SDF\">4885", rows[0].Name.text);
        Assert.Equal((rows[0].Receive, "00:08"), (rows[0].Icon.sprite, rows[0].Time.text));
        Assert.Equal(("LB_NAME_OF_MOTHER", "LB_FIRST_MC", "2014-11-02"), (rows[1].Name.text, rows[1].Time.text, rows[1].Date.text));
        Assert.Equal(rows[1].Bounce, rows[1].Icon.sprite);
        Assert.Contains(rows[0].CallOut, rows.Select(r => r.Icon.sprite));
        Assert.Contains("ParentOfList/ListPrefab(Clone)/Time: 07:10", play.Do("show PhoneAppControl"));

        play.Do("tap CallListButton#1 ButtonClicked", "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Wrong.canvasAlpha);

        play.Do("tap UnderBarControl PhonePadButtonClicked", "wait 1");
        Assert.Equal(PhoneAppControl.LiveScreen.DialScreen, PhoneAppControl.me.liveScreen);
        Assert.DoesNotContain("ListPrefab", play.Do("show PhoneAppControl"));
    }

    [Fact]
    public void AStoryCallRingsInThePhoneAndAnAnswerStartsItsChat()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1", "tap UnderBarControl HomeButtonClicked", "wait 1");
        var said = play.Do(Open("MUSIC"), "wait 4");
        Assert.Equal(Screen.PHONE, GameController.me.liveScreen);
        Assert.Contains("sound PhoneAppControl/AppCV/source: IncomingBell", said);
        Assert.Equal(("4885", "LB_CALL_IC"), (PhoneAppControl.me.InputText.text, PhoneAppControl.me.ConnectingText.text));
        Assert.True(PhoneAppControl.me.DialIncomingButton.interactable);

        play.Do("tap PhoneAppControl AnswerIncomingButtonClicked", "wait 2");
        Assert.Equal(2, Var("FirstCallFromMan"));
        Assert.True(PhoneAppControl.me.answered);
        Assert.Equal("LB_MAN_1_1", ChatLines()[0].ChatText.text);
    }

    [Fact]
    public void FourDeclinesOfTheMansFirstCallLeadToEndingZero()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1", "tap UnderBarControl HomeButtonClicked", "wait 1", Open("CONTACTS"), "wait 4");
        play.Do("tap PhoneAppControl HookOffIncomingButtonClicked", "wait 4", "tap PhoneAppControl HookOffIncomingButtonClicked", "wait 4");
        play.Do("wait 13.5");
        Assert.Equal(3, PhoneAppControl.me.HistoryList.Take(3).Count(c => c.Number == "4885" && c.RCM == 3));
        Assert.Equal(0, PlayerPrefs.GetInt("Zero"));
        play.Do("wait 14", "tap PhoneAppControl HookOffIncomingButtonClicked", "wait 30");
        Assert.Equal(1, PlayerPrefs.GetInt("Zero"));
        Assert.Equal("ENDING 0", TopBarControl.me.EndingTitle.text);
    }

    [Fact]
    public void ACallOnTheLockedScreenIsFiledAsMissedWithABanner()
    {
        using var play = new Play();
        var said = play.Do("tap GraphicController FirstToPassClicked", "wait 16");
        var call = PhoneAppControl.me.HistoryList[0];
        Assert.Equal(("0104", 3, false), (call.Number, call.RCM, call.Answered));
        Assert.Contains("NotificationController/TextText: LB_NOTI_INCOMING", said);
        Assert.Equal("1", MainAppsControl.me.PhoneNotiText.text);
        Assert.False(GameController.me.IsOnThePhone);
    }

    [Fact]
    public void TheCallChatTypesLineByLineSkipsToTheEndAndTheHangUpGivesTheMusicBack()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1", "tap UnderBarControl HomeButtonClicked", "wait 1", Open("CONTACTS"), "wait 4");
        Assert.False(MusicAppControl.me.BGMSource.isPlaying);
        play.Do("tap PhoneAppControl AnswerIncomingButtonClicked", "wait 1.2");
        var first = ChatLines().Single();
        Assert.True(first.IsTyping);
        Assert.True(first.ChatText.maxVisibleCharacters < first.ChatText.text.Length);
        Assert.True(TopBarControl.me.SkipButton.activeSelf);

        play.Do("wait 4", "tap TopBarControl SkipButtonClicked", "wait 4");
        var lines = ChatLines();
        Assert.Equal(18, lines.Length);
        Assert.Equal("LB_MAN_1_8", lines[7].ChatText.text);
        Assert.Equal((1f, 0.5f), (lines[6].ChatText.color.a, lines[7].ChatText.color.a));
        Assert.True(PhoneAppControl.me.HookOffButton.interactable);
        Assert.False(TopBarControl.me.SkipButton.activeSelf);

        play.Do("tap PhoneAppControl HookOffButtonClicked false", "wait 1");
        Assert.False(GameController.me.IsOnThePhone);
        Assert.Equal(0f, ChattingControl.me.AppCV.alpha);
        Assert.True(MusicAppControl.me.BGMSource.isPlaying);
        Assert.Equal(4, Var("FirstCallFromMan"));
    }

    [Fact]
    public void ContactsListSortedAndEachRowCallsTextsAndOffersThePerson()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1");
        var rows = Host.Live(typeof(ContactListButton)).Cast<ContactListButton>().Select(r => r.NameText.text).ToList();
        Assert.Equal(new[] { "LB_NAME_OF_FATHER", "LB_NAME_OF_FREDDIE", "LB_NAME_OF_MARGE", "LB_NAME_OF_MEREDITH", "LB_NAME_OF_MOTHER", "LB_NAME_OF_TEACHER" }, rows);

        // Evidence counts only once the to-do app is installed.
        play.Do("tap ContactListButton#4 ButtonClicked", "wait 0.3");
        Assert.Equal(0f, AchievementControl.me.Wrong.canvasAlpha);

        play.Do("tap ContactListButton#4 TextButtonClicked", "wait 1");
        Assert.Equal((Screen.MESSAGE, "LB_NAME_OF_MOTHER"), (GameController.me.liveScreen, UnderBarControl.me.NameText.text));
        TakeFirstCall(play);

        play.Do("tap UnderBarControl HomeButtonClicked", "wait 1", Open("CONTACTS"), "wait 1", "tap ContactListButton#1 CallButtonClicked", "wait 1");
        Assert.Equal((Screen.PHONE, "8388", "LB_NAME_OF_FREDDIE"), (GameController.me.liveScreen, PhoneAppControl.me.InputText.text, PhoneAppControl.me.NameText.text));
        Assert.True(GameController.me.IsOnThePhone);
        play.Do("wait 8");
        Assert.Equal("8388", PhoneAppControl.me.HistoryList[0].Number);

        play.Do("tap UnderBarControl HomeButtonClicked", "wait 1", Open("STORE"), "wait 1", "tap StoreAppControl InstallButtonClicked 1");
        play.Do("tap UnderBarControl HomeButtonClicked", "wait 1", Open("CONTACTS"), "wait 1", "tap ContactListButton#4 ButtonClicked", "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Wrong.canvasAlpha);
        play.Do("wait 1", "tap ContactsAppControl ProfileButtonClicked 1", "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Wrong.canvasAlpha);
    }

    [Fact]
    public void AlertsWaitForTheirAnswerAndHoldTheStoryBack()
    {
        using var play = Unlocked();
        play.Do(Open("CONTACTS"), "wait 1", "tap UnderBarControl HomeButtonClicked", "wait 1", Open("GMAIL"), "wait 6");
        var alarm = AlarmControl.me;
        Assert.True(alarm.IsOn);
        Assert.False(GameController.me.IsTouchAvailable);
        Assert.Equal(Screen.MAIN_1, GameController.me.liveScreen);
        var shown = play.Do("show AlarmControl");
        Assert.Contains("Content: LB_APPBLOCKED_1", shown);
        Assert.Contains("OkayBigText", shown);
        Assert.DoesNotContain("CancelText", shown);

        play.Do("tap AlarmControl OKClicked", "wait 4");
        Assert.Equal((false, Screen.PHONE), (alarm.IsOn, GameController.me.liveScreen));
        TakeFirstCall(play);

        play.Do("tap UnderBarControl HomeButtonClicked", "wait 1", Open("SETTINGS"), "wait 1", "tap SettingsControl LanguageButtonClicked 3", "wait 1");
        shown = play.Do("show AlarmControl");
        Assert.Contains("CancelText", shown);
        Assert.DoesNotContain("OkayBigText", shown);
        play.Do("tap AlarmControl CancelClicked", "wait 1");
        Assert.Equal((2, 0), (alarm.WhichButtonNoneOkayCancel, PlayerPrefs.GetInt("LANGUAGE")));
        Assert.True(GameController.me.IsTouchAvailable);

        play.Do("tap SettingsControl LanguageButtonClicked 3", "wait 1", "tap AlarmControl OKSmallClicked", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("LANGUAGE"));
    }

    [Fact]
    public void TheRedButtonSlidesAddsMinutesAndStartsTheButtonEndingAfterMidnight()
    {
        using var play = Unlocked();
        var red = RedButtonControl.me;
        play.Do("tap RedButtonControl ArrowButtonClicked", "wait 1");
        Assert.Equal(0f, red.transform.localPosition.x);
        play.Do("tap RedButtonControl ArrowButtonClicked", "wait 1");
        Assert.Equal(58f, red.transform.localPosition.x);
        play.Do("tap RedButtonControl RedButtonClicked", "wait 1");
        Assert.Null(red.BackButtonImage.sprite);

        play.Do("tap RedButtonControl ArrowButtonClicked", "wait 1", "tap RedButtonControl RedButtonClicked");
        Assert.Same(red.DownSprite, red.BackButtonImage.sprite);
        play.Do("wait 1");
        Assert.Same(red.UpSprite, red.BackButtonImage.sprite);
        Assert.Equal(0, Var("EndingCallFromManForButton"));

        var before = ClockController.me.GetDateTime();
        play.Do("tap RedButtonControl TimeButtonClicked");
        Assert.Equal(1, (int)(ClockController.me.GetDateTime() - before).TotalMinutes);
        ClockController.me.SetDateTime(new System.DateTime(2014, 11, 4, 23, 59, 0));
        play.Do("tap RedButtonControl TimeButtonClicked", "tap RedButtonControl RedButtonClicked", "wait 1");
        Assert.Equal(1, Var("EndingCallFromManForButton"));
        Assert.Equal(58f, red.transform.localPosition.x);
        Assert.Contains("sound RedButtonControl/source: FartClip", play.Do("wait 2"));
    }

    [Fact]
    public void AtNineThirtyThreeTheGeniusTextsComeOnlyIfTheLockScreenWasNeverTouched()
    {
        using (var play = new Play())
        {
            play.Do("wait 320");
            Assert.Equal(2, Var("SMSForGandi"));
            Assert.Equal(1, PlayerPrefs.GetInt("GandiBonus"));
            Assert.Contains(MessageAppControl.me.HistoryList, m => m.Content == "LB_ENDING_GENIOUS_3");
        }
        using (var play = new Play())
        {
            play.Do("tap GraphicController FirstToPassClicked", "wait 320");
            Assert.Equal(0, Var("SMSForGandi"));
        }
    }
}
