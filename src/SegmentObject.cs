/*
 * Holds one show segment's booked card slots and, once run, its results. ProcessCardIDs turns
 * cardIDs into cards, and GetResults reads those cards by fixed slot positions, so cards must be
 * filled before it runs. Mic spots and skits are rated by their own cards; matches go through
 * RunMatch, which picks favorite, target and winner before rating. Each path records team1, each
 * team1 wrestler's stat change, the pass flag and the rating, and hasResults lets this happen only
 * once. GetStarRating turns the rating into a 0 to 1 fill.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One segment of a show. cardIDs holds a slot per card (6 for a match, 8 for a tag match, 7 for
/// a mic spot or skit); an ID above 0 fixes that slot's card.
/// </summary>
[System.Serializable]
public class SegmentObject {

    public enum SegmentType { WRESTLING_MATCH, TAG_MATCH, MIC_SPOT, SKIT }
    public enum TitleMatchType { WORLD, CONTINENTAL, TAGTEAM, FULL_TEAM }

    public SegmentType segmentType;
    public string segmentTitle;
    public bool isTitleMatch;
    public TitleMatchType titleMatchType;
    public bool isFixed;
    public bool isPendingSetup;

    public int[] cardIDs;
    public int[] availableCardIDs;
    public int[] lockedOptions;

    public PopUpMessage popupMessage;
    public bool popUpClear;

    public CardObject[] cards;

    //RESULTS: the first side (or the mic spot's or skit's wrestlers) and its stat gains
    public WrestlerCardObject[] team1;
    public int[] team1SkillChange;
    public bool segmentPassed;
    public int segmentRating;
    public bool hasResults;

    //makes the cards anew: each fixed ID gets the player's own card, else a clone from the data
    public void ProcessCardIDs() {
        // cards is rebuilt at cardIDs' length, so a slot whose ID is 0 or below stays null, and
        // GetWrestlers skips such slots.
        cards = new CardObject[cardIDs.Length];
        for (int i = 0; i < cardIDs.Length; i++) {
            if (cardIDs[i] > 0) {
                cards[i] = GamePlaySession.instance.GetOwnCardOrClone(cardIDs[i]);
            }
        }
    }

    //works the segment out once, by its type
    public void GetResults() {
        if (hasResults) {
            return;
        }
        // set before rating, so repeated calls, such as ShowResults makes for each segment of an
        // unfinished show, never rate a segment twice.
        hasResults = true;
        int[] ratings;
        List<ResultBonus> bonuses;

        switch (segmentType) {
        case SegmentType.MIC_SPOT:
            // mic spots and skits use slot 0 for their card, 1 to 5 for wrestlers and 6 for the
            // flavor; a cast fails if a slot holds another card type.
            MicSpotCardObject micSpot = (MicSpotCardObject)cards[0];
            team1 = GetWrestlers(1, 2, 3, 4, 5);
            // the stat is read before and after the rating call, so the change is what that call
            // did; mic 5 before and 7 after gives 2.
            int[] micBefore = GetStats(team1, w => w.micCurrent);
            segmentRating = micSpot.RateMicSpot(team1, (FlavorCardObject)cards[6], out ratings, out bonuses);
            segmentPassed = micSpot.lastCheckPassed;
            team1SkillChange = GetGains(micBefore, GetStats(team1, w => w.micCurrent));
            break;
        case SegmentType.SKIT:
            SkitCardObject skit = (SkitCardObject)cards[0];
            team1 = GetWrestlers(1, 2, 3, 4, 5);
            int[] popBefore = GetStats(team1, w => w.popCurrent);
            segmentRating = skit.RateSkit(team1, (FlavorCardObject)cards[6], out ratings, out bonuses);
            segmentPassed = skit.lastCheckPassed;
            team1SkillChange = GetGains(popBefore, GetStats(team1, w => w.popCurrent));
            break;
        case SegmentType.WRESTLING_MATCH:
            // a single match has wrestlers in slots 2 and 4 with flavors in 3 and 5; a tag match
            // has sides in 2 and 3 and in 5 and 6, with flavors in 4 and 7.
            RunMatch(GetWrestlers(2), (FlavorCardObject)cards[3], GetWrestlers(4), (FlavorCardObject)cards[5]);
            break;
        case SegmentType.TAG_MATCH:
            RunMatch(GetWrestlers(2, 3), (FlavorCardObject)cards[4], GetWrestlers(5, 6), (FlavorCardObject)cards[7]);
            break;
        }
    }

    void RunMatch(WrestlerCardObject[] side1, FlavorCardObject flavor1, WrestlerCardObject[] side2, FlavorCardObject flavor2) {
        MatchCardObject match = (MatchCardObject)cards[0];
        WrestlerCardObject[] favorite = match.GetMatchFavorite(side1, flavor1, side2, flavor2);
        // chosen by reference: whichever array GetMatchFavorite returned is the favorite, and the
        // other side and both flavors follow that choice.
        WrestlerCardObject[] underdog = favorite == side1 ? side2 : side1;
        FlavorCardObject favFlavor = favorite == side1 ? flavor1 : flavor2;
        FlavorCardObject undFlavor = favorite == side1 ? flavor2 : flavor1;
        int target = match.GetMatchTarget(favorite, favFlavor, underdog, undFlavor);
        WrestlerCardObject[] winner = match.GetWinner(favorite, underdog, target);

        int[] ratings;
        List<ResultBonus> bonuses;
        // team1 is always side1 whoever is favored, and segmentPassed is true only when GetWinner
        // returns the side1 array.
        team1 = side1;
        int[] skillBefore = GetStats(team1, w => w.skillCurrent);
        segmentRating = match.RateMatch(favorite, underdog, (FlavorCardObject)cards[1], favFlavor, undFlavor, out ratings, out bonuses);
        segmentPassed = winner == side1;
        team1SkillChange = GetGains(skillBefore, GetStats(team1, w => w.skillCurrent));
    }

    /// <summary>
    /// returns the wrestlers from the given slots in order, skipping empty slots, so the array can
    /// be shorter than the slots asked for.
    /// </summary>
    WrestlerCardObject[] GetWrestlers(params int[] slots) {
        List<WrestlerCardObject> wrestlers = new List<WrestlerCardObject>();
        foreach (int slot in slots) {
            if (cards[slot] != null) {
                wrestlers.Add((WrestlerCardObject)cards[slot]);
            }
        }
        return wrestlers.ToArray();
    }

    static int[] GetStats(WrestlerCardObject[] wrestlers, System.Func<WrestlerCardObject, int> stat) {
        int[] stats = new int[wrestlers.Length];
        for (int i = 0; i < wrestlers.Length; i++) {
            stats[i] = stat(wrestlers[i]);
        }
        return stats;
    }

    /// <summary>
    /// before and after come from the same team1, so both have the same length.
    /// </summary>
    static int[] GetGains(int[] before, int[] after) {
        int[] gains = new int[before.Length];
        for (int i = 0; i < before.Length; i++) {
            gains[i] = after[i] - before[i];
        }
        return gains;
    }

    //the rating over 20, the top of the rolls, kept within 0 to 1
    public float GetStarRating() {
        // a rating of 15 gives 0.75; 25 clamps to 1 and a negative rating to 0.
        return Mathf.Clamp(segmentRating / 20f, 0f, 1f);
    }
}
