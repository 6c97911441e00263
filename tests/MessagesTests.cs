/*
 * Checks the message app after an unlock: the conversation list, the bubbles in a thread, banners
 * and badges for texts that arrive elsewhere, the timeline of unread items, bubbles offered as
 * evidence, and the reply chooser. Unlocked starts a game, spends a chosen time on the passcode
 * screen so lock-screen events can pile up, and then enters the code. Live gathers every live
 * component of a type from Host, and Bubbles reads the text of each detail bubble in that same
 * order. Some tests call MessageAppControl directly, so a text arrives at an exact point between
 * Play steps.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Screen = GameController.LiveScreen;

public class MessagesTests
{
    static MessageAppControl Mac => MessageAppControl.me;

    // Leaves the lock screen, lets the lock-screen events run that long, and unlocks with 1105.
    static Play Unlocked(float wait)
    {
        // The wait decides how much of the lock-screen story has happened. One second leaves
        // almost nothing, while 26 s lets the mother's three texts arrive, as the badge of 3 in
        // the first test shows.
        var play = new Play();
        play.Do("tap GraphicController FirstToPassClicked", "wait " + wait, "tap CodeDots IncreaseDotNum 1",
            "tap CodeDots IncreaseDotNum 1", "tap CodeDots IncreaseDotNum 0", "tap CodeDots IncreaseDotNum 5", "wait 2");
        return play;
    }

    /// <summary>
    /// Index checks such as rows[0] or b[8] depend on Host.Live returning components in on-screen
    /// order.
    /// </summary>
    static List<T> Live<T>() where T : Component => Host.Live(typeof(T)).Cast<T>().ToList();
    static string[] Bubbles() => Live<MessageDetailButton>().Select(b => b.Content.text).ToArray();

    [Fact]
    public void OpeningMessagesListsOneRowPerConversationNewestFirstAndClearsTheBadge()
    {
        using var play = Unlocked(26);
        // After 26 s on the locked screen, the badge counts the mother's three texts.
        Assert.Equal("3", MainAppsControl.me.MessageNotiText.text);
        play.Do("tap GraphicController StartAppsClicked MESSAGE", "wait 1");
        var rows = Live<MessageListButton>();
        // There is one row per conversation, newest first. The mother's thread leads with its
        // latest text at 21:28, and the contact with no saved name is shown by its number in the
        // pixel font.
        Assert.Equal(new[] { "LB_NAME_OF_MOTHER", "LB_NAME_OF_TEACHER_SHORT", "LB_NAME_OF_FATHER", "LB_NAME_OF_MARGE",
            "LB_NAME_OF_FREDDIE", "<font=\"Pixel Millennium SDF\">1818" }, rows.Select(r => r.Name.text));
        Assert.Equal("21:28", rows[0].Date.text);
        Assert.Equal("LB_MOM_1_3", rows[0].Content.text);
        // Older threads show a date where the newest shows a time.
        Assert.Equal("2014-10-28", rows[2].Date.text);
        // Opening the app clears both the home badge and the timeline's message list.
        Assert.False(MainAppsControl.me.MessageNotiImage.enabled);
        Assert.Empty(TimeLineControl.me.MList);
    }

    [Fact]
    public void AThreadReadsOldestFirstWithDateHeadersReceivedLeftSentRightAndBackAndHomeLeave()
    {
        using var play = Unlocked(1);
        // MessageListButton#3 is the fourth row, the LB_NAME_OF_MARGE thread.
        play.Do("tap GraphicController StartAppsClicked MESSAGE", "wait 1", "tap MessageListButton#3 ButtonClicked", "wait 1");
        Assert.Equal(MessageAppControl.LiveScreen.MessageDetail, Mac.liveScreen);
        Assert.Equal("LB_NAME_OF_MARGE", UnderBarControl.me.NameText.text);
        var b = Live<MessageDetailButton>();
        // Bubbles run oldest first, and only the first bubble of each day carries a date header.
        // The next day's header first appears on the ninth bubble (index 8).
        Assert.Equal(new[] { "LB_BEFORE_TEXT_0_1", "LB_BEFORE_TEXT_0_2", "LB_BEFORE_TEXT_1_1" }, Bubbles().Take(3));
        Assert.Equal(new[] { "2014-10-26", "", "" }, b.Take(3).Select(x => x.DateText.text));
        Assert.Equal("2014-10-27", b[8].DateText.text);
        // Sent bubbles are right-aligned and received ones left-aligned, so bubble 0 was sent and
        // bubble 1 was received.
        Assert.Equal(TextAlignmentOptions.MidlineRight, b[0].Content.alignment);
        Assert.Equal(TextAlignmentOptions.MidlineLeft, b[1].Content.alignment);

        // Back moves one level, from the thread to the list, while Home leaves the app for MAIN_1.
        play.Do("tap UnderBarControl BackButtonClicked", "wait 1");
        Assert.Equal(MessageAppControl.LiveScreen.MessageList, Mac.liveScreen);
        play.Do("tap UnderBarControl HomeButtonClicked", "wait 1");
        Assert.Equal(Screen.MAIN_1, GameController.me.liveScreen);
    }

    [Fact]
    public void AStoryMessageElsewhereBannersAndBadgesAndItsBannerOpensTheThreadWhereTheNextShowsAtOnce()
    {
        using var play = Unlocked(1);
        // The typing indicator and the text are triggered while the home screen is showing. The
        // text must therefore banner with the number in the pixel font, join the timeline list and
        // raise the badge to 1.
        Mac.ShowTyping("4885");
        Mac.MessageReceive("", "4885", "LB_MAN_2_1", 0);
        play.Do("wait 1");
        Assert.Equal("<font=\"Pixel Millennium SDF\">4885", NotificationController.me.NameText.text);
        Assert.Equal("LB_MAN_2_1", TimeLineControl.me.MList.Single().Content);
        Assert.Equal("1", MainAppsControl.me.MessageNotiText.text);

        // The banner opens the sender's thread, and the typing indicator is still shown there. A
        // second text received while that thread is open goes straight into the bubbles, and
        // OffTyping hides the indicator.
        play.Do("tap NotificationController TextButtonClicked", "wait 2");
        Assert.Equal(MessageAppControl.LiveScreen.MessageDetail, Mac.liveScreen);
        Assert.Equal("4885", Mac.DetailNumber);
        Assert.Equal(1f, Mac.TypingCG.alpha);
        Mac.MessageReceive("", "4885", "LB_MAN_2_2", 0);
        Mac.OffTyping();
        Assert.Equal(new[] { "LB_MAN_2_1", "LB_MAN_2_2" }, Bubbles());
        // Reading the thread also empties the timeline list.
        Assert.Empty(TimeLineControl.me.MList);
        Assert.Equal(0f, Mac.TypingCG.alpha);
    }

    [Fact]
    public void ATextForAnotherThreadOrTheOpenListIsShownWhereItBelongs()
    {
        using var play = Unlocked(1);
        play.Do("tap GraphicController StartAppsClicked MESSAGE", "wait 1");
        // With the list open, a new sender's text becomes the top row. A name made of two words
        // split by a space shows only its first word.
        Mac.MessageReceive("Ann Lee", "5555", "first", 0);
        Assert.Equal("Ann", Live<MessageListButton>()[0].Name.text);
        Assert.Empty(TimeLineControl.me.MList);

        play.Do("tap MessageListButton#0 ButtonClicked", "wait 1");
        // A text from another number while a thread is open stays out of that thread. It raises
        // the badge instead, and its banner switches the detail view to the new number.
        Mac.MessageReceive("Bo・Ek", "6666", "other", 0);
        Assert.Equal(new[] { "first" }, Bubbles());
        Assert.Equal("1", MainAppsControl.me.MessageNotiText.text);
        play.Do("wait 0.5", "tap NotificationController TextButtonClicked", "wait 2");
        Assert.Equal("6666", Mac.DetailNumber);
        Assert.Equal(new[] { "other" }, Bubbles());
        Assert.Equal(MessageAppControl.LiveScreen.MessageDetail, Mac.liveScreen);
        // The name bar cuts the sender name at the '・' and upper-cases what is left.
        Assert.Equal("BO", UnderBarControl.me.NameText.text);
        Assert.Equal(-151f, Mac.transform.position.x, 2);
    }

    [Fact]
    public void TheTimelineListsUnreadTextsAndMissedCallsOrNoneAndARowOpensItsItem()
    {
        using var play = Unlocked(26);
        // With 26 s of lock-screen events, the timeline holds six rows. Rows 1 to 3 are the
        // mother's texts newest first, and row 5 is the missed call.
        play.Do("tap TimeLineControl DownButtonClicked", "wait 1");
        var rows = Live<UnreadNotiButton>();
        Assert.Equal(6, rows.Count);
        Assert.Equal(new[] { "LB_MOM_1_3", "LB_MOM_1_2", "LB_MOM_1_1" }, rows.Skip(1).Take(3).Select(r => r.Info.text));
        Assert.Equal("LB_FIRST_MC", rows[5].Info.text);

        // Tapping a text row opens the message app on that sender's thread and closes the
        // timeline.
        play.Do("tap UnreadNotiButton#1 ButtonClicked", "wait 2");
        Assert.Equal(Screen.MESSAGE, GameController.me.liveScreen);
        Assert.Equal("0104", Mac.DetailNumber);
        Assert.Equal(0, TimeLineControl.me.TimeLineStatus);

        // Once those texts are read, the text section shrinks to a single disabled LB_NOTI_NO row.
        // That moves the missed-call row up to index 3, and tapping it opens the phone.
        play.Do("tap TimeLineControl DownButtonClicked", "wait 1");
        rows = Live<UnreadNotiButton>();
        Assert.Equal("LB_NOTI_NO", rows[1].MiddleInfo.text);
        Assert.False(rows[1].ButtonVar.interactable);
        play.Do("tap UnreadNotiButton#3 ButtonClicked", "wait 2");
        Assert.Equal(Screen.PHONE, GameController.me.liveScreen);
    }

    [Fact]
    public void ABubbleOfferedAsEvidenceTicksItsToDoWhenRightAndMarksAnXWhenWrong()
    {
        using var play = Unlocked(1);
        play.Do("tap GraphicController StartAppsClicked MESSAGE", "wait 1", "tap MessageListButton#0 ButtonClicked", "wait 1",
            "tap MessageDetailButton#0 ButtonClicked", "wait 1");
        // Before the to-do app is set up, tapping a bubble shows neither the right mark nor the
        // wrong mark.
        Assert.Equal(0f, AchievementControl.me.Right.canvasAlpha + AchievementControl.me.Wrong.canvasAlpha);

        // These taps install the to-do app and set its tutorial stage, then run the tutorial step
        // and give it 6 s. After that, bubbles are judged as evidence.
        play.Do("tap PlayerPrefsControl SetVars ToDoInstalled 1", "tap PlayerPrefsControl SetVars ToDoTutorialOver 2",
            "tap EventController_LB TutorialAfterToDoInstall3", "wait 6");
        // Bubble 1 is the wrong evidence, so to-do 6 stays unachieved. Bubble 0 of the same thread
        // is right and achieves it.
        play.Do("tap MessageDetailButton#1 ButtonClicked", "wait 0.3");
        Assert.True(AchievementControl.me.Wrong.canvasAlpha > 0.9f);
        Assert.DoesNotContain(ToDoAppControl.me.TodoList, t => t.IsAchieved && t.ToDoIndex == 6);
        play.Do("wait 1", "tap MessageDetailButton#0 ButtonClicked", "wait 0.3");
        Assert.True(AchievementControl.me.Right.canvasAlpha > 0.9f);
        Assert.Contains(ToDoAppControl.me.TodoList, t => t.IsAchieved && t.ToDoIndex == 6);
    }

    [Fact]
    public void TheReplyChooserSendsThePickedTextIntoItsThreadAndANewChoiceStartsUnpicked()
    {
        using var play = Unlocked(1);
        play.Do("tap GraphicController StartAppsClicked MESSAGE", "wait 1", "tap MessageListButton#1 ButtonClicked", "wait 1",
            "tap KeyPadControl UpdateChooseInfo Mom 0104 Yes No", "wait 1");
        var pad = KeyPadControl.me;
        Assert.Equal(1f, pad.MessageChooseCV.alpha);
        // After choice 1 is picked, the test leaves for another thread and fills the chooser again
        // for 0909. Nothing is picked in the new chooser, so the send button starts disabled.
        play.Do("tap KeyPadControl TextButtonClicked 1", "wait 0.5", "tap UnderBarControl BackButtonClicked", "wait 1",
            "tap MessageListButton#0 ButtonClicked", "wait 1", "tap KeyPadControl UpdateChooseInfo Teacher 0909 Sure Later", "wait 1");
        Assert.False(pad.MessageButton.interactable);
        // With this PlayerPrefs flag set, picking a choice enables send. Picking choice 2 then
        // moves the circle to y -92.5.
        PlayerPrefs.SetInt("SMSfromTom1On", 1);
        play.Do("tap KeyPadControl TextButtonClicked 1", "wait 0.5");
        Assert.True(pad.MessageButton.interactable);
        play.Do("tap KeyPadControl TextButtonClicked 2", "wait 0.7");
        Assert.Equal(-92.5f, pad.ChosenCircle.rectTransform.anchoredPosition.y);
        // Sending stores the picked index 2 and hides the chooser. The reply becomes a
        // right-aligned bubble at the end of the open 0909 thread, while the single pending entry
        // holds the earlier chooser's number 0104.
        play.Do("tap KeyPadControl.MessageButton MessageButtonClicked", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("ChosenTomAnswer"));
        Assert.Equal("0104", pad.PendingList.Single().Number);
        Assert.Equal(0f, pad.MessageChooseCV.alpha);
        Assert.Equal("0909", Mac.DetailNumber);
        var last = Live<MessageDetailButton>().Last();
        Assert.Equal("Later", last.Content.text);
        Assert.Equal(TextAlignmentOptions.MidlineRight, last.Content.alignment);
    }
}
