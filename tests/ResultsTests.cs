/*
 * Plays shows through the host's text commands and reads the printed results. The first test books
 * week 1 through the setup panels and runs the show. It then checks that cash, earnings, star
 * rating and mic gains agree across session state, the results panel and the calendar. It also
 * checks that reopening the finished week prints the same panel without paying again. The second
 * test builds a finished show by hand and checks how a mic spot's row writes its names and sizes
 * itself to its wrestlers.
 */
using System;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class ResultsTests : GameTest
{
    static readonly string NL = Environment.NewLine;

    //the printed panel, from its heading to the next one
    static string Panel(string screen, string name)
    {
        // LastIndexOf takes the latest print of the panel when the screen holds several.
        int start = screen.LastIndexOf("[" + name + "]");
        int end = screen.IndexOf("[", start + 1);
        // With no heading after it, the panel runs to the end of the screen.
        return end < 0 ? screen.Substring(start) : screen.Substring(start, end - start);
    }

    static string Fill(float rating)
    {
        // For example, 0.5 gives "stars (fill 0.50)" plus a newline, while 1 or more gives just
        // "stars".
        return "stars" + (rating < 1f ? " (fill " + rating.ToString("0.00") + ")" : "") + NL;
    }

    [Fact]
    public void RunningTheShowPaysAndShowsTheResults()
    {
        Run("press PlayButton", "press Week1Button", "press PopUpOK", "press Match1Setup", "press PopUpOK",
            "call MatchSetupPanel UpdateOption 2 1", "call MatchSetupPanel UpdateOption 4 7", "press MatchSetupBookIt",
            "press Tag1Setup", "call TagSetupPanel UpdateOption 2 5", "call TagSetupPanel UpdateOption 3 11",
            "call TagSetupPanel UpdateOption 5 15", "call TagSetupPanel UpdateOption 6 17", "press TagSetupBookIt",
            "press Skit1Setup", "call SkitSetupPanel UpdateOption 1 19", "press SkitSetupBookIt");
        int[] spotIds = { 3, 9, 13 };
        // MIC is read before the show runs, so each gain can be checked as a change.
        int[] micBefore = spotIds.Select(id => ((WrestlerCardObject)Session.CheckCard(id)).micCurrent).ToArray();
        string results = Panel(Run("press RunShow"), "ShowResultsPanel");

        ShowObject show = Session.myShows[0];
        Assert.True(show.showFinished);
        Assert.All(show.segments, s => Assert.True(s.hasResults));
        Assert.Equal(new[] { 1, 2, 3, 1 }, show.segments.Select(s => s.team1.Length));
        //Community Center: 2345 seats, a quarter, half, three quarters or all of them at $0.10
        Assert.Contains(show.showEarnings, new[] { 58, 117, 175, 234 });
        // Cash starts at 500, and only this show's earnings are added to it.
        Assert.Equal(500 + show.showEarnings, Session.myCash);
        Assert.Contains("ResultsShowName: Monday Mayhem", results);
        Assert.Contains("ResultsEarnings: $" + show.showEarnings + NL, results);
        Assert.Contains("ResultsRating: " + Fill(show.GetStarRating()), results);

        SegmentObject spot = show.segments[2];
        for (int i = 0; i < 3; i++)
        {
            // For a mic spot, team1SkillChange holds each wrestler's MIC gain.
            int gain = spot.team1SkillChange[i];
            Assert.Equal(micBefore[i] + gain, ((WrestlerCardObject)Session.CheckCard(spotIds[i])).micCurrent);
            Assert.Contains("MicResult1Headshot" + (i + 1) + ": headshot " + spotIds[i], results);
            Assert.Contains("MicResult1Gain" + (i + 1) + ": " + (gain > 0 ? "+" + gain + " MIC!" : "") + NL, results);
        }
        //talkers always pass the check
        Assert.True(spot.segmentPassed);
        Assert.Contains("MicResult1Text: Mort Malice, Ace Arrow and Titan Thorne cut a promo that brought the house down!", results);

        string calendar = Run("press ResultsDone");
        Assert.Contains("Week1Status: In The Books!", calendar);
        Assert.Contains("Week1Earnings: Earned $" + show.showEarnings + NL, calendar);
        Assert.Contains("Week1Rating: " + Fill(show.GetStarRating()), calendar);
        Assert.Contains("Week2Status: Up Next!", calendar);
        Assert.Contains("Week2Button: on", calendar);

        // Reopening week 1 prints an identical panel and leaves cash unchanged.
        Assert.Equal(results, Panel(Run("press PopUpOK", "press Week1Button"), "ShowResultsPanel"));
        Assert.Equal(500 + show.showEarnings, Session.myCash);
    }

    //122's fail text has no "(WRESTLER)": the names go in front, each with its separator
    [Theory]
    [InlineData(1, 300, " and Rex RumbleThe table broke before anyone signed.")]
    [InlineData(2, 400, ", Rex Rumble and Vic ValiantThe table broke before anyone signed.")]
    public void MicRowNamesWithoutPlaceholderAndHeightByWrestlers(int count, float height, string text)
    {
        Session.inTutorialMode = false;
        ShowObject show = Session.GetWeekInCurrentMonth(0).GetShow();
        show.showFinished = true;
        SegmentObject spot = show.segments[2];
        // There are seven empty slots, with mic card 122 placed in slot 0.
        spot.cards = new CardObject[7];
        spot.cards[0] = Card(122);
        spot.team1 = new[] { 1, 5 }.Take(count).Select(id => (WrestlerCardObject)Card(id)).ToArray();
        spot.team1SkillChange = new int[count];
        spot.team1SkillChange[0] = 2;
        spot.hasResults = true;
        Session.myShows.Add(show);

        string results = Run("press PlayButton", "press Week1Button");
        Assert.Contains("MicResult1Text: " + text + NL, results);
        Assert.Contains("MicResult1Gain1: +2 MIC!", results);
        Assert.Contains("MicResult1Headshot" + count + ": headshot " + spot.team1[count - 1].CardNumber, results);
        Assert.DoesNotContain("MicResult1Headshot" + (count + 1), results);
        // The row's preferred height grows by 100 per wrestler: 300 for one, 400 for two.
        Assert.Equal(height, Find<LayoutElement>("MicResult1").preferredHeight);
    }
}
