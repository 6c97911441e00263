// Issue 10: reporting under a law, the partition, endings, save points, credits, festival mode.
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingsTests
{
    /// <summary>
    /// Builds a script that passes the first screen, waits a second, taps the code dots once per
    /// character and then waits. For example, Code("1105") gives seven commands ending in "wait 2".
    /// Code("4989", 20) ends in "wait 20", which is long enough for the partition screen that later
    /// asserts expect.
    /// </summary>
    static string[] Code(string code, int wait = 2) => new[] { "tap GraphicController FirstToPassClicked", "wait 1" }
        .Concat(code.Select(c => "tap CodeDots IncreaseDotNum " + c)).Append("wait " + wait).ToArray();

    // Unlocks, opens the law app (its texts bring the evidence), answers the man's first call, installs the to-do app.
    static void ToLawTexts(Play play) => play.Do(Code("1105").Concat(new[] { App("LAW"),
        "tap AlarmControl OKClicked", "wait 20", App("STORE"), "wait 4",
        "tap PhoneAppControl AnswerIncomingButtonClicked", "wait 90", "tap PhoneAppControl HookOffButtonClicked false", "wait 3",
        App("STORE"), "wait 1", "tap StoreAppControl InstallButtonClicked 1",
        "tap GraphicController HomeButton", "wait 2" }).ToArray());

    // Opens the third photo, whose place is evidence 7, and reports it with a long press.
    static void OpenPhoto(Play play) => play.Do(App("PICTURES"), "wait 1",
        "tap PictureAppControl AlbumButtonClicked 1", "wait 1", "tap ThumbnailButton#2 ThumbnailButtonClicked", "wait 1");
    /// <summary>
    /// Holds the big picture for 1.5 seconds before releasing so the press counts as long, then
    /// reports, picks law button number law and confirms its text. The law argument is the button's
    /// index in the list of eleven. The returned output lets callers look for the reply or popup.
    /// </summary>
    static string Report(Play play, int law) => play.Do("tap PictureAppControl.BigPictureLoc OnPointerDown", "wait 1.5",
        "tap PictureAppControl.BigPictureLoc OnPointerUp", "tap AchievementControl ReportButtonClicked", "wait 1",
        "tap LawListButton#" + law + " LawNumClicked", "tap LawPadControl LawTextClicked", "wait 0.2");

    static string App(string app) => "tap GraphicController StartAppsClicked " + app;
    /// <summary>
    /// Partition rows are addressed by index: Input types into a row's field, and Enter ends
    /// editing there with that field's path as the argument, so writing and submitting are two
    /// separate steps.
    /// </summary>
    static string Input(int row, string text) => $"type PartitionButton#{row}.Input_Field {text}";
    static string Enter(int row) => $"tap PartitionButton#{row} InputEnded PartitionButton#{row}.Input_Field";
    /// <summary>
    /// First throws if no task has index n, so a missing task fails the test instead of reading as
    /// not achieved.
    /// </summary>
    static bool Achieved(int n) => ToDoAppControl.me.TodoList.First(t => t.ToDoIndex == n).IsAchieved;

    [Fact]
    public void ALongPressReportsEvidenceUnderTheChosenLawAndLaw25LeadsToEnding11()
    {
        using var play = new Play(GameModeControl.GameMode.OPERATION);
        // Showing and then hiding the report widget must leave it fully transparent and give touch
        // back to the game.
        play.Do("tap ReportWidgetControl OnWidget", "tap ReportWidgetControl OffWidget");
        Assert.Equal((0f, true), (ReportWidgetControl.me.ReportCG.alpha, GameController.me.IsTouchAvailable));
        play.Do("key Q", "key R", "wait 6");
        ToLawTexts(play);
        OpenPhoto(play);
        // Law 4 is the wrong law for this evidence: the popup law text appears, the list holds
        // eleven laws, the Wrong marker shows and task 7 stays open.
        Assert.Contains("ReportText: LB_POPLAW", Report(play, 4));
        Assert.Equal(11, Host.Live(typeof(LawListButton)).Count);
        Assert.True(AchievementControl.me.Wrong.canvasAlpha > 0f);
        Assert.False(Achieved(7));
        // The output of the report and of three more seconds is joined, so the man's reply is
        // found whether it arrives during the report or just after it.
        Assert.Contains("LB_MAN_7_1", Report(play, 1) + play.Do("wait 3"));
        Assert.True(Achieved(7));
        // After a right answer the law pad is hidden again.
        Assert.Equal(0f, LawPadControl.me.LawPadCV.alpha);

        // Law 10 asks before running ending 11. Cancelling puts the law pad back, and confirming
        // with the small OK runs the ending.
        Assert.Contains("LB_ENDING_11_POP", Report(play, 10));
        play.Do("tap AlarmControl CancelClicked", "wait 1");
        Assert.Equal(1f, LawPadControl.me.LawPadCV.alpha);
        play.Do("tap LawPadControl LawTextClicked", "wait 1", "tap AlarmControl OKSmallClicked", "wait 120");
        Assert.Equal("ENDING 11", TopBarControl.me.EndingTitle.text);
        // KillDickey is stored as 2, and after this ending the power button is usable, unlike
        // after ending 3 below.
        Assert.Equal(2, PlayerPrefs.GetInt("KillDickey"));
        Assert.True(EndingControl.me.PowerButton.enabled);
    }

    [Fact]
    public void ThePartitionTakesTheKnockAndTheBluePillEndsIn8()
    {
        using var play = new Play();
        // Code 4989 with a 20-second wait opens the partition, whose grid already shows the third
        // matrix line.
        play.Do(Code("4989", 20));
        Assert.Contains("ChatText: LB_MATRIX_3", play.Do("show PartitionScreenControl.ParentGrid"));
        var field = ((PartitionButton)Host.Resolve("PartitionButton#3")).Input_Field;
        // Entering an empty row 3 keeps the field focused and editable. A wrong word ("hello")
        // locks the field without marking the knock as done.
        play.Do(Enter(3));
        Assert.True(field.isFocused && field.interactable);
        play.Do(Input(3, "hello"), Enter(3));
        Assert.False(field.interactable || EventController_LB.me.KnockInputEnded);
        // The mixed-case knock in row 4 is accepted. Both pills are then tapped, blue first, and
        // the game ends in 8, so the blue choice is the one that counts.
        play.Do(Input(4, "kNoCk kNoCk"), Enter(4), "wait 10", "tap PartitionButton#6 BlePillChosen", "tap PartitionButton#6 RedPillChosen", "wait 60");
        Assert.Equal("ENDING 8", TopBarControl.me.EndingTitle.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Eighth"));
        Assert.True(EndingControl.me.PowerButton.enabled);
    }

    [Fact]
    public void QuittingDuringThePillChoicePlaysEnding9OnTheNextStart()
    {
        // This is not a using declaration: the Play is disposed by hand so that a second one can
        // start on the same Dir and carry the saved prefs across the restart.
        var play = new Play();
        play.Do(Code("4989", 20));
        // With the pill choice open and key R pressed, PillIsOn is saved as 1 while the partition
        // stays on screen.
        play.Do(Input(3, "knock"), Enter(3), "wait 10", "key R", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("PillIsOn"));
        Assert.Equal(GameController.LiveScreen.PARTITION, GameController.me.liveScreen);
        play.Dispose();
        // The second start, in STEAM mode, reads that flag, plays ending 9 within a minute and
        // clears the flag.
        using var again = new Play(GameModeControl.GameMode.STEAM, play.Dir);
        again.Do("wait 60");
        Assert.Equal("ENDING 9", TopBarControl.me.EndingTitle.text);
        Assert.Equal(0, PlayerPrefs.GetInt("PillIsOn"));
    }

    [Fact]
    public void TheReporterCallEndsIn3WithItsFlagCloudSaveNoticeAndDecoration()
    {
        // Disposed by hand for the same reason as above, so the restart can check the top bar
        // decoration.
        var play = new Play();
        play.Do(Code("1105"));
        Assert.False(TopBarControl.me.ThirdImage.enabled);
        // Dials a number and calls it. After hanging up, the game is left waiting (HaveToWait) for
        // the next event.
        var said = play.Do(App("PHONE"), "wait 1", "tap PhoneAppControl CallNumInput 0", "tap PhoneAppControl CallNumInput 9",
            "tap PhoneAppControl CallNumInput 8", "tap PhoneAppControl CallNumInput 7",
            "tap PhoneAppControl CallButtonClicked", "wait 90", "tap PhoneAppControl HookOffButtonClicked false", "wait 4");
        Assert.True(EventController_LB.me.HaveToWait);
        // Answering the call that follows leads, eight seconds after hanging up, to the ending
        // canvas with the third ending's sprite. The outputs are joined with += so every reported
        // line can be checked at the end.
        said += play.Do("tap PhoneAppControl AnswerIncomingButtonClicked", "wait 90", "tap PhoneAppControl HookOffButtonClicked false", "wait 8");
        Assert.Equal(1f, GraphicController.me.EndingCanvasCG.alpha);
        Assert.Equal("ThirdSprite", EndingControl.me.EndingImage.sprite.name);
        // Thirty more seconds bring the title, the stored flag, the steam stat, the closing text
        // and the notice, while the power button stays disabled.
        said += play.Do("wait 30");
        Assert.Equal("ENDING 3", TopBarControl.me.EndingTitle.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Third"));
        Assert.Contains("steam: SetStat Third 1", said);
        Assert.Contains("EndingControl/LastText: LB_ENDING_END_1_3", said);
        Assert.Equal(1f, EndingControl.me.EndingNotiCV.alpha);
        Assert.False(EndingControl.me.PowerButton.enabled);
        play.Dispose();
        using var again = new Play(GameModeControl.GameMode.STEAM, play.Dir);
        // On the restart the top bar shows the third ending's image and not the zero one.
        Assert.True(TopBarControl.me.ThirdImage.enabled && !TopBarControl.me.ZeroImage.enabled);
    }

    [Fact]
    public void ASavePointAfterEnding0PutsTheStateBackAndShowsTheClock()
    {
        using var play = new Play();
        play.Do(Code("1105"));
        // Before any ending, moving through the save points only reports that there are none.
        Assert.Contains("No save points", play.Do("tap SavePointControl DownButtonClicked", "wait 1", "tap SavePointControl UpButtonClicked", "wait 1"));
        play.Do(App("MUSIC"), "wait 1", "tap GraphicController HomeButton", "wait 1");
        // The counts taken here are what the save point must restore later.
        int texts = MessageAppControl.me.HistoryList.Count, calls = PhoneAppControl.me.HistoryList.Count;
        play.Do(App("MUSIC"), "wait 4");
        // Four incoming calls are declined, the third followed by a longer 15-second wait. Two
        // more minutes then reach ending 0.
        for (int i = 0; i < 4; i++) play.Do("tap PhoneAppControl HookOffIncomingButtonClicked", i == 2 ? "wait 15" : "wait 4");
        play.Do("wait 120");
        Assert.Equal("ENDING 0", TopBarControl.me.EndingTitle.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Zero"));

        play.Do("tap SavePointControl DownButtonClicked", "wait 1");
        // Save point 3 offers a loading alert. Confirming it puts the game back on the home screen
        // at minute 28, with the same text and call counts, FirstCallFromMan cleared, the ending
        // notice hidden and the clock shown.
        Assert.Contains("Info: LB_SAVE_BINCOMING", play.Do("show SavePointControl"));
        Assert.Contains("LB_ALERT_LOADING", play.Do("tap UnreadNotiButton#3 ButtonClicked"));
        play.Do("tap AlarmControl OKSmallClicked", "wait 3");
        Assert.Equal(GameController.LiveScreen.MAIN_1, GameController.me.liveScreen);
        Assert.Equal(28, ClockController.me.GetDateTime().Minute);
        Assert.Equal((texts, calls), (MessageAppControl.me.HistoryList.Count, PhoneAppControl.me.HistoryList.Count));
        Assert.Equal(0, PlayerPrefsControl.me.GetVars("FirstCallFromMan"));
        Assert.Equal(0f, EndingControl.me.EndingNotiCV.alpha);
        Assert.Equal(1f, TopBarControl.me.Clock.canvasAlpha);

        // Save point 1 goes further back, to the first screen, with exactly one logo present.
        play.Do("tap SavePointControl DownButtonClicked", "wait 1", "tap UnreadNotiButton#1 ButtonClicked", "tap AlarmControl OKSmallClicked", "wait 8");
        Assert.Equal(GameController.LiveScreen.FIRST_SCREEN, GameController.me.liveScreen);
        Assert.Equal(1, Host.Live(typeof(LogoControl)).Count);
    }

    [Fact]
    public void TheEndingsAfterTheMothersAndMargesCallsHoldBackTheTextsThatWait()
    {
        // Held stays true while the mother's third text has not reached the history.
        bool Held() => !MessageAppControl.me.HistoryList.Any(m => m.Content == "LB_MOM_3");
        // Each block is a separate game, disposed before the next one starts.
        using (var play = new Play())
        {
            play.Do(Code("1105"));
            // FirstCallFromMother is set by hand, and the mother's text is sent while her call is
            // live. A minute later it is still held; after hanging up, the dial pad shows 4885 and
            // the text is held still.
            play.Do("tap PlayerPrefsControl SetVars FirstCallFromMother 1", "tap EventController_LB CallFromMother", "wait 4",
                PhoneTests.Answer, "wait 2", "tap EventController_LB MessageFromMother", "wait 60");
            Assert.True(Held());
            play.Do(PhoneTests.HangUp, "wait 4");
            Assert.Equal(("4885", true), (PhoneAppControl.me.InputText.text, Held()));
        }
        using (var play = new Play())
        {
            play.Do(Code("1105"));
            // After Marge's call, the man's text 19 arrives within two minutes while the mother's
            // text stays held.
            play.Do("tap EventController_LB CallFromMarge", "wait 4", PhoneTests.Answer, "wait 40", PhoneTests.HangUp,
                "tap EventController_LB MessageFromMother", "wait 120");
            Assert.True(MessageAppControl.me.HistoryList.Any(m => m.Content == "LB_MAN_19") && Held());
        }
    }

    [Fact]
    public void TheRedPillEndsIn10AndTheCreditsComeAtOnce()
    {
        using var play = new Play();
        play.Do(Code("4989", 20));
        // After 200 seconds, row 5's red pill stores Tenth and shows the credits straight away,
        // with CreditOn at 0 and no back button yet.
        play.Do(Input(3, "knock"), Enter(3), "wait 10", "tap PartitionButton#5 RedPillChosen", "wait 200");
        Assert.Equal(1, PlayerPrefs.GetInt("Tenth"));
        Assert.Contains("CreditsText: LB_CREDITS_CONCEPT", play.Do("show CreditsControl"));
        Assert.Equal(0, PlayerPrefs.GetInt("CreditOn"));
        Assert.False(CreditsControl.me.BackButton.enabled);
        // Restart hides the credits. Starting them as an app enables back 30 seconds later, and
        // back hides them again.
        play.Do("tap CreditsControl RestartButtonClicked", "wait 6");
        Assert.Equal(0f, CreditsControl.me.AppCV.alpha);
        play.Do("tap CreditsControl AppStart 1", "wait 30");
        Assert.True(CreditsControl.me.AppCV.alpha == 1f && CreditsControl.me.BackButton.enabled);
        play.Do("tap CreditsControl BackButtonClicked", "wait 1");
        Assert.Equal(0f, CreditsControl.me.AppCV.alpha);
        // Opened again mid-scroll, they scroll once more from the top.
        play.Do("tap CreditsControl AppStart 1", "wait 1");
        Assert.Equal(1f, CreditsControl.me.myScrollRect.verticalNormalizedPosition);
    }

    [Fact]
    public void TwoSolvedTerrorTasksStartTheFestivalPartitionWhichWipesAndRestarts()
    {
        // In FEST mode, the same law texts and photo reported under law 1 solve the first terror
        // task, and ten seconds later the wait lock is free.
        using var play = new Play(GameModeControl.GameMode.FEST);
        ToLawTexts(play);
        OpenPhoto(play);
        Report(play, 1);
        play.Do("wait 10", "tap GraphicController HomeButton", "wait 1");
        Assert.False(EventController_LB.me.HaveToWait);
        // The second solved task (Gmail) starts no event of its own, so nothing else frees the lock.
        play.Do(App("GMAIL"), "wait 1", "tap AlarmControl OKClicked", "wait 20");
        Assert.Contains("LB_FEST3", play.Do("show PartitionScreenControl.ParentGrid"));
        // Zero is set by hand so the check after the blue pill shows that the festival restart
        // wipes stored endings.
        PlayerPrefs.SetInt("Zero", 1);
        play.Do("tap PartitionButton#3 BlePillChosen", "wait 15");
        Assert.Equal(GameController.LiveScreen.FIRST_SCREEN, GameController.me.liveScreen);
        Assert.Equal(0, PlayerPrefs.GetInt("Zero"));
    }
}
