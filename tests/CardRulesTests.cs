/*
 * Checks the game's card rules on clones taken through GameTest.Card: match target, favorite and
 * winner, match, mic spot and skit ratings, level-ups and stat raises, pass-check odds, venue
 * attendance and cloning. Rules that roll are pinned by reseeding UnityEngine.Random. A test
 * seeds, draws Random.Range(1, 20) itself, reseeds with the same value and then calls the rule, so
 * it can compute the expected value from the roll the rule is expected to draw first. Rules with a
 * spread run over many seeds and are checked either for outcomes no roll can change or for counts
 * within a tolerance band.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CardRulesTests : GameTest
{
    static WrestlerCardObject W(int id) { return (WrestlerCardObject)Card(id); }
    static FlavorCardObject F(int id) { return (FlavorCardObject)Card(id); }
    /// <summary>
    /// Card 101 serves as the singles match in every rule test, and each access clones it anew.
    /// </summary>
    static MatchCardObject Singles { get { return (MatchCardObject)Card(101); } }
    /// <summary>
    /// Calling this twice around a Random.Range draw replays that same roll for the code under
    /// test.
    /// </summary>
    static void Seed(int seed) { UnityEngine.Random.InitState(seed); }

    /// <summary>
    /// The target is 10 minus the first side's score less the second's: in the first case below, 9
    /// - 6 = 3 gives 10 - 3 = 7.
    /// </summary>
    [Fact]
    public void TargetIsTenLessTheScoreGap()
    {
        // 13 and 9 push 5 + 3, Manager Mae's push 1: 9; 11 push 4, +1 the match's type, the tag team's push 1: 6
        Assert.Equal(7, Singles.GetMatchTarget(new[] { W(13), W(9) }, F(199), new[] { W(11) }, F(205)));
        // against push 3, on either side: 13 push 5; 1 push 3, type +1, world +2; 3 push 4, title +1; 5 push 5, tag +1
        int[][] cases = { new[] { 13, 8 }, new[] { 1, 7 }, new[] { 3, 8 }, new[] { 5, 7 } };
        foreach (int[] c in cases)
        {
            // Wrestler 9 scores 3 with no bonus, so 13 (push 5) on the first side gives 10 - (5 -
            // 3) = 8.
            Assert.Equal(c[1], Singles.GetMatchTarget(new[] { W(c[0]) }, null, new[] { W(9) }, null));
            // On the second side the gap flips sign: 10 + (5 - 3) = 12, which is 20 - 8.
            Assert.Equal(20 - c[1], Singles.GetMatchTarget(new[] { W(9) }, null, new[] { W(c[0]) }, null));
        }
        // Wrestler 5 already scores 6 with its tag bonus; adding its clone to tagChampions lifts
        // it to 7, and the target becomes 10 - (7 - 3) = 6.
        Session.tagChampions.Add(W(5));
        Assert.Equal(6, Singles.GetMatchTarget(new[] { W(5) }, null, new[] { W(9) }, null));
    }

    [Fact]
    public void FavoriteHasTheHigherScoreAndATieIsACoinFlip()
    {
        MatchCardObject match = Singles;
        // Wrestlers 13 and 21 score alike, so with no flavor they tie; Assert.Same below checks
        // the very array returned, not an equal one.
        WrestlerCardObject[] a = { W(13) }, b = { W(21) };
        // each bonus breaks a tie, on either side: world 1 (3 + type 1 + 2) over 13 (5); title 3 (4 + 1)
        // over 4 (4); type 11 (4 + 1) over 4; tag 5 (5 + 1) over 13
        int[][] pairs = { new[] { 1, 13 }, new[] { 3, 4 }, new[] { 11, 4 }, new[] { 5, 13 } };
        List<WrestlerCardObject[]> picks = new List<WrestlerCardObject[]>();
        for (int s = 0; s < 40; s++)
        {
            Seed(s);
            // Manager Mae's push of 1 on either side breaks the tie toward that side.
            Assert.Same(b, match.GetMatchFavorite(a, null, b, F(199)));
            Assert.Same(a, match.GetMatchFavorite(a, F(199), b, null));
            picks.Add(match.GetMatchFavorite(a, null, b, null));
            foreach (int[] p in pairs)
            {
                WrestlerCardObject[] x = { W(p[0]) }, y = { W(p[1]) };
                // The wrestler with the bonus is favored whether it is passed first or second.
                Assert.Same(x, match.GetMatchFavorite(x, null, y, null));
                Assert.Same(x, match.GetMatchFavorite(y, null, x, null));
            }
        }
        // Both arrays must turn up among the tied picks, so a tie goes by a draw and not by
        // argument order.
        Assert.Contains(a, picks);
        Assert.Contains(b, picks);
    }

    [Fact]
    public void TheFavoriteWinsOnTwoDiceAboveTheTarget()
    {
        MatchCardObject match = Singles;
        // The target is passed in directly, so only the dice decide: two rolls of 1 to 9 must sum
        // above it.
        WrestlerCardObject[] fav = { W(13) }, und = { W(11) };
        int wins = 0, nines = 0;
        for (int s = 0; s < 400; s++)
        {
            Seed(s);
            // At target 1 even 1 + 1 = 2 wins; at target 18 not even 9 + 9 does.
            Assert.Same(fav, match.GetWinner(fav, und, 1));
            Assert.Same(und, match.GetWinner(fav, und, 18));
            // At target 10, about 400 × 36 / 81 ≈ 178 favorite wins are expected; at 17, about 5.
            if (match.GetWinner(fav, und, 10) == fav) { wins++; }
            if (match.GetWinner(fav, und, 17) == fav) { nines++; }
        }
        Assert.InRange(wins, 150, 205); // 36 of 81 sums of two dice 1 to 9 beat 10
        Assert.InRange(nines, 1, 15); // only 9 + 9 beats 17
    }

    [Fact]
    public void MatchRatingIsTheMeanPlusAlignmentAndMatchBonuses()
    {
        int[] ratings = null;
        List<ResultBonus> bonuses = null;
        // Reseeding to 3 on every call makes each call roll the same, so results differ only by
        // the alignments and the flavor.
        int Rate(string favorite, string underdog, FlavorCardObject flavor)
        {
            Seed(3);
            WrestlerCardObject fav = W(11), und = W(19);
            fav.cardAlignment = favorite;
            und.cardAlignment = underdog;
            return Singles.RateMatch(new[] { fav }, new[] { und }, flavor, null, null, out ratings, out bonuses);
        }
        int plain = Rate("Evil", "Evil", null);
        // With no bonus, the rating is the truncated mean of the per-wrestler ratings.
        Assert.Equal((int)ratings.Average(), plain);
        Assert.Empty(bonuses);
        // Matching alignments give no bonus, and Manager Mae as the match flavor adds nothing.
        Assert.Equal(plain, Rate("Good", "Good", F(199)));
        Assert.Empty(bonuses);
        // Opposed alignments add one bonus of 1 whose favGood follows the favorite; the lowercase
        // "good" still counts as opposed to "Evil".
        Assert.Equal(plain + 1, Rate("good", "Evil", null));
        Assert.True(Assert.Single(bonuses).favGood);
        Assert.Equal(plain + 1, Rate("Evil", "Good", null));
        Assert.False(Assert.Single(bonuses).favGood);
        Assert.Equal(plain + 2, Rate("Evil", "Evil", F(219)));
        ResultBonus feud = Assert.Single(bonuses);
        Assert.Equal((BonusType.MatchFlavor, 2, 219), (feud.type, feud.value, feud.cardNumber));

        // a roll above the skill fails: skill - 1 - (roll - skill) / 4
        for (int s = 0; s < 20; s++)
        {
            Seed(s);
            int roll = UnityEngine.Random.Range(1, 20);
            Seed(s);
            WrestlerCardObject fav = W(11);
            fav.skillCurrent = 5;
            Singles.RateMatch(new[] { fav }, new[] { W(19) }, null, null, null, out ratings, out bonuses);
            // With skill 5, a roll of 13 gives 5 - 1 - (13 - 5) / 4 = 2, and a roll of 19 gives 4
            // - 14 / 4 = 1 under integer division.
            Assert.Equal(roll > 5 ? 4 - (roll - 5) / 4 : roll, ratings[0]);
        }
    }

    [Fact]
    public void OnlyATagTeamFlavorAddsItsSkillToItsSide()
    {
        List<ResultBonus> bonuses = null;
        // All three underdogs get the same skill, and seed 5 fixes the rolls, so a change in skill
        // shows in the ratings array.
        int[] Ratings(int skill, FlavorCardObject flavor)
        {
            Seed(5);
            WrestlerCardObject[] underdogs = { W(19), W(11), W(15) };
            foreach (WrestlerCardObject w in underdogs) { w.skillCurrent = skill; }
            Singles.RateMatch(new[] { W(13) }, underdogs, null, null, flavor, out int[] ratings, out bonuses);
            return ratings;
        }
        // This is a separate clone relabeled Manager; each F(205) below is a fresh clone.
        FlavorCardObject manager = F(205);
        manager.cardClass = "Manager";
        Assert.NotEqual(Ratings(10, null), Ratings(12, null));
        // The tag team card rates its side as if each skill were 2 higher: skill 10 with the card
        // equals skill 12 without it.
        Assert.Equal(Ratings(12, null), Ratings(10, F(205)));
        ResultBonus tag = Assert.Single(bonuses, b => b.type == BonusType.Flavor);
        Assert.Equal((2, 205, 1), (tag.value, tag.cardNumber, tag.wrestlerNum));
        // With its class set to Manager, the same card changes nothing.
        Assert.Equal(Ratings(10, null), Ratings(10, manager));
    }

    [Fact]
    public void LevelUpAddsOneSkillOnlyWhenTheRollBeatsItUpToTheMax()
    {
        // Each call clones wrestler 1 anew, so the skill starts from the argument and not from an
        // earlier call.
        int LevelUp(int skill, int rating)
        {
            WrestlerCardObject w = W(1);
            w.skillCurrent = skill;
            Singles.LevelUpWrestler(w, rating);
            return w.skillCurrent;
        }
        for (int s = 0; s < 20; s++)
        {
            Seed(s);
            Assert.Equal(6, LevelUp(5, 10)); // every roll beats 5 - (5 - 10)
            Assert.Equal(5, LevelUp(5, -20)); // none does
            Assert.Equal(15, LevelUp(15, 30)); // SkillMax 15
        }
    }

    /// <summary>
    /// The same checks run for MIC (0), POP (1) and SKILL (2). The Increase call returns true when
    /// its roll beats the current value, and the stat then rises by 1 but never past the max set
    /// here.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void AStatRisesByOneUpToItsMax(int stat)
    {
        (bool, int) Raise(int current, int max)
        {
            WrestlerCardObject w = W(1);
            if (stat == 0) { w.micCurrent = current; w.stats.MicMax = max; return (w.IncreaseMicRating(10), w.micCurrent); }
            if (stat == 1) { w.popCurrent = current; w.stats.PopMax = max; return (w.IncreasePopRating(10), w.popCurrent); }
            w.skillCurrent = current; w.stats.SkillMax = max; return (w.IncreaseSkillRating(10), w.skillCurrent);
        }
        for (int s = 0; s < 20; s++)
        {
            Seed(s);
            Assert.Equal((true, 1), Raise(0, 15)); // every roll beats 0
            Assert.Equal((true, 0), Raise(0, 0)); // kept at the max, still true
            Assert.Equal((false, 19), Raise(19, 30)); // no roll beats 19
        }
    }

    /// <summary>
    /// Columns: card id, pass check, MIC for every wrestler, flavor id (0 for none), expected
    /// rating, whether the check passed, then the wrestler ids.
    /// </summary>
    [Theory]
    [InlineData(121, "EASY", 19, 0, 19, true, 11)] // a roll at or under MIC stands as MIC
    [InlineData(121, "easy", 19, 0, 15, false, 11)] // a check it does not know fails: -4
    [InlineData(121, "NONE", 2, 0, 0, false, 11)] // a failed spot stops at 0
    [InlineData(121, "NONE", 19, 0, 20, true, 13)] // a Bigmouth meets TypeBonusA: +1, no check
    [InlineData(122, "NONE", 19, 0, 19, true, 13)] // a Bigmouth or Showman skips the check without the +1
    [InlineData(122, "NONE", 19, 0, 19, true, 7)]
    [InlineData(121, "EASY", 19, 220, 20, true, 11, 13)] // the flavor's Mic to each, the mean of 20 and 21
    public void MicSpotRating(int id, string check, int mic, int flavor, int rating, bool passed, params int[] wrestlers)
    {
        for (int s = 0; s < 10; s++)
        {
            Seed(s);
            int roll = UnityEngine.Random.Range(1, 20);
            Seed(s);
            MicSpotCardObject spot = (MicSpotCardObject)Card(id);
            spot.passCheck = check;
            WrestlerCardObject[] team = wrestlers.Select(W).ToArray();
            foreach (WrestlerCardObject w in team) { w.micCurrent = mic; }
            Assert.Equal(rating, spot.RateMicSpot(team, flavor > 0 ? F(flavor) : null, out int[] ratings, out List<ResultBonus> bonuses));
            Assert.Equal(passed, spot.lastCheckPassed);
            // the first wrestler's roll, less its bonuses: a roll above MIC gives MIC - 1 - (roll - MIC) / 3
            Assert.Equal(roll <= mic ? mic : mic - 1 - (roll - mic) / 3, ratings[0] - bonuses.Where(b => b.wrestlerNum == 0).Sum(b => b.value));
        }
    }

    [Fact]
    public void PassCheckOdds()
    {
        MicSpotCardObject spot = (MicSpotCardObject)Card(121);
        // One seed covers every label; the checks for each label continue from wherever the
        // generator stands.
        Seed(1);
        double Odds(string check)
        {
            spot.passCheck = check;
            // The fraction of 400 checks that pass: EASY always, MEDIUM about three in four, HARD
            // about half, and the mixed-case "Easy" never.
            return Enumerable.Range(0, 400).Count(i => spot.GetPassCheck()) / 400.0;
        }
        Assert.Equal(1.0, Odds("EASY"));
        Assert.InRange(Odds("MEDIUM"), 0.68, 0.82);
        Assert.InRange(Odds("HARD"), 0.43, 0.57);
        Assert.Equal(0.0, Odds("Easy"));
    }

    [Fact]
    public void SkitRatesPopWithTheCardsTypeAndTheFlavorsPop()
    {
        int passes = 0;
        for (int s = 0; s < 20; s++)
        {
            Seed(s);
            SkitCardObject skit = (SkitCardObject)Card(141);
            WrestlerCardObject bomber = W(11), bigmouth = W(13);
            bomber.popCurrent = 19;
            bigmouth.popCurrent = 10;
            FlavorCardObject mae = F(199);
            mae.bonuses.Pop = 3;
            // 19, +1 for the card's type (Bomber), +3 Pop; the type skips the check
            Assert.Equal(23, skit.RateSkit(new[] { bomber }, mae, out int[] ratings, out List<ResultBonus> bonuses));
            Assert.True(skit.lastCheckPassed);
            // a roll above POP gives POP - 1 - (roll - POP) / 3; a failed check takes 4
            Seed(s);
            int roll = UnityEngine.Random.Range(1, 20);
            Seed(s);
            int rating = skit.RateSkit(new[] { bigmouth }, null, out ratings, out bonuses);
            // With POP 10, a roll of 16 gives 9 - 6 / 3 = 7.
            Assert.Equal(roll <= 10 ? 10 : 9 - (roll - 10) / 3, ratings[0]);
            Assert.Equal(skit.lastCheckPassed ? ratings[0] : ratings[0] - 4, rating);
            if (skit.lastCheckPassed) { passes++; }
        }
        // Across 20 seeds the Bigmouth must both pass and fail, so its check is rolled.
        Assert.InRange(passes, 1, 19);
    }

    [Fact]
    public void AttendancePaysATenthOfCapacityTimesTheCrowd()
    {
        VenueCardObject venue = (VenueCardObject)Card(161);
        // The cash fits 2345 seats × share × 0.10, truncated: a share of 0.25 gives 58.6 → 58, and
        // 0.75 gives 175.875 → 175.
        Dictionary<float, int> pay = new Dictionary<float, int> { { 0.25f, 58 }, { 0.5f, 117 }, { 0.75f, 175 }, { 1f, 234 } };
        List<float> crowds = new List<float>();
        for (int s = 0; s < 360; s++)
        {
            Seed(s);
            Attendance attendance = venue.GetAttendanceResults();
            Assert.Equal(pay[attendance.attendanceModifier], attendance.cashEarnedGross);
            crowds.Add(attendance.attendanceModifier);
        }
        // a roll of 1 to 9: 1, 2 or 3, 4 to 7, 8 or 9
        int[] expected = { 40, 80, 160, 80 };
        // Out of 360 runs the bands expect 40, 80, 160 and 80, each within 30%.
        for (int i = 0; i < 4; i++) { Assert.InRange(crowds.Count(c => c == pay.Keys.ElementAt(i)), expected[i] * 0.7, expected[i] * 1.3); }
    }

    [Fact]
    public void WrestlerCloneAddsTheSessionBonusesAndKeepsProgress()
    {
        // MIC 2, POP 1, SKILL 3, MIC 1
        Session.myBonuses.AddRange(new[] { (0, 2), (1, 1), (2, 3), (0, 1) }.Select(b => new BonusValue { bType = (BonusValue.BonusType)b.Item1, value = b.Item2 }));
        int[] Stats(WrestlerCardObject w) { return new[] { w.skillCurrent, w.micCurrent, w.popCurrent, w.pushCurrent }; }
        WrestlerCardObject data = (WrestlerCardObject)Session.GSI.GetCard(14);
        int[] dataStats = Stats(data);
        WrestlerCardObject clone = W(14); // base skill 10, mic 7, pop 10, push 5
        Assert.Equal(new[] { 13, 10, 11, 5 }, Stats(clone));
        // The card data keeps its own stats; only the clone carries the session bonuses.
        Assert.Equal(dataStats, Stats(data));
        Assert.Equal("front 14 logo 13 headshot 14", clone.frontImage.name + " " + clone.logoImage.name + " " + clone.headshotImage.name);
        clone.skillCurrent = 15;
        clone.pushCurrent = 8;
        // This returns a new object that keeps the progressed skill 15 and push 8, with mic and
        // pop as on the first clone.
        WrestlerCardObject kept = (WrestlerCardObject)Session.GSI.GetCard(14).CloneWithProgress(clone);
        Assert.NotSame(clone, kept);
        Assert.Equal(new[] { 15, 10, 11, 8 }, Stats(kept));
        Assert.Equal("logo 13", kept.logoImage.name);
    }

    /// <summary>
    /// Each card type clones to a new object with the same runtime type, number, type and name, and
    /// with images named by its number; only wrestlers, matches, mic spots and skits get a logo.
    /// </summary>
    [Theory]
    [InlineData(1, CardType.WRESTLER, true)]
    [InlineData(102, CardType.MATCH, true)]
    [InlineData(123, CardType.MIC_SPOT, true)]
    [InlineData(142, CardType.SKIT, true)]
    [InlineData(162, CardType.VENUE, false)]
    [InlineData(199, CardType.MANAGER, false)]
    [InlineData(205, CardType.TAG_TEAM, false)]
    [InlineData(219, CardType.FEUD, false)]
    [InlineData(230, CardType.SPONSOR, false)]
    public void CloneKeepsItsTypeAndTakesItsImages(int id, CardType type, bool logo)
    {
        CardObject data = Session.GSI.GetCard(id), clone = data.Clone();
        Assert.NotSame(data, clone);
        Assert.Equal((data.GetType(), id, type, data.name), (clone.GetType(), clone.CardNumber, clone.myCardType, clone.name));
        Assert.Equal("front " + id + " headshot " + id, clone.frontImage.name + " " + clone.headshotImage.name);
        Assert.Equal(logo ? "logo " + id : null, clone.logoImage?.name);
    }
}
