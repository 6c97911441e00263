// Issue 8: Facebook, Twitter, the search app and the photos app, played through the host.
using System.Linq;
using Xunit;

public class SocialAndPhotosTests
{
    /// <summary>
    /// Reads a game variable through PlayerPrefsControl, not through PlayerPrefs.
    /// </summary>
    static int Var(string key) { return PlayerPrefsControl.me.GetVars(key); }

    // Unlocked, the to-do and Facebook apps installed, and the man's first call (which the second
    // app opened brings) answered and hung up.
    static Play Ready()
    {
        // Uses the same four code dots as the settings tests, installs store items 1 and 2, and
        // then opens CONTACTS. The call is waited for three seconds, answered, left for ninety
        // seconds and hung up with false, so later steps start with no call on screen.
        var play = new Play();
        play.Do("tap GraphicController FirstToPassClicked", "wait 1", "tap CodeDots IncreaseDotNum 1", "tap CodeDots IncreaseDotNum 1",
            "tap CodeDots IncreaseDotNum 0", "tap CodeDots IncreaseDotNum 5", "wait 2");
        Open(play, "STORE");
        play.Do("tap StoreAppControl InstallButtonClicked 1", "tap StoreAppControl InstallButtonClicked 2");
        Open(play, "CONTACTS");
        play.Do("wait 3", "tap PhoneAppControl AnswerIncomingButtonClicked", "wait 90", "tap PhoneAppControl HookOffButtonClicked false", "wait 2");
        return play;
    }

    /// <summary>
    /// Goes home first so it works from any app, waits one second after each screen change, and
    /// returns the output.
    /// </summary>
    static string Open(Play play, string app)
    {
        return play.Do("tap UnderBarControl HomeButtonClicked", "wait 1", "tap GraphicController StartAppsClicked " + app, "wait 1");
    }

    /// <summary>
    /// Taps each digit and waits; when login is given, it also taps that keypad member (for example
    /// "FacebookCodeDots FacebookLogIn") and waits again, which is how the social apps submit a
    /// code.
    /// </summary>
    static string Code(Play play, string digits, string login = null)
    {
        var taps = digits.Select(d => "tap KeyPadControl NumberButtonClicked " + d).Append("wait 1");
        if (login != null) taps = taps.Append("tap KeyPadControl." + login).Append("wait 1");
        return play.Do(taps.ToArray());
    }

    /// <summary>
    /// Samples the mark's canvasAlpha 0.3 seconds after the judging tap and then waits another
    /// second before returning, so true means the mark was showing at that sample.
    /// </summary>
    static bool Marked(UnityEngine.UI.Image mark, Play play) { play.Do("wait 0.3"); bool on = mark.canvasAlpha > 0f; play.Do("wait 1"); return on; }

    /// <summary>
    /// Reveals the email, views contact profile 22, returns to Facebook and submits a code through
    /// the Facebook login; the Twitter test runs it before installing Twitter.
    /// </summary>
    static void LogIntoFacebook(Play play)
    {
        Open(play, "FACEBOOK");
        play.Do("tap FacebookAppControl EmailButtonClicked");
        Open(play, "CONTACTS");
        play.Do("tap ContactsAppControl ProfileButtonClicked 22", "wait 1");
        Open(play, "FACEBOOK");
        play.Do("tap FacebookAppControl PassCodeButtonClicked", "wait 0.5");
        Code(play, "1810", "FacebookCodeDots FacebookLogIn");
    }

    [Fact]
    public void FacebookLogsInWithTheFoundEmailAndItsCodeAndJudgesPostsAsEvidence()
    {
        using var play = Ready();
        var fb = FacebookAppControl.me;
        Open(play, "FACEBOOK");
        play.Do("tap FacebookAppControl EmailButtonClicked");
        // The email button alone sets FBLogin to 1 and adds to-do 23, while the address text
        // appears only after contact 22's profile has been viewed.
        Assert.Equal(1, Var("FBLogin"));
        Assert.Contains(ToDoAppControl.me.TodoList, t => t.ToDoIndex == 23);
        Open(play, "CONTACTS");
        play.Do("tap ContactsAppControl ProfileButtonClicked 22", "wait 1");
        Open(play, "FACEBOOK");
        Assert.Equal("w1n5t0n@mmail.example", fb.EmailAddressText.text);
        play.Do("tap FacebookAppControl PassCodeButtonClicked", "wait 0.5");
        Code(play, "1018", "FacebookCodeDots FacebookLogIn");
        // The right code, submitted with the login tap, sets PassCodeFound to 2, shows the content
        // and sets TwitterNoti to 1.
        Assert.Equal(2, Var("PassCodeFound"));
        Assert.Equal(1f, fb.ContentCV.alpha);
        Assert.Equal(1, Var("TwitterNoti"));

        // Post 14 is judged wrong while TerrorEvidence is unset and right once it is written as 1,
        // which also sets PartyFound to 2.
        play.Do("tap FacebookAppControl ButtonClickedForAchievement 14");
        Assert.True(Marked(AchievementControl.me.Wrong, play));
        PlayerPrefsControl.me.SetVars("TerrorEvidence", 1);
        play.Do("tap FacebookAppControl ButtonClickedForAchievement 14");
        Assert.True(Marked(AchievementControl.me.Right, play));
        Assert.Equal(2, Var("PartyFound"));
    }

    [Fact]
    public void FacebookRefusesALoginBeforeTheEmailAndWrongCodesWithTheHintFromTheThird()
    {
        using var play = Ready();
        var fb = FacebookAppControl.me;
        var dots = KeyPadControl.me.FacebookCodeDots;
        Open(play, "FACEBOOK");
        play.Do("tap FacebookAppControl PassCodeButtonClicked", "wait 0.5");
        // Before the email is revealed, even the right digits are refused: the shake sound is
        // logged, the fourth dot is emptied and PassCodeFound stays 0.
        Assert.Contains("sound CameraController", Code(play, "1018", "FacebookCodeDots FacebookLogIn"));
        Assert.Equal(dots.EmptyDot, dots.FourthDot.sprite);
        Assert.Equal(0, Var("PassCodeFound"));
        Open(play, "CONTACTS");
        play.Do("tap ContactsAppControl ProfileButtonClicked 22", "wait 1");
        Open(play, "FACEBOOK");
        // Every wrong code shakes and empties the dots, and the hint is enabled only from the
        // third attempt (i == 3); its text is read after the loop.
        for (int i = 1; i <= 3; i++)
        {
            play.Do("tap FacebookAppControl PassCodeButtonClicked", "wait 0.5");
            Assert.Contains("sound CameraController", Code(play, "1234", "FacebookCodeDots FacebookLogIn"));
            Assert.Equal(dots.EmptyDot, dots.FirstDot.sprite);
            Assert.Equal(i == 3, fb.HintText.enabled);
        }
        Assert.Equal("LB_FACEBOOK_1", fb.HintText.text);
        Assert.Equal(0, Var("PassCodeFound"));
    }

    [Fact]
    public void TwitterTakesItsCodeOnlyAfterTheResetWithHintAndResetOfferedOnTheWay()
    {
        using var play = Ready();
        var tw = TwitterAppControl.me;
        LogIntoFacebook(play);
        Open(play, "STORE");
        // Store item 4 installs Twitter. The ID button sets TwitterLogin to 1, and the handle
        // appears only after contact 25's profile has been viewed.
        play.Do("tap StoreAppControl InstallButtonClicked 4");
        Open(play, "TWITTER");
        play.Do("tap TwitterAppControl IDButtonClicked", "wait 3");
        Assert.Equal(1, Var("TwitterLogin"));
        Open(play, "CONTACTS");
        play.Do("tap ContactsAppControl ProfileButtonClicked 25", "wait 1");
        Open(play, "TWITTER");
        Assert.Contains("@_m1k3y", tw.IDText.text);
        // Before the reset the same digits always fail: the hint shows from the third attempt, the
        // reset text from the fifth, and TwitterPassCodeFound stays 0.
        for (int i = 1; i <= 5; i++)
        {
            play.Do("tap TwitterAppControl PassCodeButtonClicked", "wait 0.5");
            Code(play, "2255", "TwitterCodeDots TwitterLogIn");
            Assert.Equal(i >= 3, tw.HintText.enabled);
            Assert.Equal(i >= 5, tw.ResetText.enabled);
        }
        Assert.Equal(0, Var("TwitterPassCodeFound"));
        // Cancelling the reset alert leaves TwitterReseted at 0. Confirming it adds a message
        // ending in CALL, after which the same digits log in, set TwitterPassCodeFound to 2 and
        // show the content.
        play.Do("tap TwitterAppControl ResetButtonClicked", "wait 0.5", "tap AlarmControl CancelClicked", "wait 3");
        Assert.Equal(0, Var("TwitterReseted"));
        play.Do("tap TwitterAppControl ResetButtonClicked", "wait 0.5", "tap AlarmControl OKSmallClicked", "wait 3");
        Assert.Contains(MessageAppControl.me.HistoryList, m => m.Content.EndsWith("CALL"));
        play.Do("tap TwitterAppControl PassCodeButtonClicked", "wait 0.5");
        Code(play, "2255", "TwitterCodeDots TwitterLogIn");
        Assert.Equal(2, Var("TwitterPassCodeFound"));
        Assert.Equal(1f, tw.ContentCV.alpha);

        play.Do("tap TwitterAppControl ButtonClickedForAchievement 17");
        // Post 17 is judged as evidence and marked wrong.
        Assert.True(Marked(AchievementControl.me.Wrong, play));
    }

    [Fact]
    public void SearchShowsThePopupOrTheResultAndItsPictureAndCountsEntryThreeAsEvidence()
    {
        using var play = Ready();
        var g = GoogleAppControl.me;
        Open(play, "GOOGLE");
        // A search with no entry chosen raises no alert; choosing history entry 2 raises
        // LB_GOOGLE_1 and hides the history panel.
        play.Do("tap GoogleAppControl SearchButtonClicked");
        Assert.False(AlarmControl.me.IsOn);
        play.Do("tap GoogleAppControl ShowHistory", "tap GoogleAppControl ChangeSearchText 2", "tap GoogleAppControl SearchButtonClicked");
        Assert.True(AlarmControl.me.IsOn);
        Assert.Equal("LB_GOOGLE_1", AlarmControl.me.Content.text);
        Assert.Equal(0f, g.HistoryCV.alpha);
        play.Do("tap AlarmControl OKClicked", "tap GoogleAppControl ShowHistory", "tap GoogleAppControl ChangeSearchText 5",
            "tap GoogleAppControl SearchButtonClicked", "wait 1");
        // Entry 5 leads to the result screen, and ResultToPic opens its picture. Each back tap
        // then steps one screen back: picture, then result, then search.
        Assert.Equal(GoogleAppControl.LiveScreen.Result, g.liveScreen);
        Assert.Equal("LB_GOOGLE_2_6", g.ResultText.text);
        play.Do("tap GoogleAppControl ResultToPic", "wait 1");
        Assert.Equal(GoogleAppControl.LiveScreen.Picure, g.liveScreen);
        Assert.True(g.MorsePictureCV.interactable);
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1");
        Assert.Equal(GoogleAppControl.LiveScreen.Result, g.liveScreen);
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1");
        Assert.Equal(GoogleAppControl.LiveScreen.Search, g.liveScreen);

        PlayerPrefsControl.me.SetVars("TerrorEvidence", 1);
        // With TerrorEvidence set, choosing an entry is enough to judge it without pressing
        // search: entry 1 is wrong, entry 3 is right, and SMSForRiot becomes nonzero.
        play.Do("tap GoogleAppControl ShowHistory", "tap GoogleAppControl ChangeSearchText 1");
        Assert.True(Marked(AchievementControl.me.Wrong, play));
        play.Do("tap GoogleAppControl ChangeSearchText 3");
        Assert.True(Marked(AchievementControl.me.Right, play));
        Assert.NotEqual(0, Var("SMSForRiot"));
    }

    [Fact]
    public void PhotosShowTheRollInDateOrderItsDetailsAndEvidenceAndOpenThePrivateAlbumWithItsCode()
    {
        using var play = Ready();
        var p = PictureAppControl.me;
        Open(play, "PICTURES");
        Assert.Equal("5", p.FirstNum.text);
        Assert.Equal("1", p.SecondNum.text);
        // Thumbnails are addressed as ThumbnailButton#n; thumbnail 4 opens the file checked below,
        // which pins the order of the roll.
        play.Do("tap PictureAppControl AlbumButtonClicked 1", "wait 1", "tap ThumbnailButton#4 ThumbnailButtonClicked", "wait 1");
        Assert.Equal("IMG_141026.JPG", p.BigPictureFile.text);
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1", "tap ThumbnailButton#2 ThumbnailButtonClicked", "wait 1");
        Assert.Equal(PictureAppControl.LiveScreen.BigPicture, p.liveScreen);
        // The five detail texts are compared as one sequence: file, date, title, location, with.
        Assert.Equal(new[] { "IMG_141004.JPG", "2014. 10. 04.", "LB_PIC_TITLE_3", "LB_PIC_LOC_3", "LB_PIC_WITH_3" },
            new[] { p.BigPictureFile, p.BigPictureDate, p.BigPictureTitle, p.BigPictureLoc, p.BigPictureWith }.Select(t => t.text));
        play.Do("tap UnderBarControl InfoButtonClicked");
        Assert.Equal(1f, p.InfoCanvas.alpha);
        // The location in the info view is judged as evidence, wrong before TerrorEvidence is
        // written and right after.
        play.Do("tap PictureAppControl.BigPictureLoc ButtonClicked");
        Assert.True(Marked(AchievementControl.me.Wrong, play));
        PlayerPrefsControl.me.SetVars("TerrorEvidence", 1);
        play.Do("tap PictureAppControl.BigPictureLoc ButtonClicked");
        Assert.True(Marked(AchievementControl.me.Right, play));
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1", "tap UnderBarControl BackButtonClicked", "wait 1");
        Assert.Equal(PictureAppControl.LiveScreen.AlbumList, p.liveScreen);

        // The private album: the first visit brings the man's text and task 16; a wrong code shakes and closes the pad.
        play.Do("tap PictureAppControl PrivateButtonClicked", "wait 0.5");
        // Task 16 is added unachieved on the first visit. The wrong code logs the shake sound,
        // hides the pad and leaves the album list showing, and the man's text is logged within
        // eight seconds.
        Assert.Contains(ToDoAppControl.me.TodoList, t => t.ToDoIndex == 16 && !t.IsAchieved);
        Assert.Contains("sound CameraController", Code(play, "1111"));
        Assert.Equal(0f, KeyPadControl.me.PassCodeNumCV.alpha);
        Assert.Equal(PictureAppControl.LiveScreen.AlbumList, p.liveScreen);
        Assert.Contains("LB_MAN_9_2", play.Do("wait 8"));
        play.Do("tap PictureAppControl PrivateButtonClicked", "wait 0.5");
        // The right code opens the private thumbnails titled LB_PIC_PP and marks task 16 achieved,
        // and the count shows the second visit did not add the task again.
        Code(play, "1026");
        play.Do("wait 1");
        Assert.Equal(PictureAppControl.LiveScreen.Thumbnail, p.liveScreen);
        Assert.Equal("LB_PIC_PP", p.ThumbnailTitle.text);
        Assert.Contains(ToDoAppControl.me.TodoList, t => t.ToDoIndex == 16 && t.IsAchieved);
        Assert.Equal(1, ToDoAppControl.me.TodoList.Count(t => t.ToDoIndex == 16));
    }
}
