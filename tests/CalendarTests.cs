/*
 * Drives the calendar and show-setup screens with scripted commands and checks the printed screen,
 * the current panel and the static Session after each step. The tests cover week status, locks,
 * icons and colours; tutorial pop-ups and gifts; month and year wrapping; which panel opening a
 * week leads to; the first-show pop-up; segment displays; and title-match labels. Finish marks
 * weeks as played so later weeks unlock without running their shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CalendarTests : GameTest
{
    /// <summary>
    /// The CalendarScreen is looked up on each use, so colours are compared against its own fields
    /// rather than fixed values.
    /// </summary>
    static CalendarScreen Calendar { get { return Find<CalendarScreen>("CalendarPanel"); } }

    // stores the shows of these weeks of the current month, finished, as running them would
    static void Finish(params int[] weeks)
    {
        foreach (int i in weeks)
        {
            WeekItem week = Session.GetWeekInCurrentMonth(i);
            // A week's showID is also its index in myShows, so a show is added only when it is the
            // next one to store. Weeks must be finished in order from the stored count. A week
            // already stored is only re-marked, never added twice.
            if (Session.myShows.Count == week.showID)
            {
                Session.myShows.Add(week.GetShow());
            }
            Session.myShows[week.showID].showFinished = true;
        }
    }

    static string Current()
    {
        // This is the name of the panel ScreenHandler reports as open, for example "StorePanel".
        return ScreenHandler.current.GetCurrentPanel().name;
    }

    [Fact]
    public void CalendarShowsWeeksIconsStatusAndLocks()
    {
        // On a fresh game only week 1 is open. Every later week is locked, the shop is off, and
        // the HUD shows 500 cash and 2 tokens.
        string screen = Run("press PlayButton");
        foreach (string line in new[] { "Year: 1980", "Month: Jan", "Week1Name: Week 1", "Week2Name: Week 2", "Week3Name: Week 3",
            "Week4Name: Now You Know!", "Week5Name: Week 4", "Week1Icon: icon weekly", "Week4Icon: icon Now You Know",
            "Week5Icon: icon P4V", "Week1Show: Your First Show", "Week1Status: Up Next!", "Week1Button: on",
            "Week2Status: Locked!", "Week2Button: off", "ShopButton: off", "HUDCash: 500", "HUDTokens: 2" })
        {
            Assert.Contains(line, screen);
        }
        // A locked week shows no show name, and an unplayed week shows no earnings.
        Assert.DoesNotContain("Week2Show", screen);
        Assert.DoesNotContain("Week1Earnings", screen);
        Assert.Equal(Calendar.nextShowColor, Find<Image>("Week1").color);
        Assert.Equal(Calendar.lockedShowColor, Find<Image>("Week2Icon").color);
        // stored but not finished, week 1 still locks week 2
        Session.myShows.Add(Session.GetWeekInCurrentMonth(0).GetShow());
        Assert.Contains("Week2Button: off", Run("call UIManager GoToCalendar"));

        Finish(0);
        Session.myShows[0].showResults = true;
        Session.myShows[0].showEarnings = 250;
        // Week 1 is now finished with results and 250 earned. The calendar is expected to show it
        // in the books with its earnings, and to unlock week 2 while week 3 stays locked.
        screen = Run("call UIManager GoToCalendar");
        Assert.Contains("Week1Status: In The Books!", screen);
        Assert.Contains("Week1Earnings: Earned $250", screen);
        Assert.Contains("Week1Rating: stars (fill 0.00)", screen);
        Assert.Contains("Week2Status: Up Next!", screen);
        Assert.Contains("Week2Button: on", screen);
        Assert.Contains("Week3Status: Locked!", screen);
        Assert.Equal(Calendar.completeShowColor, Find<Image>("Week1Icon").color);
        Assert.Equal(Calendar.nextShowColor, Find<Image>("Week2").color);

        Session.newGamePlus = true;
        // A zero-length frame is enough for the shop button to follow the newGamePlus flag,
        // without reopening the calendar.
        Assert.Contains("ShopButton: on", Run("wait 0"));
    }

    [Fact]
    public void TutorialPopUpsComeInOrderEachOnce()
    {
        Run("press PlayButton");
        Finish(0);
        string flavor = Run("call UIManager GoToCalendar");
        // Finishing week 1 brings the flavour-card pop-up and gives card 199. Closing it and
        // reopening shows no pop-up, so each tutorial message appears once.
        Assert.Contains("PopUpMessage: Flavor cards add bonuses", flavor);
        Assert.NotNull(Session.CheckCard(199));
        Assert.DoesNotContain("[PopUp]", Run("press PopUpOK", "call UIManager GoToCalendar"));

        Finish(1);
        Assert.Contains("PopUpMessage: Played weeks keep their results", Run("call UIManager GoToCalendar"));
        // OK on the second message returns to the calendar panel.
        Assert.Contains("[CalendarPanel]", Run("press PopUpOK"));
        Assert.DoesNotContain("[PopUp]", Run("call UIManager GoToCalendar"));

        Finish(2);
        int cash = Session.myCash, tokens = Session.myTokens;
        string gift = Run("call UIManager GoToCalendar");
        Assert.Contains("PopUpGiftCash: 300", gift);
        // The HUD stays hidden while the cash gift is shown. The tokens part appears after the
        // first OK, and by then both gifts, 300 cash and 3 tokens, have been added.
        Assert.DoesNotContain("[HUD]", gift);
        Assert.Contains("PopUpGiftTokens: 3", Run("press PopUpOK"));
        Assert.Equal(cash + 300, Session.myCash);
        Assert.Equal(tokens + 3, Session.myTokens);
        // The second OK opens the store and marks the store tutorial as cleared.
        Assert.Contains("[StorePanel]", Run("press PopUpOK"));
        Assert.True(Session.storePurchaseTutorialClear);

        string more = Run("call UIManager GoToCalendar");
        Assert.Contains("ShopButton: on", more);
        Assert.Contains("PopUpMessage: Finish your shopping", more);
        // Returning to the calendar shows the shop reminder, and cash stays at the earlier total
        // plus 300, so the gift is not paid twice.
        Assert.Equal(cash + 300, Session.myCash);
        Run("press PopUpOK");
        Assert.Equal("StorePanel", Current());
    }

    [Fact]
    public void DatePanelWrapsMonthsAndYears()
    {
        Run("press PlayButton");
        string screen = Run("press NextMonth");
        Assert.Contains("Month: Feb", screen);
        Assert.Contains("Year: 1980", screen);
        // From December of year 0, NextMonth moves to January 1981.
        Session.currentMonth = 11;
        screen = Run("press NextMonth");
        Assert.Contains("Month: Jan", screen);
        Assert.Contains("Year: 1981", screen);
        // From December of the last of the two years, NextMonth wraps back to January 1980.
        // PrevMonth from there wraps to December 1981, leaving currentYear at 1.
        Session.currentMonth = 11;
        screen = Run("press NextMonth");
        Assert.Contains("Month: Jan", screen);
        Assert.Contains("Year: 1980", screen);
        screen = Run("press PrevMonth");
        Assert.Contains("Month: Dec", screen);
        Assert.Contains("Year: 1981", screen);
        Assert.Equal(1, Session.currentYear);
    }

    [Fact]
    public void OpeningAWeekGoesToSetupResultsOrNowYouKnow()
    {
        Session.inTutorialMode = false;
        string setup = Run("press PlayButton", "press Week1Button");
        Assert.Contains("[ShowSetupPanel]", setup);
        Assert.Contains("PopUpMessage: Welcome to your first show!", setup);
        // Opening week 1 stores its show, so exactly one show exists.
        Assert.Single(Session.myShows);
        Assert.Contains("[ShowSetupPanel]", Run("press PopUpOK"));

        // Finish(0, 1) only adds week 2's show, because week 1's was stored when the week was
        // opened.
        Finish(0, 1);
        Session.myShows[1].showEarnings = 123;
        int cash = Session.myCash;
        string results = Run("press ShowSetupBack", "press Week2Button");
        Assert.Contains("[ShowResultsPanel]", results);
        Assert.Contains("ResultsShowName: Thursday Thunder", results);
        Assert.Contains("ResultsEarnings: $123", results);
        // A finished week opens its stored results marked as old. Cash stays unchanged, so those
        // earnings are not paid again.
        Assert.True(Find<ShowResults>("ShowResultsPanel").oldResult);
        Assert.Equal(cash, Session.myCash);

        Finish(2);
        string nowYouKnow = Run("press ResultsDone", "press Week4Button");
        Assert.Contains("[NowYouKnowPanel]", nowYouKnow);
        Assert.Contains("NowYouKnowTitle: Now You Know: the Month in Review", nowYouKnow);
        // Opening the Now You Know week finishes its show (index 3) at once. On return, the fourth
        // week is in the books and the fifth is open.
        Assert.True(Session.myShows[3].showFinished);
        string calendar = Run("press NowYouKnowBack");
        Assert.Contains("Week4Status: In The Books!", calendar);
        Assert.Contains("Week5Status: Up Next!", calendar);
        Assert.Contains("Week5Button: on", calendar);
    }

    [Fact]
    public void ShowPopUpOnceAndNotInNewGamePlus()
    {
        Session.newGamePlus = true;
        // In new game plus, opening the first show brings no welcome pop-up.
        Assert.DoesNotContain("[PopUp]", Run("press PlayButton", "press Week1Button"));
        Session.newGamePlus = false;
        Session.myShows.Clear();
        // Clearing the stored shows brings the pop-up back, because the new show's popUpClear
        // starts unset. After OK, the flag is set and the pop-up does not return.
        Assert.Contains("PopUpMessage: Welcome", Run("press ShowSetupBack", "press Week1Button"));
        Assert.DoesNotContain("[PopUp]", Run("press PopUpOK", "press ShowSetupBack", "press Week1Button"));
        Assert.True(Session.myShows[0].popUpClear);
    }

    [Fact]
    public void ShowSetupShowsEachSegmentByItsDisplay()
    {
        string screen = Run("press PlayButton", "press Week1Button", "press PopUpOK");
        // Unbooked segments show their setup view. The mic segment lists up to three wrestlers (no
        // fourth name), and the first show has no second match.
        Assert.Contains("Match1Setup: on", screen);
        Assert.Contains("Tag1SetupText: +Book It!", screen);
        Assert.Contains("Skit1Setup: on", screen);
        Assert.Contains("Mic1Booked: off", screen);
        Assert.Contains("Mic1.micSpotName: Contract Signing", screen);
        Assert.Contains("Mic1Name2: Ace Arrow", screen);
        Assert.Contains("Mic1Headshot3: headshot 13", screen);
        Assert.DoesNotContain("Mic1Name4", screen);
        Assert.DoesNotContain("Match2", screen);
        Assert.Contains("RunShow: off", screen);

        SegmentObject match = Session.myShows[0].segments[0];
        // Cards sit in fixed slots with nulls between them. A booked segment shows its title,
        // wrestler names and headshots instead of its setup view.
        match.cards = new[] { Card(101), null, Session.CheckCard(1), null, Session.CheckCard(3), null };
        match.isPendingSetup = false;
        SegmentObject tag = Session.myShows[0].segments[1];
        tag.cards = new[] { Card(101), null, Session.CheckCard(5), Session.CheckCard(7), null, Session.CheckCard(9), Session.CheckCard(11), null };
        tag.isPendingSetup = false;
        Session.myShows[0].segments[3].cards = new[] { Card(141), Session.CheckCard(15), null, null, null, null, null };
        Session.myShows[0].segments[3].isPendingSetup = false;
        // RunShow turns on with segments 0, 1 and 3 booked, while segment 2 is left as it was.
        screen = Run("call ShowSetupPanel UpdateShowOutput");
        foreach (string line in new[] { "Match1Booked: on", "Match1.matchTitle: Match", "Match1.wrestlerName2: Mort Malice",
            "Match1.wrestlerHeadshot1: headshot 1", "Tag1.matchTitle: Tag Match", "Tag1.wrestlerName4: Sly Sterling",
            "Tag1.wrestlerHeadshot2: headshot 7", "Skit1.micSpotName: Backstage Brawl", "Skit1Name1: Grim Gallows", "RunShow: on" })
        {
            Assert.Contains(line, screen);
        }
        Assert.DoesNotContain("Match1Setup", screen);

        // Saturday Showdown: five segments in another order
        Finish(0, 1);
        screen = Run("press ShowSetupBack", "press Week3Button");
        Assert.Contains("Mic1Setup: on", screen);
        Assert.Contains("Match2Setup: on", screen);
        // In the third week's show the mic segment comes first, and the second match display is
        // bound to segment 4.
        Assert.Equal(4, Find<MatchSegmentDisplay>("Match2").segmentID);
    }

    [Fact]
    public void TitleMatchesAreMarkedAndOnlyThey()
    {
        Session.inTutorialMode = false;
        Run("press PlayButton");
        Finish(0, 1, 2, 3);
        string screen = Run("call UIManager GoToCalendar", "press Week5Button");
        // With the tutorial off and weeks 1 to 4 finished, the fifth-week show is expected to
        // label its world, TV and tag matches as title matches.
        Assert.Contains("Match1SetupText: +World Title Match!", screen);
        Assert.Contains("Match2SetupText: +TV Title Match!", screen);
        Assert.Contains("Tag1SetupText: +Tag Title Match!", screen);

        // February's first show has no title match
        Finish(4);
        screen = Run("press ShowSetupBack", "press NextMonth", "call UIManager GoToCalendar", "press Week1Button");
        Assert.Contains("[ShowSetupPanel]", screen);
        // In February's first show, the same displays show the plain booking text instead.
        Assert.Contains("Match1SetupText: +Book It!", screen);
        Assert.Contains("Tag1SetupText: +Book It!", screen);
    }
}
