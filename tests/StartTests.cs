/*
 * Starts the game without input and checks what it loads: the lock screen, six contacts, ten laws,
 * one to-do, non-empty message and call histories, five pictures, and touch enabled. It then lets
 * time pass, reads the clock, presses R and checks that the lock screen and a single to-do return.
 */
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsOnTheLockScreenWithThePhoneFilledAndTheClockTicking()
    {
        using var play = new Play();
        Assert.Equal(GameController.LiveScreen.FIRST_SCREEN, GameController.me.liveScreen);
        Assert.Equal(6, ContactListControl.me.ContactList.Count);
        Assert.Equal(10, LawPadControl.me.LawsList.Count);
        Assert.Single(ToDoAppControl.me.TodoList);
        Assert.NotEmpty(MessageAppControl.me.HistoryList);
        Assert.NotEmpty(PhoneAppControl.me.HistoryList);
        Assert.Equal(5, PictureAppControl.me.PicturesList.Count);
        Assert.True(GameController.me.IsTouchAvailable);

        // The clock and the top bar are read from the "show" output after sixty seconds of play.
        var shown = play.Do("wait 60", "show");
        Assert.Contains("clock: 2014-11-04 21:29:06", shown);
        Assert.Contains("TopBarControl/Clock: 21:29", shown);

        play.Do("key R", "wait 6");
        Assert.Equal(GameController.LiveScreen.FIRST_SCREEN, GameController.me.liveScreen);
        Assert.Single(ToDoAppControl.me.TodoList);
    }
}
