/*
 * Drives the show setup panels through the host's commands. Open marks earlier weeks finished,
 * then opens a week and one of its setup panels. Place turns each "slot card" pair into an
 * UpdateOption call. Listed reads the sorted card numbers a selector offers, and Filled names the
 * segment slots that hold a card. The tests check what each slot offers and when Book It turns on.
 * They also cover what booking stores, resets, champion placement, unlock pop-ups, and the
 * dropping of a Manager whose alignment does not fit.
 */
using System.Linq;
using Xunit;

public class SetupTests : GameTest
{
    //finishes the weeks before this one (no tutorial pop-ups), opens it and presses a setup button
    string Open(int week, string setup)
    {
        Session.inTutorialMode = false;
        // The loop starts at the shows already present, so weeks a test has added are not added
        // twice; for week 1 it adds none.
        for (int i = Session.myShows.Count; i < week - 1; i++)
        {
            // Week indices start at 0, so week n is index n - 1.
            ShowObject show = Session.GetWeekInCurrentMonth(i).GetShow();
            show.showFinished = true;
            Session.myShows.Add(show);
        }
        return Run("press PlayButton", "press Week" + week + "Button", "press " + setup);
    }

    //"slot card,slot card": UpdateOption on the panel for each
    string Place(string panel, string placements)
    {
        // All calls run in one Run, so the returned screen holds every print they made.
        return Run(placements.Split(',').Select(p => "call " + panel + "Panel UpdateOption " + p).ToArray());
    }

    static int[] Listed(string panel, int slot)
    {
        // Sorting makes the checks independent of the order in which the selector lists its cards.
        return Find<SegmentSetup>(panel + "Panel").selectors[slot].cards.Select(c => c.CardNumber).OrderBy(n => n).ToArray();
    }

    static string Filled(SegmentObject segment)
    {
        // For example, a match booked with its card and two wrestlers gives "0 2 4".
        return string.Join(" ", Enumerable.Range(0, segment.cards.Length).Where(i => segment.cards[i] != null));
    }

    [Fact]
    public void MatchSetupBooksTheMatch()
    {
        Session.myCards.Add(Card(4));
        Assert.Contains("PopUpMessage: Pick two wrestlers for the opening match.", Open(1, "Match1Setup"));
        string screen = Run("press PopUpOK");
        Assert.Contains("MatchSetupOption1: off", screen);
        Assert.Contains("MatchSetupSelector0: 101 Singles Match", screen);
        //3, 9 and 13 are in the mic spot; 4 is 3's foil, the same character
        Assert.Contains("MatchSetupSelector2Team1: 1 Rex Rumble, 5 Vic Valiant, 7 Dax Dread, 11 Sly Sterling, 15 Grim Gallows, 17 Jet Jansen, 19 Brick Boulder", screen);
        screen = Place("MatchSetup", "2 1");
        Assert.Contains("MatchSetupLogo2: logo 1", screen);
        Assert.Contains("MatchSetupBookIt: off", screen);
        // Wrestler 1 stays listed in the slot that holds it but is no longer offered in the
        // opposing slot.
        Assert.Contains(1, Listed("MatchSetup", 2));
        Assert.DoesNotContain(1, Listed("MatchSetup", 4));
        Assert.Contains("MatchSetupBookIt: on", Place("MatchSetup", "4 7"));
        screen = Run("press MatchSetupBookIt");
        Assert.Contains("[ShowSetupPanel]", screen);
        Assert.Contains("Match1.wrestlerName2: Dax Dread", screen);
        SegmentObject segment = Session.myShows[0].segments[0];
        Assert.False(segment.isPendingSetup);
        // Booking stores the match card in slot 0 and the wrestlers in slots 2 and 4.
        Assert.Equal("0 2 4", Filled(segment));
        Assert.Equal(7, segment.cards[4].CardNumber);
        Assert.Contains("[MatchSetupPanel]", Run("press Match1Booked"));
        Assert.Contains("[ShowSetupPanel]", Run("press MatchSetupBack"));
    }

    [Fact]
    public void ResetRestoresTheTemplate()
    {
        Open(1, "Match1Setup");
        Place("MatchSetup", "2 1,4 7");
        Run("press MatchSetupBookIt", "press Match1Booked");
        string reset = Run("press MatchSetupReset");
        SegmentObject segment = Session.myShows[0].segments[0];
        // After a reset the segment is pending again, with only its card in slot 0.
        Assert.True(segment.isPendingSetup);
        Assert.Equal("0", Filled(segment));
        Assert.Contains("[ShowSetupPanel]", reset);
        Assert.Contains("Match1Setup: on", reset);
        reset = Run("press Match1Setup");
        Assert.DoesNotContain("MatchSetupLogo2", reset);
        Assert.Contains("MatchSetupBookIt: off", reset);
    }

    [Fact]
    public void TagSetupBooksTheTagMatch()
    {
        Open(2, "Tag1Setup");
        // Ten wrestlers are offered for the first tag slot.
        Assert.Equal(10, Listed("TagSetup", 2).Length);
        string screen = Place("TagSetup", "2 1,3 5,5 7");
        Assert.Contains("TagSetupBookIt: off", screen);
        // Wrestler 5, already on the first team, is not offered for the second team.
        Assert.DoesNotContain(5, Listed("TagSetup", 6));
        Assert.Contains("TagSetupBookIt: on", Place("TagSetup", "6 11"));
        screen = Run("press TagSetupBookIt");
        Assert.Contains("Tag1.wrestlerName4: Sly Sterling", screen);
        SegmentObject segment = Session.myShows[1].segments[0];
        Assert.False(segment.isPendingSetup);
        Assert.Equal("0 2 3 5 6", Filled(segment));
    }

    [Fact]
    public void TitleMatchesPlaceTheChampions()
    {
        // In week 5 the champions are already placed when the title match panels open.
        string screen = Open(5, "Match1Setup");
        Assert.Contains("MatchSetupLogo2: logo 1", screen);
        Assert.Contains("MatchSetupLogo2: off", screen);
        screen = Run("press MatchSetupBack", "press Tag1Setup");
        Assert.Contains("TagSetupLogo2: logo 5", screen);
        Assert.Contains("TagSetupLogo3: logo 7", screen);
        Assert.Contains("TagSetupLogo3: off", screen);
        Assert.Contains("MatchSetupLogo2: logo 3", Run("press TagSetupBack", "press Match2Setup"));
    }

    [Fact]
    public void TitleShowKeepsItsChampionsOutOfOtherSegments()
    {
        Open(5, "Match1Setup");
        int[] listed = Listed("MatchSetup", 4);
        Assert.DoesNotContain(1, listed);
        Assert.DoesNotContain(3, listed);
        Assert.Contains(9, listed);
        //the tag champions are kept out too: the tag setup places them in the FULL_TEAM title match
        Assert.DoesNotContain(5, listed);
        Assert.DoesNotContain(7, listed);
    }

    [Fact]
    public void MicSetupShowsSlotsUpToTheCard()
    {
        Assert.Contains("MicSetupOption5: off", Open(3, "Mic1Setup"));
        Assert.Equal(new[] { 121, 122 }, Listed("MicSetup", 0));
        string screen = Place("MicSetup", "0 122,1 1");
        // With mic card 122 and one wrestler placed, options up to 3 show; option 4 is never
        // printed.
        Assert.Contains("MicSetupOption3: on", screen);
        Assert.DoesNotContain("MicSetupOption4", screen);
        Assert.Contains("MicSetupBookIt: off", screen);
        screen = Place("MicSetup", "2 5") + Run("press MicSetupBookIt");
        Assert.Contains("MicSetupBookIt: on", screen);
        Assert.Contains("Mic1Name2: Vic Valiant", screen);
        Assert.False(Session.myShows[2].segments[0].isPendingSetup);
    }

    [Fact]
    public void SkitSetupOpensFromTheSkitSegment()
    {
        string screen = Open(1, "Skit1Setup");
        Assert.Contains("SkitSetupLogo0: logo 141", screen);
        Assert.Contains("SkitSetupOption2: on", screen);
        Assert.DoesNotContain("SkitSetupOption3", screen);
        Assert.Contains("SkitSetupBookIt: off", screen);
        Assert.Contains("SkitSetupBookIt: on", Place("SkitSetup", "1 19"));
        Assert.Contains("Skit1Name1: Brick Boulder", Run("press SkitSetupBookIt"));
        Assert.False(Session.myShows[0].segments[3].isPendingSetup);
    }

    [Theory]
    [InlineData("2 9,3 13", 205, "A new tag team card unlocked!")]
    [InlineData("2 1,5 3", 219, "A new feud card unlocked!")]
    public void BookingAPairingUnlocksItsCardOnce(string placements, int id, string message)
    {
        // Both placements come from the week 2 tag match.
        Open(2, "Tag1Setup");
        string screen = Place("TagSetup", placements);
        Assert.Contains("NewCardsMessage: " + message, screen);
        Assert.Contains("NewCard1Front: front " + id, screen);
        Assert.DoesNotContain("NewCard2Front", screen);
        Assert.Contains("[TagSetupPanel]", Run("press NewCardsClose"));
        // Booking the same pairing again shows no pop-up, and the card is held only once.
        Assert.DoesNotContain("[CardSelectPanel]", Place("TagSetup", placements));
        Assert.Single(Session.myCards, c => c.CardNumber == id);
    }

    [Fact]
    public void TutorialWeekGivesTeamAndFeudCards()
    {
        Open(3, "Tag1Setup");
        Assert.DoesNotContain("[CardSelectPanel]", Place("TagSetup", "2 1,3 5,5 7"));
        string screen = Place("TagSetup", "6 11");
        Assert.Contains("NewCardsMessage: Tag team cards make a team stronger. Here is one!", screen);
        Assert.Contains("NewCard1Front: front 205", screen);
        screen = Run("press NewCardsClose", "press TagSetupBookIt", "press Match2Setup") + Place("MatchSetup", "2 15,4 17");
        Assert.Contains("NewCardsMessage: Feud cards heat up a match. Here is one!", screen);
        Assert.Contains("NewCard1Front: front 219", screen);
    }

    //the flavor slots of a tag match: 1 takes either side, 4 the first and 7 the second
    [Theory]
    [InlineData("2 9,3 13,5 3,6 7", "199 220", "199 205", "220")]
    [InlineData("2 9,3 1,5 13,6 3", "199 219 220", "199 219", "199 219 220")]
    public void FlavorCardsNeedTheirWrestlers(string placements, string either, string first, string second)
    {
        // Adds the four flavor cards so that each one can appear in the slot lists.
        foreach (int id in new[] { 199, 205, 219, 220 })
        {
            Session.myCards.Add(Card(id));
        }
        Open(2, "Tag1Setup");
        Place("TagSetup", placements);
        Assert.Equal(either, string.Join(" ", Listed("TagSetup", 1)));
        Assert.Equal(first, string.Join(" ", Listed("TagSetup", 4)));
        Assert.Equal(second, string.Join(" ", Listed("TagSetup", 7)));
    }

    [Theory]
    [InlineData(false, new[] { 1, 5 })]
    [InlineData(true, new[] { 1, 5, 7, 11, 15, 17, 19 })]
    public void AvailableIdsLimitTheSlotsOutsideNewGamePlus(bool newGamePlus, int[] listed)
    {
        ShowObject show = Session.GetWeekInCurrentMonth(0).GetShow();
        // Limits the first segment of week 1 to cards 101, 1 and 5; Open then adds no show of its
        // own for week 1.
        show.segments[0].availableCardIDs = new[] { 101, 1, 5 };
        Session.myShows.Add(show);
        Session.newGamePlus = newGamePlus;
        Open(1, "Match1Setup");
        Assert.Equal(listed, Listed("MatchSetup", 2));
    }

    //220 is an EVIL Manager: placing a wrestler drops it, placing it drops the wrestlers
    [Theory]
    [InlineData(3, "Match1", "MatchSetup", 2, "2 7,3 220,2 1", "0 2")]
    [InlineData(3, "Match1", "MatchSetup", 2, "2 1,3 220", "0 3")]
    [InlineData(2, "Tag1", "TagSetup", 0, "2 7,3 1,4 220,2 5", "0 2 3")]
    [InlineData(2, "Tag1", "TagSetup", 0, "2 1,3 5,4 220", "0 4")]
    [InlineData(3, "Mic1", "MicSetup", 0, "0 122,1 1,2 7,6 220", "0 1 2 6")]
    [InlineData(3, "Mic1", "MicSetup", 0, "0 122,1 1,2 7,6 220,2 5", "0 1 2")]
    [InlineData(3, "Skit1", "SkitSetup", 1, "0 141,1 1,2 5,6 220", "0 6")]
    public void ManagerOfTheWrongAlignmentIsDropped(int week, string display, string panel, int segment, string placements, string filled)
    {
        // Adds Manager 220 so that it can be placed in each setup panel.
        Session.myCards.Add(Card(220));
        Open(week, display + "Setup");
        Place(panel, placements);
        // For example, "2 7,3 220,2 1" leaves "0 2": 220 stays beside wrestler 7 but is dropped
        // when wrestler 1 replaces 7.
        Assert.Equal(filled, Filled(Session.myShows[week - 1].segments[segment]));
    }

    [Theory]
    [InlineData(1, "Match1", "MatchSetup", "4 7", "off")]
    [InlineData(3, "Mic1", "MicSetup", "0 122,1 1,3 5", "off")]
    [InlineData(3, "Mic1", "MicSetup", "0 121,1 1", "on")]
    [InlineData(3, "Skit1", "SkitSetup", "1 1", "off")]
    [InlineData(3, "Skit1", "SkitSetup", "0 141,1 1,2 5", "on")]
    public void BookItNeedsTheRequiredSlots(int week, string display, string panel, string placements, string bookIt)
    {
        Open(week, display + "Setup");
        Place(panel, placements);
        // The Book It state is read from what the host prints after the "wait 0.1" command.
        Assert.Contains(panel + "BookIt: " + bookIt, Run("wait 0.1"));
    }
}
