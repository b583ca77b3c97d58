/*
 * Calls GetResults on segments built directly from cloned cards, then checks the teams, stat
 * changes, pass flag and rating that it stores. Cards sit by slot: the segment's card in slot 0,
 * wrestlers and flavors at fixed later slots, and null where a slot is empty. Each test then
 * clears slot 0 and calls GetResults again. It expects the same rating and outcome, with no second
 * stat change.
 */
using System.Linq;
using Xunit;
using Kind = SegmentObject.SegmentType;

public class SegmentResultsTests : GameTest
{
    static SegmentObject Segment(Kind type, params CardObject[] cards)
    {
        return new SegmentObject { segmentType = type, cards = cards };
    }

    [Theory]
    [InlineData("EASY", true, 16, 19)]
    [InlineData("NONE", false, 12, 15)]
    public void MicSpotResult(string check, bool passed, int low, int high)
    {
        MicSpotCardObject spot = (MicSpotCardObject)Card(121);
        spot.passCheck = check;
        WrestlerCardObject veteran = (WrestlerCardObject)Card(11), rookie = (WrestlerCardObject)Card(19);
        veteran.micCurrent = 19;
        rookie.micCurrent = 0;
        FlavorCardObject manager = (FlavorCardObject)Card(199);
        manager.bonuses.Mic = 10;
        // Slots 1 and 5 hold the wrestlers and slot 6 the Manager, whose MIC +10 goes to each of
        // them.
        SegmentObject segment = Segment(Kind.MIC_SPOT, spot, veteran, null, null, null, rookie, manager);
        segment.GetResults();
        Assert.Equal(new[] { veteran, rookie }, segment.team1);
        // no roll beats MIC 19; every roll beats 0 once the Manager's +10 lifts the rating above 0
        Assert.Equal(new[] { 0, 1 }, segment.team1SkillChange);
        Assert.Equal(passed, segment.segmentPassed);
        // the mean of 19 + 10 and 0 - 1 - roll/3 + 10, less 4 on a failed check
        Assert.InRange(segment.segmentRating, low, high);
        int rating = segment.segmentRating;
        segment.cards[0] = null;
        segment.GetResults();
        Assert.Equal((1, rating, passed), (rookie.micCurrent, segment.segmentRating, segment.segmentPassed));
    }

    [Theory]
    [InlineData(Kind.WRESTLING_MATCH, 3, true)]
    [InlineData(Kind.WRESTLING_MATCH, 5, false)]
    [InlineData(Kind.TAG_MATCH, 4, true)]
    [InlineData(Kind.TAG_MATCH, 7, false)]
    public void MatchResult(Kind type, int boostSlot, bool firstSideWins)
    {
        // a side's flavor with push 20 makes it the favorite by 9 or more: a target of 1 or less
        SegmentObject feud = Match(type, boostSlot, true), plain = Match(type, boostSlot, false);
        // Both segments roll from seed 4, so they differ only by the feud card.
        UnityEngine.Random.InitState(4);
        feud.GetResults();
        UnityEngine.Random.InitState(4);
        plain.GetResults();
        int[] side1 = type == Kind.TAG_MATCH ? new[] { 2, 3 } : new[] { 2 };
        Assert.Equal(side1.Select(i => (WrestlerCardObject)feud.cards[i]), feud.team1);
        Assert.Equal(firstSideWins, feud.segmentPassed);
        Assert.Equal(feud.team1.Select(w => w.skillCurrent - w.stats.SkillBase), feud.team1SkillChange);
        // the match flavor in slot 1 (the feud's Match 2) is added to the rating
        Assert.Equal(plain.segmentRating + 2, feud.segmentRating);
        feud.cards[0] = null;
        feud.GetResults();
        Assert.Equal((firstSideWins, plain.segmentRating + 2), (feud.segmentPassed, feud.segmentRating));
    }

    static SegmentObject Match(Kind type, int boostSlot, bool feud)
    {
        // Singles: the card, flavor slot 1, wrestler 13, flavor slot 3, wrestler 11, flavor slot
        // 5. Tag: the card, flavor 1, team 13 and 9, flavor 4, team 11 and 19, flavor 7.
        int[] ids = type == Kind.TAG_MATCH ? new[] { 101, 0, 13, 9, 0, 11, 19, 0 } : new[] { 101, 0, 13, 0, 11, 0 };
        CardObject[] cards = ids.Select(id => id > 0 ? Card(id) : null).ToArray();
        FlavorCardObject boost = (FlavorCardObject)Card(220);
        boost.bonuses.Push = 20;
        cards[boostSlot] = boost;
        if (feud) { cards[1] = Card(219); }
        return Segment(type, cards);
    }
}
