/*
 * Plays whole scripts against the game to check the home screen and its app badges, the law app
 * and blocked apps that open terror tasks, and the Stanley tap counter. It also covers the store,
 * the fast call after a refresh, and the to-do tutorial and task answers. Commands such as Open,
 * Home, Keys and Decline, the unlock and first-call helpers, and Var for reading named game
 * variables come statically from PhoneTests. Each test owns its Play through a using declaration,
 * so its game ends with the test. State is read through the controllers' static me fields, the
 * output of play.Do and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PhoneTests;
using Screen = GameController.LiveScreen;

public class HomeAndToDoTests
{
    /// <summary>
    /// This is the plain OK on the alarm dialog, used below to close the blocked-app and law
    /// popups.
    /// </summary>
    const string OK = "tap AlarmControl OKClicked";
    /// <summary>
    /// Count is used instead of First, so a task that does not exist yet reads as 0 rather than
    /// throwing.
    /// </summary>
    static int Done(int index) { return ToDoAppControl.me.TodoList.Count(t => t.ToDoIndex == index && t.IsAchieved); }
    static bool Texted(string term) { return MessageAppControl.me.HistoryList.Any(m => m.Content == term); }

    [Fact]
    public void AppsOpenAndCloseFromTheHomeScreenAndBadgesClearWhenTheirAppOpens()
    {
        using var play = new Play();
        play.Do("tap GraphicController FirstToPassClicked", "wait 30");
        // Until the code is entered, no home screen control is alive.
        Assert.DoesNotContain("MainAppsControl", play.Do("show"));
        play.Do(Keys("CodeDots IncreaseDotNum", "1105"));
        play.Do("wait 2");
        var home = MainAppsControl.me;
        Assert.Equal("1", home.PhoneNotiText.text);
        // After unlocking, the phone badge shows 1 and the message badge shows 3. Opening an app
        // clears its badge, which for the phone happens without any wait.
        Assert.Contains("MainAppsControl/MessageNotiText: 3", play.Do("show"));
        play.Do(Open("MESSAGE"), "wait 1", Home, "wait 1");
        Assert.Equal(("", false), (home.MessageNotiText.text, home.MessageNotiImage.enabled));
        play.Do(Open("PHONE"));
        Assert.Equal("", home.PhoneNotiText.text);
        TakeFirstCall(play);
        play.Do(Home, "wait 1");

        foreach (var app in "CONTACTS SETTINGS FACEBOOK TWITTER STORE PICTURES MUSIC CALC GOOGLE".Split(' '))
        {
            play.Do(Open(app), "wait 1");
            // xUnit takes the expected start first, so the app name must begin with the live
            // screen's name. A screen named CONTACTS passes for CONTACTS.
            Assert.StartsWith(GameController.me.liveScreen.ToString(), app);
            // While an app is open, the home screen stops taking raycasts.
            Assert.False(GraphicController.me.Main1ScreenCV.blocksRaycasts);
            play.Do(Home, "wait 1");
            Assert.Equal(Screen.MAIN_1, GameController.me.liveScreen);
        }
    }

    [Fact]
    public void TheLawIconAndTheBlockedAppsGiveTheTerrorTasksAndTheirMessages()
    {
        using var play = Unlocked();
        InstallToDoAndTakeFirstCall(play);
        play.Do(Home, "wait 1", Open("GMAIL"), "wait 1");
        // Before the law app, Gmail is blocked and task 10 stays open.
        Assert.Equal("LB_APPBLOCKED_1", AlarmControl.me.Content.text);
        play.Do(OK, "wait 1");
        Assert.Equal(0, Done(10));

        play.Do(Open("LAW"), "wait 1");
        // The first open of the law app installs it, and the second says it is already there.
        Assert.Equal("LB_LAW_INSTALL", AlarmControl.me.Content.text);
        play.Do(OK, "wait 1", Open("LAW"), "wait 1");
        Assert.Equal("LB_LAW_ALREADY", AlarmControl.me.Content.text);
        play.Do(OK, "wait 10");
        // The man's after-law text must arrive exactly once, even though the law app was opened
        // twice.
        Assert.Equal((2, 1), (Var("SMSAfterLawDown"), Var("TerrorEvidence")));
        Assert.Equal(1, MessageAppControl.me.HistoryList.Count(m => m.Content == "LB_MAN_AFTER_LAW_1"));

        // Gmail and then Telegram after the law app count as right answers, ticking tasks 10 and
        // 11.
        play.Do(Open("GMAIL"), "wait 1", OK, "wait 1", Open("TELEGRAM"), "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Right.canvasAlpha);
        play.Do(OK, "wait 10");
        Assert.Equal((1, 1), (Done(10), Done(11)));
        Assert.NotEqual(0, Var("SMSForApps"));
    }

    [Fact]
    public void StanleyCountsTapsAndTextsAtFiveTwentyAndFifty()
    {
        using var play = Unlocked();
        play.Do(Open("MUSIC"), "wait 1", Home, "wait 1", Open("MUSIC"));
        TakeFirstCall(play);
        play.Do(Home, "wait 1");
        // The taps add up: 4, 5, 20 and 50. After batch i, the first i flags must be 2 and the
        // rest 0. For example, after 4 taps no flag is set, and after 20 taps the five and twenty
        // flags are set.
        int[] counts = { 4, 1, 15, 30 };
        string[] flags = { "SMSFromManFor5Times", "SMSFromManFor20Times", "SMSFromManFor50Times" };
        for (int i = 0; i < counts.Length; i++)
        {
            for (int k = 0; k < counts[i]; k++) play.Do(Open("STANLEY"), "wait 0.2");
            play.Do("wait 10");
            Assert.Equal(flags.Take(i).Select(_ => 2), flags.Take(i).Select(Var));
            Assert.All(flags.Skip(i), f => Assert.Equal(0, Var(f)));
        }
        // After fifty taps, Stanley is 2 and the StanleyBonus pref is 1.
        Assert.Equal((2, 1), (Var("Stanley"), PlayerPrefs.GetInt("StanleyBonus")));
    }

    [Fact]
    public void TheStoreInstallsAppsOntoTheHomeScreenAndListsTwitterAfterTheFacebookLogin()
    {
        using var play = Unlocked();
        var store = StoreAppControl.me;
        play.Do(Open("STORE"), "wait 1");
        var shown = play.Do("show StoreAppControl");
        // At first the store lists only the to-do and Facebook rows.
        Assert.Equal((true, true, false, false), (shown.Contains("ToDoButtonText"), shown.Contains("FacebookButtonText"), shown.Contains("LawButtonText"), shown.Contains("TwitterButtonText")));
        // Slot 4 is tapped while Twitter is unlisted, and TwitterInstalled stays 0. The same tap
        // installs it once the Facebook login has listed it.
        play.Do("tap StoreAppControl InstallButtonClicked 1", "tap StoreAppControl InstallButtonClicked 2", "tap StoreAppControl InstallButtonClicked 4");
        Assert.Equal((1, 1, 0, 8, 9), (Var("ToDoInstalled"), Var("FacebookInstalled"), Var("TwitterInstalled"), Var("FacebookIndex"), Var("InstalledApps")));
        Assert.Equal("LB_STORE_DONE", store.ToDoButtonText.text);
        Assert.True(MainAppsControl.me.ToDoApp.activeSelf && MainAppsControl.me.FacebookApp.activeSelf);

        play.Do(Home, "wait 1", Open("FACEBOOK"));
        TakeFirstCall(play);
        play.Do(Home, "wait 1", Open("FACEBOOK"), "wait 1", "tap FacebookAppControl EmailButtonClicked", "wait 1", "tap FacebookAppControl ButtonClickedForAchievement 22", "wait 1");
        play.Do("tap FacebookAppControl PassCodeButtonClicked", "wait 1");
        // The Facebook passcode is entered as four keypad taps before logging in.
        play.Do(Keys("KeyPadControl NumberButtonClicked", "1018"));
        play.Do("wait 1", "tap KeyPadControl.FacebookCodeDots FacebookLogIn", "wait 3");
        // The login sets FBLogin to 2 and TwitterNoti to 1, and puts a badge of 1 on the store.
        Assert.Equal((2, 1), (Var("FBLogin"), Var("TwitterNoti")));
        Assert.Equal("1", MainAppsControl.me.StoreNotiText.text);

        play.Do(Home, "wait 1", Open("STORE"), "wait 1", "tap StoreAppControl InstallButtonClicked 4");
        Assert.Equal("", MainAppsControl.me.StoreNotiText.text);
        Assert.True(store.TwitterRow.activeSelf && MainAppsControl.me.TwitterApp.activeSelf);
    }

    [Fact]
    public void OnlyARefreshWithinTenSecondsOfOpeningTheStoreBringsTheFastCallAndOnlyOnce()
    {
        using var play = Unlocked();
        // A refresh 11 seconds after opening the store brings no call, and neither does any
        // refresh before the first call.
        play.Do(Open("STORE"), "wait 11", "tap StoreAppControl RefreshButtonClicked", "wait 3");
        Assert.Equal((0, Screen.STORE), (Var("FastManCall"), GameController.me.liveScreen));
        play.Do(Home, "wait 1", Open("STORE"));
        TakeFirstCall(play);
        // After the first call, a refresh at 5 seconds switches to the phone with 4885 shown.
        // Declining that call leaves FastManCall at 4.
        play.Do(Home, "wait 1", Open("STORE"), "wait 5", "tap StoreAppControl RefreshButtonClicked", "wait 3");
        Assert.Equal((Screen.PHONE, "4885"), (GameController.me.liveScreen, PhoneAppControl.me.InputText.text));
        play.Do(Decline, "wait 2");
        Assert.Equal(4, Var("FastManCall"));
        // A third refresh, even within the ten seconds, keeps the store on screen, so the fast
        // call comes only once.
        play.Do(Home, "wait 1", Open("STORE"), "wait 1", "tap StoreAppControl RefreshButtonClicked", "wait 3");
        Assert.Equal(Screen.STORE, GameController.me.liveScreen);
    }

    [Fact]
    public void TheToDoTutorialGoesToItsGoButtonAndTheListGroupsTasksWithDetails()
    {
        using var play = Unlocked();
        InstallToDoAndTakeFirstCall(play);
        var todo = ToDoAppControl.me;
        play.Do(Home, "wait 1", Open("TODO"), "wait 1");
        Assert.Equal((1f, "LB_TODO_TUTORIAL1"), (todo.TutorialCV.alpha, todo.TutorialText.text));
        play.Do("tap ToDoAppControl ChangeText 2", "tap ToDoAppControl.GoButton GoButtonPressed", "wait 1");
        Assert.Equal(("LB_TODO_TUTORIAL3", 0), (todo.TutorialText.text, Var("ToDoTutorialOver")));
        play.Do("tap ToDoAppControl ChangeText 3", "tap ToDoAppControl.GoButton GoButtonPressed", "wait 1");
        Assert.Equal((0f, 2, 1), (todo.TutorialCV.alpha, Var("ToDoTutorialOver"), Var("ProfileOfDickie")));

        var rows = Host.Live(typeof(ToDoListButton)).Cast<ToDoListButton>().ToList();
        // Task 1, showing 0/2 progress, is listed above the finished store task 0, and the badge
        // counts both rows.
        Assert.Equal(new[] { ("LB_TODO_1", "0/2"), ("LB_TODO_0", "LB_STORE_DONE") }, rows.Select(r => (r.Title.text, r.Info.text)));
        Assert.Equal("2", MainAppsControl.me.ToDoNotiText.text);
        play.Do("tap ToDoListButton#0 ButtonClicked", "wait 1");
        Assert.Equal((ToDoAppControl.LiveScreen.ToDoDetail, "LB_TODO_1"), (todo.liveScreen, todo.TitleText.text));
        // The detail view of task 1 lists its two subtasks, and back returns to the list with the
        // detail hidden.
        Assert.Equal(new[] { "LB_TODO_1_1", "LB_TODO_1_2" }, Host.Live(typeof(ToDoDetailButton)).Cast<ToDoDetailButton>().Select(r => r.Title.text));
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1");
        Assert.Equal((ToDoAppControl.LiveScreen.ToDoList, 0f), (todo.liveScreen, todo.DetailCV.alpha));
        play.Do("tap ToDoAppControl InfoButtonPressed", "wait 1");
        // The info button reopens the tutorial at step 1.
        Assert.Equal((1f, "LB_TODO_TUTORIAL1"), (todo.TutorialCV.alpha, todo.TutorialText.text));
    }

    [Fact]
    public void RightAnswersTickTasksAndRunTheStoryWrongOnesCountTowardTheXStreak()
    {
        using var play = Unlocked();
        InstallToDoAndTakeFirstCall(play);
        play.Do(Home, "wait 1", Open("TODO"), "wait 1", "tap ToDoAppControl ChangeText 3", "tap ToDoAppControl.GoButton GoButtonPressed", "wait 5");
        play.Do(Home, "wait 1", Open("CONTACTS"), "wait 1");
        // Opening profile 1 after the tutorial is a right answer: the success notice appears, the
        // Right marker shows and task 1 is ticked.
        Assert.Contains("NotificationController/TextText: LB_NOTI_SUCCESS", play.Do("tap ContactsAppControl ProfileButtonClicked 1", "wait 0.3"));
        Assert.Equal((1f, 1), (AchievementControl.me.Right.canvasAlpha, Done(1)));
        play.Do("wait 1", "tap ContactsAppControl ProfileButtonClicked 2", "wait 6");
        // Profile 2 then moves ProfileOfDickie to 2 and sets ProfileOfDickie2.
        Assert.Equal((2, 1), (Var("ProfileOfDickie"), Var("ProfileOfDickie2")));

        // Tapping profile 1 again now counts as wrong, and the mother's message flag follows.
        play.Do("tap ContactsAppControl ProfileButtonClicked 1", "wait 0.3");
        Assert.Equal(1f, AchievementControl.me.Wrong.canvasAlpha);
        play.Do("wait 8");
        Assert.NotEqual(0, Var("MotherOneMessage"));

        // Contact rows 0, 2 and 4 advance ProfileOfDickie2 to 2 and set ProfileOfDickie3.
        foreach (var row in new[] { 0, 2, 4 }) play.Do("tap ContactListButton#" + row + " ButtonClicked", "wait 1");
        play.Do("wait 6");
        Assert.Equal((2, 1), (Var("ProfileOfDickie2"), Var("ProfileOfDickie3")));
        // Four taps on contact row 1 bring no text from the man. The fifth brings his text
        // LB_MAN_2_3 within ten seconds.
        for (int i = 0; i < 4; i++) play.Do("tap ContactListButton#1 ButtonClicked", "wait 1");
        Assert.False(Texted("LB_MAN_2_1"));
        play.Do("tap ContactListButton#1 ButtonClicked", "wait 10");
        Assert.True(Texted("LB_MAN_2_3"));

        // Texts contact 5, opens the first message, goes home and declines the call that comes,
        // before moving on to the photos.
        play.Do("tap ContactListButton#5 TextButtonClicked", "wait 2", "tap MessageDetailButton#0 ButtonClicked", "wait 1", Home, "wait 2", Decline, "wait 3", Home, "wait 1");
        play.Do(Open("PICTURES"), "wait 1", "tap PictureAppControl AlbumButtonClicked 1", "wait 1", "tap ThumbnailButton#0 ThumbnailButtonClicked", "wait 1");
        play.Do("tap PictureAppControl.BigPictureLoc ButtonClicked", "wait 1", "tap UnderBarControl BackButtonClicked", "wait 1", "tap ThumbnailButton#1 ThumbnailButtonClicked", "wait 1");
        play.Do("tap PictureAppControl.BigPictureLoc ButtonClicked", "wait 1");
        // Opening thumbnails 0 and 1 as big pictures ticks tasks 6, 61 and 62. Twenty seconds
        // later the man's second call puts the phone on screen.
        Assert.Equal((1, 1, 1), (Done(6), Done(61), Done(62)));
        play.Do("wait 20");
        Assert.Equal((1, Screen.PHONE), (Var("SecondCallFromMan"), GameController.me.liveScreen));
    }
}
