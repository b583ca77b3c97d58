/*
 * Exercises the start of the game through the GameTest harness: loading, the new-game session,
 * navigation between title, help, credits and calendar, the pop-up message queue with its gifts,
 * the wallet display, the end-game sequence and button sounds. Tests drive the game with Run
 * command strings and search the returned text for panel markers such as [TitlePanel] and "Name:
 * value" lines. Find fetches components by object name, and Session holds the game state that
 * tests read and set directly. Tests that check console lines swap Console.Out and restore it in a
 * finally block, so a failed assertion cannot leave output redirected.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// Reads the panel name from ScreenHandler rather than from screen text, so a test can check
    /// where navigation ended even while a pop-up is drawn over it.
    /// </summary>
    static string Current()
    {
        return ScreenHandler.current.GetCurrentPanel().name;
    }

    /// <summary>
    /// The params cardIDs array is stored as given, so Message("First", 100, 0, 199, 1) carries 100
    /// cash, no tokens and cards 199 and 1.
    /// </summary>
    static PopUpMessage Message(string text, int cash, int tokens, params int[] cardIDs)
    {
        PopUpMessage message = new PopUpMessage();
        message.message = text;
        message.gift = new GiftObject();
        message.gift.cash = cash;
        message.gift.tokens = tokens;
        message.gift.cardIDs = cardIDs;
        return message;
    }

    [Fact]
    public void LoaderReachesTitleOrStopsOnDownloadError()
    {
        // The Main level is already requested before any wait, and a zero wait is enough to reach
        // the title.
        Assert.Equal("Main", Application.requestedLevel);
        Assert.Contains("[TitlePanel]", Run("wait 0"));

        // The old value is kept so the finally block restores it even when the assertion inside
        // fails.
        string old = Environment.GetEnvironmentVariable("DOWNLOADS_FOLDER");
        string empty = Directory.CreateTempSubdirectory().FullName;
        StringWriter output = new StringWriter();
        try
        {
            // Pointing downloads at a new empty temp folder makes the scene bundle missing, so a
            // fresh Host's Start returns false; the non-recursive Delete relies on that folder
            // staying empty.
            Environment.SetEnvironmentVariable("DOWNLOADS_FOLDER", empty);
            Assert.False(new Host(output).Start());
        }
        finally
        {
            Environment.SetEnvironmentVariable("DOWNLOADS_FOLDER", old);
            Directory.Delete(empty);
        }
        // The failure is reported as a Notice line on the host's writer, no level is requested,
        // and the Notice flash text is not left waiting.
        Assert.Contains("Notice: 404 Not Found: https://downloads.example/scenes/8mwSceneAndroid_10.unity3d", output.ToString());
        Assert.Null(Application.requestedLevel);
        Assert.False(Find<FlashText>("Notice").waiting);
    }

    [Fact]
    public void NewGameMakesTheSessionAndConfigChangesNothing()
    {
        // Starting cards are compared in order with the startingCardIDs on UIManager; the other
        // numbers are the fixed new-game values.
        GameSetupItems items = Find<GameSetupItems>("UIManager");
        Assert.Equal(2, Session.numberOfYears);
        Assert.Equal(2, Session.myCalendar.years.Length);
        Assert.Equal(items.startingCardIDs, Session.myCards.Select(c => c.CardNumber));
        Assert.Equal(500, Session.myCash);
        Assert.Equal(2, Session.myTokens);
        // Assert.Same requires the very object CheckCard returns for that card number, not an
        // equal one.
        Assert.Same(Session.CheckCard(1), Session.worldChampion);
        Assert.Same(Session.CheckCard(3), Session.titleChampion);
        Assert.Equal(new[] { 5, 7 }, Session.tagChampions.Select(c => c.CardNumber));
        Assert.True(Session.inTutorialMode);
        // PlayerConfig has run its Start and left the new game as it was
        Assert.NotNull(Find<PlayerConfig>("UIManager"));
        Assert.False(Session.newGamePlus || Session.flavorTutorialClear || Session.storePurchaseTutorialClear);
        // The HUD appears only once play starts, so its absence shows the new game is still on the
        // title.
        string screen = Run("wait 0");
        Assert.Contains("[TitlePanel]", screen);
        Assert.DoesNotContain("[HUD]", screen);
    }

    [Fact]
    public void HelpAndCreditsGoWhereTheySay()
    {
        // Help opened from the calendar returns there with the HUD on Back but goes to the title
        // without it on Home; credits open from the title, so Back and Home both land there.
        Run("press HelpButton");
        string back = Run("press HelpBack");
        Assert.StartsWith("[CalendarPanel]", back);
        Assert.Contains("[HUD]", back);
        Run("press CalendarHome", "press HelpButton");
        string home = Run("press HelpHome");
        Assert.StartsWith("[TitlePanel]", home);
        Assert.DoesNotContain("[HUD]", home);
        Run("press CreditsButton");
        Assert.StartsWith("[TitlePanel]", Run("press CreditsBack"));
        Run("press CreditsButton");
        Assert.StartsWith("[TitlePanel]", Run("press CreditsHome"));

        // Each link button writes an "(open: url)" line; the lines are compared in press order,
        // with carriage returns stripped so CRLF output still matches.
        TextWriter stdout = Console.Out;
        StringWriter opened = new StringWriter();
        Console.SetOut(opened);
        try
        {
            Run("press CreditsButton", "press GameWebsite", "press GameTwitter", "press GameFacebook", "press StudioTwitter", "press ArtistTwitter");
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.Equal("(open: http://game.example/)\n(open: https://twitter.com/ExampleGame/)\n(open: https://www.facebook.com/ExampleGame)\n"
            + "(open: https://twitter.com/ExampleStudio/)\n(open: https://twitter.com/ExampleArtist/)\n", opened.ToString().Replace("\r", ""));
    }

    [Fact]
    public void PopUpShowsMessagesInTurnGivesGiftsThenReturns()
    {
        // Play is pressed first so the pop-up opens over the calendar while the animator passed as
        // its return target is the title.
        Run("press PlayButton");
        int cash = Session.myCash, tokens = Session.myTokens, cards = Session.myCards.Count;
        Find<PopUpWindow>("PopUp").OpenPopUpWindow(new[] {
            Message("First", 100, 0, 199, 1), Message("Second", 0, 3) }, Find<Animator>("TitlePanel"), false);
        // A gift is paid when its message is shown: the first message adds 100 cash, and a zero
        // amount hides its line.
        string first = Run("wait 0");
        Assert.Contains("PopUpMessage: First", first);
        Assert.Contains("PopUpGiftCash: 100", first);
        Assert.DoesNotContain("PopUpGiftTokens", first);
        Assert.Equal(cash + 100, Session.myCash);
        Assert.Equal(tokens, Session.myTokens);
        // card 199 is new, card 1 the player already owns
        Assert.Equal(cards + 1, Session.myCards.Count);
        Assert.NotNull(Session.CheckCard(199));

        // OK moves to the second message and pays its 3 tokens; the panel underneath is still the
        // calendar.
        string second = Run("press PopUpOK");
        Assert.Contains("PopUpMessage: Second", second);
        Assert.Contains("PopUpGiftTokens: 3", second);
        Assert.DoesNotContain("PopUpGiftCash", second);
        Assert.Equal(cash + 100, Session.myCash);
        Assert.Equal(tokens + 3, Session.myTokens);
        Assert.Equal("CalendarPanel", Current());

        // The last OK closes the pop-up and switches to the title animator passed in.
        string last = Run("press PopUpOK");
        Assert.DoesNotContain("[PopUp]", last);
        Assert.Equal("TitlePanel", Current());
    }

    [Fact]
    public void WalletShowsCashByItsSignTokensAndCosts()
    {
        Run("press PlayButton");
        Text cash = Find<Text>("HUDCash");
        Text tokens = Find<Text>("HUDTokens");
        // Cash colour follows its sign: 0 is green and -5 red, and the token text is red at that
        // point too although tokens are 9.
        Session.myCash = 0;
        Session.myTokens = 9;
        string screen = Run("wait 0");
        Assert.Contains("HUDCash: 0", screen);
        Assert.Contains("HUDTokens: 9", screen);
        Assert.Equal(Color.green, cash.color);
        Session.myCash = -5;
        Assert.Contains("HUDCash: -5", Run("wait 0"));
        Assert.Equal(Color.red, cash.color);
        Assert.Equal(Color.red, tokens.color);

        // Each text gets both cost calls, but only ItemCost sets ConfirmCash and only
        // ItemTokenCost sets ConfirmTokens, so 250 and 3 remain.
        Run("call ConfirmCash ItemCost 250", "call ConfirmCash ItemTokenCost 7", "call ConfirmTokens ItemTokenCost 3", "call ConfirmTokens ItemCost 40");
        Assert.Equal("250", Find<Text>("ConfirmCash").text);
        Assert.Equal("3", Find<Text>("ConfirmTokens").text);
    }

    [Fact]
    public void EndGameMessageAfterFadeThenTitle()
    {
        // The gift is set after the panel opens but before the message appears, and it is still
        // paid.
        Run("press PlayButton", "call EndGamePanel OpenScreen");
        Find<EndGameScreen>("EndGamePanel").endGameMessage.gift.cash = 100;
        int cash = Session.myCash;
        // At 4.5 seconds only the end text shows; one more second brings the pop-up.
        string early = Run("wait 4.5");
        Assert.Contains("EndGameText: The End", early);
        Assert.DoesNotContain("[PopUp]", early);
        string message = Run("wait 1");
        Assert.Contains("[EndGamePanel]", message);
        Assert.Contains("PopUpMessage: Your promotion's story is told. Thanks for playing!", message);
        Run("wait 1");
        Assert.Equal(cash + 100, Session.myCash); // the message and its gift come once
        string title = Run("press PopUpOK");
        Assert.Contains("[TitlePanel]", title);
        Assert.DoesNotContain("[PopUp]", title);
    }

    [Fact]
    public void ButtonSoundFollowsTheSetting()
    {
        StringWriter played = new StringWriter();
        TextWriter standardOutput = Console.Out;
        Console.SetOut(played);
        try
        {
            Run("press PlayButton");
            Assert.Contains("(sound: UISound)", played.ToString());

            // Clearing the buffer isolates the second pass, in which the same presses with
            // sfxEnabled false still reach the calendar but print no sound line.
            played.GetStringBuilder().Clear();
            Find<UIManagerScript>("UIManager").sfxEnabled = false;
            Run("press CalendarHome", "press PlayButton");
            Assert.Equal("CalendarPanel", Current());
            Assert.DoesNotContain("(sound:", played.ToString());
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
    }
}
