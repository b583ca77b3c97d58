using UnityEngine;
using System.Collections.Generic;
using System;

//this is a serialized class definition.  its muy damn powerful, it lets us dump specific information into an XML file.  it's like
//that row of spreadsheet, but with everything contained in it that we need.
[System.Serializable]
public class MatchCardObject : CardObject {
    
    //YEAR
    [System.Xml.Serialization.XmlElement("Year")]
    public int yearAcquired;
    
    //cost to play- how many talent it costs to set this match card.
    [System.Xml.Serialization.XmlElement("CostToPlay")]
    public int costToPlay;

    //wrestler Type
    [System.Xml.Serialization.XmlElement("WrestlerType")]
    public string wrestlerType;
    //BONUSES
    [System.Xml.Serialization.XmlElement("Bonuses")]
    public Bonuses bonuses;

    public MatchCardObject() {
        myCardType = CardType.MATCH;
    }

    /// <summary>
    /// Copies the card through a byte round trip, then points the copy's three images at the
    /// session lookups for this CardNumber.
    /// </summary>
    public override CardObject Clone() {
        // Set on the source before serialising so the copy carries the MATCH type.
        myCardType = CardType.MATCH;
        byte[] tempByteArray = ObjectToByteArray(this);
        MatchCardObject temp = (MatchCardObject)ByteArrayToObject(tempByteArray);
        // Only the copy gets the trimmed name; the source keeps its own.
        temp.name = name.Trim();

        temp.frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        temp.logoImage = GamePlaySession.instance.GSI.cardLogoDict[CardNumber];
        temp.headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];

        return temp;
    }

    //we must override getplaycost for any cards that can cost variable amounts- match cards
    public override int GetPlayCost() {
        return costToPlay;
    }

    /// <summary>
    /// Returns the side with the higher score. A side scores its summed pushCurrent, +1 per
    /// wrestler whose type equals this card's wrestlerType, +2 for the world champion, +1 for the
    /// title champion, +1 per tagChampions entry with the same CardNumber, and its flavor's Push.
    /// Example: pushes 4 and 3, one type match and no belts give 8.
    /// </summary>
    public WrestlerCardObject[] GetMatchFavorite(WrestlerCardObject[] team1, FlavorCardObject flavor1, WrestlerCardObject[]team2, FlavorCardObject flavor2) {
        //score for each team
        int score1 = 0;
        int score2 = 0;

        //for each card on a side, sum the push and the bonuses
        for (int x = 0; x < team1.Length; x++) {
            score1 += team1[x].pushCurrent;
            if (wrestlerType == team1[x].wrestlerType) {
                score1 += 1;
            }
            // worldChampion and titleChampion are read for every wrestler, so both must be set
            // before a match is scored.
            if (GamePlaySession.instance.worldChampion.CardNumber == team1[x].CardNumber) {
                score1 += 2;
            }
            if (GamePlaySession.instance.titleChampion.CardNumber == team1[x].CardNumber) {
                score1 += 1;
            }
            // A card listed more than once in tagChampions scores once per listing.
            foreach (WrestlerCardObject tagChampion in GamePlaySession.instance.tagChampions) {
                if (tagChampion.CardNumber == team1[x].CardNumber) {
                    score1 += 1;
                }
            }

            
        }

        // A null flavor adds nothing; a non-null one must have bonuses set.
        if (flavor1 != null) {
            score1 += flavor1.bonuses.Push;
        }

        for (int y = 0; y < team2.Length; y++) {
            score2 += team2[y].pushCurrent;
            if (wrestlerType == team2[y].wrestlerType) {
                score2 += 1;
            }
            if (GamePlaySession.instance.worldChampion.CardNumber == team2[y].CardNumber) {
                score2 += 2;
            }
            if (GamePlaySession.instance.titleChampion.CardNumber == team2[y].CardNumber) {
                score2 += 1;
            }
            foreach (WrestlerCardObject tagChampion in GamePlaySession.instance.tagChampions) {
                if (tagChampion.CardNumber == team2[y].CardNumber) {
                    score2 += 1;
                }
            }
        }

        if (flavor2 != null) {
            score2 += flavor2.bonuses.Push;
        }
        

        //determine who the favorite is- a coin flip in a tie
        if (score1 > score2) {
            return team1;
        }
        else if (score1 < score2) {
            return team2;
        }
        else {
            // Equal scores go to either side with even odds.
            if (UnityEngine.Random.value < 0.5f) {
                return team1;
            }
            else {
                return team2;
            }
        }
    }

    /// <summary>
    /// Scores both sides exactly as GetMatchFavorite does, so the two must change together. The
    /// target is 10 minus (favorite score minus underdog score). Example: 9 against 6 gives a
    /// target of 7.
    /// </summary>
    public int GetMatchTarget(WrestlerCardObject[] favorite, FlavorCardObject flavor1, WrestlerCardObject[] underdog, FlavorCardObject flavor2) {
        int score1 = 0;
        int score2 = 0;

        //for each card on a side, sum the push and the bonuses
        for (int x = 0; x < favorite.Length; x++) {
            score1 += favorite[x].pushCurrent;
            if (wrestlerType == favorite[x].wrestlerType) {
                score1 += 1;
            }
            if (GamePlaySession.instance.worldChampion.CardNumber == favorite[x].CardNumber) {
                score1 += 2;
            }
            if (GamePlaySession.instance.titleChampion.CardNumber == favorite[x].CardNumber) {
                score1 += 1;
            }
            foreach (WrestlerCardObject tagChampion in GamePlaySession.instance.tagChampions) {
                if (tagChampion.CardNumber == favorite[x].CardNumber) {
                    score1 += 1;
                }
            }
        }

        if (flavor1 != null) {
            score1 += flavor1.bonuses.Push;
        }

        for (int y = 0; y < underdog.Length; y++) {
            score2 += underdog[y].pushCurrent;
            if (wrestlerType == underdog[y].wrestlerType) {
                score2 += 1;
            }
            if (GamePlaySession.instance.worldChampion.CardNumber == underdog[y].CardNumber) {
                score2 += 2;
            }
            if (GamePlaySession.instance.titleChampion.CardNumber == underdog[y].CardNumber) {
                score2 += 1;
            }
            foreach (WrestlerCardObject tagChampion in GamePlaySession.instance.tagChampions) {
                if (tagChampion.CardNumber == underdog[y].CardNumber) {
                    score2 += 1;
                }
            }
        }

        if (flavor2 != null) {
            score2 += flavor2.bonuses.Push;
        }

        // diff is negative when the side passed as favorite scores lower, which pushes the target
        // above 10.
        int diff = score1 - score2;

        //calculate the target- lower is better for the favorite
        int target = 10 - diff;

        return target;
    }

    public WrestlerCardObject[] GetWinner(WrestlerCardObject[] favorite, WrestlerCardObject[] underdog, int target) {

        // Integer Random.Range excludes its upper bound, so each die is 1 to 9 and the sum runs 2
        // to 18. The favorite wins only on a sum strictly above the target. Example: a target of 7
        // needs 8 or more. A target of 18 or more always gives the underdog the win, and 1 or less
        // always gives it to the favorite.
        int r1 = UnityEngine.Random.Range(1, 10);
        int r2 = UnityEngine.Random.Range(1, 10);

        //if the sum of the dice is greater than the target number, the favorite wins
        if ((r1 + r2) > target) {
            return favorite;
        } else {
            return underdog;
        }


    }

    /// <summary>
    /// Returns the truncated average of every wrestler's rating, plus 1 when only one side's first
    /// wrestler is GOOD, plus a positive Match bonus from flavorCard. Both arrays need at least one
    /// wrestler. wrestlerRatings lists favorites first, then underdogs, without the alignment or
    /// match bonuses.
    /// </summary>
    public int RateMatch(WrestlerCardObject[] favorite, WrestlerCardObject[] underdog, FlavorCardObject flavorCard,FlavorCardObject fFlavor, FlavorCardObject uFlavor, out int[] wrestlerRatings, out List<ResultBonus> bonuses) {

        //the first thing we need to do is create a new array to hold the individual segment ratings of the wrestlers
        int[] favRatings = new int[favorite.Length];
        int[] undRatings = new int[underdog.Length];
        bonuses = new List<ResultBonus>();

        //first thing we do is initialize our return value total to 0, floats are required as we will divide by the float amount of wrestlers in a match
        float matchRating = 0.0f;

        //check the alignment of the first wrestler on each team
        bool team1Good = false;
        // Only the first wrestler decides a side's alignment. ToUpper makes the test
        // case-insensitive, and cardAlignment must not be null.
        string a1 = favorite[0].cardAlignment.ToUpper();
        if (a1 == "GOOD") {
            team1Good = true;
        }

        int fFlavBonus = 0;
        // Only a TAG_TEAM flavor adds its Skill to the side's checks. It is listed with
        // wrestlerNum 0 for the favorite side and 1 for the underdog side, and only when positive.
        if (fFlavor != null && fFlavor.myCardType == CardType.TAG_TEAM) {
            fFlavBonus = fFlavor.bonuses.Skill;
            ResultBonus flavorBonus = new ResultBonus();
            flavorBonus.type = BonusType.Flavor;
            flavorBonus.value = fFlavBonus;
            flavorBonus.cardNumber = fFlavor.CardNumber;
            flavorBonus.wrestlerNum = 0;
            if (fFlavBonus > 0) {
                bonuses.Add(flavorBonus);
            }
        }
        
        //for each of these, generate a random number 1-20, then check it against the proper rating
        for (int x = 0; x < favorite.Length; x++) {
            // Rolls 1 to 19. A roll at or under the effective skill stands as the rating. Above
            // it, the rating becomes skill - 1 - (roll - skill)/4. Example: skill 10 and a roll of
            // 18 give crit 2 and a rating of 7.
            favRatings[x] = UnityEngine.Random.Range(1, 20);
            //add fFlavBonus
            int currSkill = favorite[x].skillCurrent;
            // The flavor bonus raises both the threshold and the base of a failed roll.
            currSkill += fFlavBonus;
            if (favRatings[x] > currSkill) {
                int skillCrit = (favRatings[x] - currSkill) / 4;
                favRatings[x] = currSkill - 1;
                favRatings[x] -= skillCrit;
                // Only the favorite side gets a skill level-up chance in this method.
                if (favorite[x].IncreaseSkillRating(favRatings[x])) {

                }
            }
            
            matchRating += favRatings[x];
        }

        
        bool team2Good = false;
        string a2 = underdog[0].cardAlignment.ToUpper();
        if (a2 == "GOOD") {
            team2Good = true;
        }

        int uFlavBonus = 0;
        if (uFlavor != null && uFlavor.myCardType == CardType.TAG_TEAM) {
            uFlavBonus = uFlavor.bonuses.Skill;
            ResultBonus flavorBonus = new ResultBonus();
            flavorBonus.type = BonusType.Flavor;
            flavorBonus.value = uFlavBonus;
            flavorBonus.cardNumber = uFlavor.CardNumber;
            flavorBonus.wrestlerNum = 1;
            if (uFlavBonus > 0) {
                bonuses.Add(flavorBonus);
            }
        }
        
        for (int x = 0; x < underdog.Length; x++) {
            undRatings[x] = UnityEngine.Random.Range(1, 20);
            int currSkill = underdog[x].skillCurrent;
            currSkill += uFlavBonus;
            if (undRatings[x] > currSkill) {
                int skillCrit = (undRatings[x] - currSkill) / 4;
                undRatings[x] = currSkill - 1;
                undRatings[x] -= skillCrit;
            }
            matchRating += undRatings[x];
        }

        wrestlerRatings = new int[favRatings.Length + undRatings.Length];
        favRatings.CopyTo(wrestlerRatings, 0);
        undRatings.CopyTo(wrestlerRatings, favRatings.Length);

        // Divides by the total wrestler count, so every wrestler weighs the same on either side.
        matchRating /= favRatings.Length + undRatings.Length;
        
        //if the bonus has fired
        if (team1Good != team2Good) {
            //+1 to the segment rating
            ResultBonus goodBadBonus = new ResultBonus();
            // favGood records which side's first wrestler is GOOD.
            goodBadBonus.type = BonusType.GoodBadMatch;
            if (team1Good) {
                goodBadBonus.favGood = true;
            } else {
                goodBadBonus.favGood = false;
            }
            matchRating += 1;
            goodBadBonus.value += 1;
            bonuses.Add(goodBadBonus);
        }

        ResultBonus matchFlavorBonus = new ResultBonus();
        matchFlavorBonus.type = BonusType.MatchFlavor;

        // A Match bonus of zero or less adds nothing, and the entry is then left out of bonuses.
        if (flavorCard != null) {
            matchFlavorBonus.cardNumber = flavorCard.CardNumber;
            if (flavorCard.bonuses.Match > 0) {
                matchRating += flavorCard.bonuses.Match;
                matchFlavorBonus.value += flavorCard.bonuses.Match;
            }
        }

        if (matchFlavorBonus.value > 0f) {
            bonuses.Add(matchFlavorBonus);
        }
        
        //return the match rating
        return (int)matchRating;
    }

    /// <summary>
    /// Rolls 1 to 19, and skill rises by one when roll - (skill - matchRating) beats skill, kept
    /// between 1 and SkillMax. Example: skill 8, rating 6 and a roll of 13 give 11 &gt; 8, so 8 becomes 9.
    /// </summary>
    public void LevelUpWrestler( WrestlerCardObject wrestler, int matchRating) {
        //roll to see if the wrestler levels up
        int diceRoll = UnityEngine.Random.Range(1, 20);
        
        if (diceRoll - (wrestler.skillCurrent - matchRating) > wrestler.skillCurrent) {
            wrestler.skillCurrent++;
            UnityEngine.Debug.Log("wrestler " + wrestler.name + "has leveled up his SKILL!");
        }
        wrestler.skillCurrent = UnityEngine.Mathf.Clamp(wrestler.skillCurrent, 1, wrestler.stats.SkillMax);
    }
    

    /// <summary>
    /// Restores the image references after loading, keyed by CardNumber as in Clone.
    /// </summary>
    public override void PostSerialize() {
        frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
        logoImage = GamePlaySession.instance.GSI.cardLogoDict[CardNumber];
    }
}

/// <summary>
/// In this file, Skill is read only from TAG_TEAM flavors in matches, Mic in mic spots, Pop in
/// skits, Push for favorite and target, and Match for the whole match.
/// </summary>
[System.Serializable]
public class Bonuses {
    //how much does this card give skill bonuses to the wrestlers in the match?
    public int Skill;
    public int Mic;
    public int Pop;
    //how much does this card give push bonuses to the wrestlers in the match?
    public int Push;
    //what's the match bonus for this card?
    public int Match;
    public int Cash;
}


//this is a serialized class definition.  its muy damn powerful, it lets us dump specific information into an XML file.  it's like
//that row of spreadsheet, but with everything contained in it that we need.
[System.Serializable]
public class MicSpotCardObject : CardObject {
    //YEAR
    [System.Xml.Serialization.XmlElement("Year")]
    public int yearAcquired;
    //how many times this card may be played
    [System.Xml.Serialization.XmlElement("Limit")]
    public int limit;
    //wrestler minimum
    [System.Xml.Serialization.XmlElement("WrestlerMin")]
    public int wrestlerMin;
    //wrestler maximum
    [System.Xml.Serialization.XmlElement("WrestlerMax")]
    public int wrestlerMax;

    //this is the check a player must pass to use this card
    [System.Xml.Serialization.XmlElement("PassCheck")]
    public string passCheck;

    [System.Xml.Serialization.XmlElement("SyncEffect")]
    public string syncEffect;

    //BONUSES
    [System.Xml.Serialization.XmlElement("TypesBonus")]
    public TypesBonus bonuses;
    
    //RESULTS
    [System.Xml.Serialization.XmlElement("Results")]
    public Results result;

    /// <summary>
    /// Holds the outcome of the latest RateMicSpot pass check and is kept out of serialization.
    /// </summary>
    [NonSerialized]
    public bool lastCheckPassed;

    [System.Xml.Serialization.XmlElement("UnlockRequirements")]
    public UnlockRequirements unlockRequirements;

    //flavor cards have type too!
    [System.Xml.Serialization.XmlElement("FlavorCardType")]
    public string flavorCardType;

    [System.Xml.Serialization.XmlElement("Alignment")]
    public string characterAlignment;

    public MicSpotCardObject() {
        myCardType = CardType.MIC_SPOT;
    }

    /// <summary>
    /// Same copy pattern as the match card, but the name is not trimmed.
    /// </summary>
    public override CardObject Clone() {
        myCardType = CardType.MIC_SPOT;
        byte[] tempByteArray = ObjectToByteArray(this);
        MicSpotCardObject temp = (MicSpotCardObject)ByteArrayToObject(tempByteArray);

        temp.frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        temp.headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
        temp.logoImage = GamePlaySession.instance.GSI.cardLogoDict[CardNumber];

        
        return temp;
    }

    //when it's time to rate the mic spot, return the rating.  
    public int RateMicSpot(WrestlerCardObject[] wrestlers, FlavorCardObject flavorCard, out int[] wrestlerRatings, out List<ResultBonus> bonuses) {

        //the first thing we need to do is create a new array to hold the individual segment ratings of the wrestlers
        int[] ratings = new int[wrestlers.Length];
        // Each wrestler rolls 1 to 19 against micCurrent. At or under, the rating is micCurrent
        // itself. Above, it is mic - 1 - (roll - mic)/3. Example: mic 8 and a roll of 17 give 4.
        // Type and flavor bonuses are added before the level-up check.
        bool typeBonusHasFired = false;
        bonuses = new List<ResultBonus>();
    
        //first thing we do is initialize our return value total to 0, floats are required as we will divide by the float amount of wrestlers in a mic spot
        float spotRating = 0.0f;

        // wrestlerRatings is the same array as ratings, so the bonuses added later show in the
        // returned per-wrestler ratings too.
        wrestlerRatings = ratings;
        //for each of these, generate a random number 1-20, then check it against the proper rating
        for (int x = 0; x < wrestlers.Length; x++) {
            
            //talkers always pass the spot check
            if (wrestlers[x].wrestlerType == "Bigmouth" || wrestlers[x].wrestlerType == "Showman") {
                // Bigmouth and Showman only waive the pass check. They get no +1 unless they also
                // match TypeBonusA or TypeBonusB.
                typeBonusHasFired = true;
            }

            ratings[x] = UnityEngine.Random.Range(1, 20);
            
            if (ratings[x] <= wrestlers[x].micCurrent) {
                ratings[x] = wrestlers[x].micCurrent;
            } else {
                int overRoll = ratings[x] - wrestlers[x].micCurrent;
                ratings[x] = wrestlers[x].micCurrent - 1 - overRoll / 3;
            }
            wrestlerRatings[x] = ratings[x];

            ResultBonus wrestlerBonus = new ResultBonus();
            wrestlerBonus.type = BonusType.Wrestler;
            wrestlerBonus.wrestlerNum = x;
            wrestlerBonus.cardNumber = wrestlers[x].CardNumber;
            
                // A match on either type bonus also waives the pass check.
                if (wrestlers[x].wrestlerType == this.bonuses.TypeBonusA || wrestlers[x].wrestlerType == this.bonuses.TypeBonusB) {
                    //+1 to their roll as they have the wrestler type of their role
                    typeBonusHasFired = true;
                    ratings[x]++;
                    wrestlerBonus.value++;
                }
            ResultBonus flavorBonus = new ResultBonus();
            flavorBonus.type = BonusType.Flavor;
            flavorBonus.wrestlerNum = x;
            //finally, check
            if (flavorCard != null) {
                flavorBonus.cardNumber = flavorCard.CardNumber;
                if (flavorCard.bonuses.Mic > 0) {
                    // The flavor's Mic bonus goes to every wrestler in the spot.
                    ratings[x] += flavorCard.bonuses.Mic;
                    flavorBonus.value += flavorCard.bonuses.Mic;
                }
            }

            if (wrestlerBonus.value > 0) {
                bonuses.Add(wrestlerBonus);
            }
            if (flavorBonus.value > 0) {
                bonuses.Add(flavorBonus);
            }

            //after all this, we have their segment ratings. now check to see if the individual rating allows them to leveul up the stat used
            if (wrestlers[x].IncreaseMicRating(ratings[x])) {
            }

            //tally their rating to the return value
            spotRating += ratings[x];
        }
        
        // Dividing by ratings.Length needs at least one wrestler.
        spotRating /= ratings.Length;
        //if neither of our stat checks passed, a lucky roll could still save us.
        if (!GetPassCheck() && !typeBonusHasFired) {

            lastCheckPassed = false;
            //-4 because we failed the held skill check
            spotRating -= 4f;
            if (spotRating <= 0f) {
                spotRating = 0f;
            }
        } else {
            lastCheckPassed = true;
        }

        //return the final roll value
        return (int)spotRating;
    }


    /// <summary>
    /// Only the exact strings EASY, MEDIUM and HARD are recognised, with 100%, 75% and 50% odds.
    /// Any other value, including null or lower case, always fails.
    /// </summary>
    public bool GetPassCheck() {
        if (passCheck == "EASY") {
            return true;
        }
        if (passCheck == "MEDIUM") {
            if (UnityEngine.Random.value <= 0.75f) {
                return true;
            }
        }
        if (passCheck == "HARD") {
            if (UnityEngine.Random.value <= 0.5f) {
                return true;
            }
        }
        return false;
    }
    
    public override void PostSerialize() {
        frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
        logoImage = GamePlaySession.instance.GSI.cardLogoDict[CardNumber];
    }
}

/// <summary>
/// TypeBonusA and TypeBonusB are compared exactly, case included, against wrestlerType in
/// RateMicSpot.
/// </summary>
[System.Serializable]
public class TypesBonus {
    public string TypeBonusA;
    public string TypeBonusB;
    //The maximum roll if the bonus hits
    public int MaxOut;
}


[System.Serializable]
public class Results {
    public string Pass;
    public string Fail;
}

[System.Serializable]
public class SkitCardObject : CardObject {
    //allow this card to be played only N times
    [System.Xml.Serialization.XmlElement("Limit")]
    public int limit;
    //minimum # of wrestlers required to play this card
    [System.Xml.Serialization.XmlElement("WrestlerMin")]
    public int wrestlerMin;
    //maximum # of wrestlers that can play this card
    [System.Xml.Serialization.XmlElement("WrestlerMax")]
    public int wrestlerMax;

    //this is the check a player must pass to use this card
    [System.Xml.Serialization.XmlElement("PassCheck")]
    public string passCheck;

    //BONUSES
    [System.Xml.Serialization.XmlElement("WrestlerType")]
    public string wrestlerType;

    //RESULTS
    [System.Xml.Serialization.XmlElement("Results")]
    public Results result;

    /// <summary>
    /// Holds the outcome of the latest RateSkit pass check and is kept out of serialization.
    /// </summary>
    [NonSerialized]
    public bool lastCheckPassed;

    public SkitCardObject() {
        myCardType = CardType.SKIT;
    }

    /// <summary>
    /// A failing logo lookup is logged and leaves logoImage as the copy already had it.
    /// </summary>
    public override CardObject Clone() {
        myCardType = CardType.SKIT;
        byte[] tempByteArray = ObjectToByteArray(this);
        SkitCardObject temp = (SkitCardObject)ByteArrayToObject(tempByteArray);

        temp.frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        temp.headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
        try {
            temp.logoImage = GamePlaySession.instance.GSI.cardLogoDict[CardNumber];
        } catch (System.Exception e) {
            UnityEngine.Debug.LogError("RECOVERABLE ERROR: " + e.Message);
        }
        
        return temp;
    }

    //when it's time to rate the skit spot, return the rating.  
    public int RateSkit(WrestlerCardObject[] wrestlers, FlavorCardObject flavorCard, out int[] wrestlerRatings, out List<ResultBonus> bonuses) {

        //the first thing we need to do is create a new array to hold the individual segment ratings of the wrestlers
        int[] ratings = new int[wrestlers.Length];
        // Uses the mic-spot roll but against popCurrent, with this card's single wrestlerType
        // giving the +1 and the flavor's Pop bonus. Example: pop 5 and a roll of 14 give 5 - 1 - 3
        // = 1.
        bool typeBonusHasFired = false;
        bonuses = new List<ResultBonus>();

        //first thing we do is initialize our return value total to 0, floats are required as we will divide by the float amount of wrestlers in a skit spot
        float spotRating = 0.0f;

        wrestlerRatings = ratings;
        //for each of these, generate a random number 1-20, then check it against the proper rating
        for (int x = 0; x < wrestlers.Length; x++) {
            ratings[x] = UnityEngine.Random.Range(1, 20);
            
            if (ratings[x] <= wrestlers[x].popCurrent) {
                ratings[x] = wrestlers[x].popCurrent;
            } else {
                int overRoll = ratings[x] - wrestlers[x].popCurrent;
                ratings[x] = wrestlers[x].popCurrent - 1 - overRoll / 3;
            }
            wrestlerRatings[x] = ratings[x];

            ResultBonus wrestlerBonus = new ResultBonus();
            wrestlerBonus.type = BonusType.Wrestler;
            wrestlerBonus.wrestlerNum = x;
            wrestlerBonus.cardNumber = wrestlers[x].CardNumber;
            
                if (wrestlers[x].wrestlerType == this.wrestlerType) {
                    //+1 to their roll as they have the wrestler type of their role
                    typeBonusHasFired = true;
                    ratings[x]++;
                    wrestlerBonus.value++;
                }
            ResultBonus flavorBonus = new ResultBonus();
            flavorBonus.type = BonusType.Flavor;
            flavorBonus.wrestlerNum = x;
            //finally, check
            if (flavorCard != null) {
                flavorBonus.cardNumber = flavorCard.CardNumber;
                if (flavorCard.bonuses.Pop > 0) {
                    ratings[x] += flavorCard.bonuses.Pop;
                    flavorBonus.value += flavorCard.bonuses.Pop;
                }
            }
            if (wrestlerBonus.value > 0) {
                bonuses.Add(wrestlerBonus);
            }
            if (flavorBonus.value > 0) {
                bonuses.Add(flavorBonus);
            }
            
            //after all this, we have their segment ratings. now check to see if the individual rating allows them to leveul up the stat used
            if (wrestlers[x].IncreasePopRating(ratings[x])) {
            }

            //tally their rating to the return value
            spotRating += ratings[x];


        }

        // Needs at least one wrestler. The check below does not read passCheck: it is a flat 50%
        // roll, skipped when any wrestler matched wrestlerType, and failing costs 4, floored at 0.
        spotRating /= ratings.Length;

        
        //if neither of our stat checks passed, a lucky roll could still save us.
        if (!(UnityEngine.Random.value <= 0.5f) && !typeBonusHasFired) {

            lastCheckPassed = false;
            //-4 because we failed the held skill check
            spotRating -= 4f;
            if (spotRating <= 0f) {
                spotRating = 0f;
            }
        } else {
            lastCheckPassed = true;
        }
        
        //return the rounded down average of this spot's rating values
        return (int)spotRating;
    }

    
    public override void PostSerialize() {
        frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
        // Same guarded logo lookup as Clone.
        try {
            logoImage = GamePlaySession.instance.GSI.cardLogoDict[CardNumber];
        } catch (System.Exception e) {
            UnityEngine.Debug.LogError("RECOVERABLE ERROR: " + e.Message);
        }
        UnityEngine.Debug.Log("created SkitSpot from player prefs");
    }
    
}

//this is a serialized class definition.  its muy damn powerful, it lets us dump specific information into an XML file.  it's like
//that row of spreadsheet, but with everything contained in it that we need.
[System.Serializable]
public class VenueCardObject : CardObject {
    //YEAR
    [System.Xml.Serialization.XmlElement("Year")]
    public int year;
    //cost to play- how much this venue can cost at minimum
    [System.Xml.Serialization.XmlElement("CostToPlay")]
    public int costToPlay;
    //max capacity of the venue.
    [System.Xml.Serialization.XmlElement("Capacity")]
    public int capacity;
    //venue limit- venues are only available once.
    [System.Xml.Serialization.XmlElement("VenueLimit")]
    public string venueLimit;

    public VenueCardObject() {
        myCardType = CardType.VENUE;
    }

    public void testfunction() {
        UnityEngine.Debug.Log("bull crap");
    }
    
    /// <summary>
    /// Venues copy only the front and headshot images; logoImage is not set.
    /// </summary>
    public override CardObject Clone() {
        myCardType = CardType.VENUE;
        byte[] tempByteArray = ObjectToByteArray(this);
        VenueCardObject temp = (VenueCardObject)ByteArrayToObject(tempByteArray);

        temp.frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        temp.headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];

        return temp;
    }

    //we must override getplaycost for any cards that can cost variable amounts- match cards
    public override int GetPlayCost() {
        return costToPlay;
    }

    //this function does our stuff to figure out how much this venue makes.
    public Attendance GetAttendanceResults() {
        // Each call builds a fresh Attendance and so rolls again.
        Attendance attendance = new Attendance();
        return attendance.GetAttendance(costToPlay, capacity);
    }

    public override void PostSerialize() {
        frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
    }
}

[System.Serializable]
public class Attendance {
    //some values which will define what we "got" for this attendance- we'll pass them back to the return object
    //base attendance modifier . . .
    public float attendanceModifier;
    //a sales result blerb that will be added to the result string
    public string attandanceString;
    //the amount of money actually earned this time.
    public int cashEarnedGross;
    //the venue cost we paid
    public int venueCost;

    /// <summary>
    /// Rolls 1 to 9. A 1 gives a quarter house (1 in 9), 2 or 3 gives half, 4 to 7 three quarters,
    /// and 8 or 9 a sell-out. Takings are capacity/10 in integer division, times the modifier,
    /// truncated. Example: capacity 2345 at 0.75 gives 234 × 0.75 = 175.5, so 175. The venue cost
    /// is only recorded, not subtracted.
    /// </summary>
    public Attendance GetAttendance(int cost, int maxCap) {

        //dice roll decides which type of attendance we get.  

        //11% chance these are the results
        int attendanceDiceRoll = UnityEngine.Random.Range(1, 10);
        if (attendanceDiceRoll == 1) {
            attendanceModifier = 0.25f;
            attandanceString = "Poor Attendance";
        } else if (attendanceDiceRoll == 2 || attendanceDiceRoll == 3) {
            attendanceModifier = 0.50f;
            attandanceString = "Decent Crowd";
        } else if (attendanceDiceRoll >= 4 && attendanceDiceRoll <= 7) {
            attendanceModifier = 0.75f;
            attandanceString = "Great Crowd";
        } else {
            attendanceModifier = 1.0f;
            attandanceString = "Sold Out!";
        }

        cashEarnedGross = (int)((maxCap / 10) * attendanceModifier);
        venueCost = cost;
        // Returns this same instance after filling it in.
        return this;
    }
}

//this is a serialized class definition.  its muy damn powerful, it lets us dump specific information into an XML file.  it's like
//that row of spreadsheet, but with everything contained in it that we need.
[System.Serializable]
public class WrestlerCardObject : CardObject {
    //the character number, per card.
    [System.Xml.Serialization.XmlElement("CharacterNumber")]
    public int characterNumber;
    //wrestler alignment "Good" or "Evil"
    [System.Xml.Serialization.XmlElement("CharacterAlignment")]
    public string cardAlignment;
    //wrestler version "Early", "Classic", "Modern"
    [System.Xml.Serialization.XmlElement("CardVersion")]
    public string cardVersion;
    //wrestler career status "Rookie", "Veteran", "Superstar"
    [System.Xml.Serialization.XmlElement("CharacterStatus")]
    public string characterStatus;
    //wrestler rarity "Common, Rare, Legendary"
    [System.Xml.Serialization.XmlElement("Rarity")]
    public string rarity;
    //wrestler TYPE "Big Mouth, Showman, High Flyer, Bomber"
    [System.Xml.Serialization.XmlElement("WrestlerType")]
    public string wrestlerType;


    //wrestler'S STATS 
    [System.Xml.Serialization.XmlElement("Stats")]
    public Stats stats;


    //current tracker for the stats, player fills out the max
    [System.Xml.Serialization.XmlElement("SkillCurrent")]
    public int skillCurrent;
    [System.Xml.Serialization.XmlElement("MicCurrent")]
    public int micCurrent;
    [System.Xml.Serialization.XmlElement("PopCurrent")]
    public int popCurrent;
    [System.Xml.Serialization.XmlElement("PushCurrent")]
    public int pushCurrent;

    [System.Xml.Serialization.XmlElement("CharacterHeight")]
    public string characterHeight;
    [System.Xml.Serialization.XmlElement("CharacterWeight")]
    public string characterWeight;
    [System.Xml.Serialization.XmlElement("CharacterHometown")]
    public string characterHometown;
    [System.Xml.Serialization.XmlElement("CharacterFinisher")]
    public string characterFinisher;
    [System.Xml.Serialization.XmlElement("VictoryLine")]
    public string victoryLine;


    public WrestlerCardObject() {
        myCardType = CardType.WRESTLER;
    }

    /// <summary>
    /// A clone starts from base stats plus every session MIC, POP and SKILL bonus, with no cap at
    /// the max stats. Push comes straight from stats.Push.
    /// </summary>
    public override CardObject Clone() {
        myCardType = CardType.WRESTLER;
        byte[] tempByteArray = ObjectToByteArray(this);
        WrestlerCardObject temp = (WrestlerCardObject)ByteArrayToObject(tempByteArray);

        temp.skillCurrent = stats.SkillBase;
        temp.micCurrent = stats.MicBase;
        temp.popCurrent = stats.PopBase;
        temp.pushCurrent = stats.Push;
        foreach (BonusValue bv in GamePlaySession.instance.myBonuses) {
            if (bv.bType == BonusValue.BonusType.MIC) {
                temp.micCurrent += bv.value;
            } else if (bv.bType == BonusValue.BonusType.POP) {
                temp.popCurrent += bv.value;
            } else if (bv.bType == BonusValue.BonusType.SKILL) {
                temp.skillCurrent += bv.value;
            }
        }

        // An even card number uses the logo of the odd number below it, so each pair shares a
        // logo. Example: 14 and 13 both use 13.
        int cn = CardNumber % 2 == 1 ? CardNumber : CardNumber - 1;

        temp.frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        temp.logoImage = GamePlaySession.instance.GSI.cardLogoDict[cn];
        temp.headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];


        return temp;
    }
    /// <summary>
    /// obj must be a WrestlerCardObject. Its current stats, push included, replace the copy's, and
    /// session bonuses are not added again.
    /// </summary>
    public override CardObject CloneWithProgress(CardObject obj) {
        myCardType = CardType.WRESTLER;
        byte[] tempByteArray = ObjectToByteArray(this);
        WrestlerCardObject temp = (WrestlerCardObject)ByteArrayToObject(tempByteArray);

        WrestlerCardObject progressCard = (WrestlerCardObject)obj;
        temp.skillCurrent = progressCard.skillCurrent;
        temp.micCurrent = progressCard.micCurrent;
        temp.popCurrent = progressCard.popCurrent;
        temp.pushCurrent = progressCard.pushCurrent;

        int cn = CardNumber % 2 == 1 ? CardNumber : CardNumber - 1;

        temp.frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        temp.logoImage = GamePlaySession.instance.GSI.cardLogoDict[cn];
        temp.headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];


        return temp;
    }

    /// <summary>
    /// Rolls 1 to 19, minus how far the segment fell short of micCurrent. A result above micCurrent
    /// raises mic by one, capped at MicMax. Example: mic 12 and segment 9 mean rolls of 16 to 19
    /// succeed. At 19 or more mic can no longer rise. Returns true even when the cap leaves the
    /// value unchanged.
    /// </summary>
    public bool IncreaseMicRating(int segmentRating) {
        //roll to see if the wrestler levels up
        int diceRoll = UnityEngine.Random.Range(1, 20);

        diceRoll -= Mathf.Max(0, (micCurrent - segmentRating));
         
        if (diceRoll > micCurrent) {
            micCurrent++;
            micCurrent = Mathf.Min(micCurrent, stats.MicMax);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule for popCurrent, capped at PopMax.
    /// </summary>
    public bool IncreasePopRating(int segmentRating) {
        //roll to see if the wrestler levels up
        int diceRoll = UnityEngine.Random.Range(1, 20);

        diceRoll -= Mathf.Max(0, (popCurrent - segmentRating));

        if (diceRoll > popCurrent) {
            popCurrent++;
            popCurrent = Mathf.Min(popCurrent, stats.PopMax);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule for skillCurrent, capped at SkillMax.
    /// </summary>
    public bool IncreaseSkillRating(int segmentRating) {
        //roll to see if the wrestler levels up
        int diceRoll = UnityEngine.Random.Range(1, 20);

        diceRoll -= Mathf.Max(0, (skillCurrent - segmentRating));

        if (diceRoll > skillCurrent) {
            skillCurrent++;
            skillCurrent = Mathf.Min(skillCurrent, stats.SkillMax);
            return true;
        }
        return false;
    }
    

    public override void PostSerialize() {
        int cn = CardNumber % 2 == 1 ? CardNumber : CardNumber - 1;

        frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        logoImage = GamePlaySession.instance.GSI.cardLogoDict[cn];
        headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
    }
}

//this is a serialized class definition.  its muy damn powerful, it lets us dump specific information into an XML file.  it's like
//that row of spreadsheet, but with everything contained in it that we need.
[System.Serializable]
public class Stats {
    [System.Xml.Serialization.XmlElement("SkillBase")]
    public int SkillBase;
    [System.Xml.Serialization.XmlElement("SkillMax")]
    public int SkillMax;
    [System.Xml.Serialization.XmlElement("MicBase")]
    public int MicBase;
    [System.Xml.Serialization.XmlElement("MicMax")]
    public int MicMax;
    [System.Xml.Serialization.XmlElement("PopBase")]
    public int PopBase;
    [System.Xml.Serialization.XmlElement("PopMax")]
    public int PopMax;

    //Push is constant for all wrestlers, not scalable.  like starting skills.
    [System.Xml.Serialization.XmlElement("Push")]
    public int Push;
}

/// <summary>
/// The base of every card. The data files fill it through the XmlElement names; the images are
/// looked up by CardNumber and never serialized.
/// </summary>
[System.Serializable]
public class CardObject {
    [System.Xml.Serialization.XmlElement("Name")]
    public string name;
    [System.Xml.Serialization.XmlElement("CardNumber")]
    public int CardNumber;
    [System.Xml.Serialization.XmlIgnore]
    public CardType myCardType;
    [System.Xml.Serialization.XmlElement("CashCost")]
    public int cashCost;
    [System.Xml.Serialization.XmlElement("TokenCost")]
    public int tokenCost;
    [System.Xml.Serialization.XmlElement("FlavorText")]
    public string flavorText;

    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    public Sprite frontImage;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    public Sprite logoImage;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    public Sprite headshotImage;

    /// <summary>
    /// A copy of the same type through the byte round trip. Cards without logo art keep no logo.
    /// </summary>
    public virtual CardObject Clone() {
        CardObject temp = (CardObject)ByteArrayToObject(ObjectToByteArray(this));
        temp.PostSerialize();
        return temp;
    }

    public virtual CardObject CloneWithProgress(CardObject obj) {
        return Clone();
    }

    public virtual int GetPlayCost() {
        return 0;
    }

    public virtual void PostSerialize() {
        frontImage = GamePlaySession.instance.GSI.cardFrontDict[CardNumber];
        headshotImage = GamePlaySession.instance.GSI.cardHeadshotDict[CardNumber];
        GamePlaySession.instance.GSI.cardLogoDict.TryGetValue(CardNumber, out logoImage);
    }

    public static byte[] ObjectToByteArray(object obj) {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    public static object ByteArrayToObject(byte[] arrBytes) {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(arrBytes)) {
            return bf.Deserialize(ms);
        }
    }
}

/// <summary>
/// Manager, Tag Team, Feud and Sponsor cards; the card type follows cardClass.
/// </summary>
[System.Serializable]
public class FlavorCardObject : CardObject {
    [System.Xml.Serialization.XmlElement("Bonuses")]
    public Bonuses bonuses;
    [System.Xml.Serialization.XmlElement("UnlockRequirements")]
    public UnlockRequirements unlockRequirements;
    [System.Xml.Serialization.XmlElement("Alignment")]
    public string characterAlignment;
    //"Sold in Shop" puts the card in the store
    [System.Xml.Serialization.XmlElement("Requirements")]
    public string requirements;

    private string flavorClass;

    //"Manager", "Tag Team", "Feud" or "Sponsor"
    [System.Xml.Serialization.XmlElement("CardClass")]
    public string cardClass {
        get { return flavorClass; }
        set {
            flavorClass = value;
            switch (value) {
            case "Manager":
                myCardType = CardType.MANAGER;
                break;
            case "Tag Team":
                myCardType = CardType.TAG_TEAM;
                break;
            case "Feud":
                myCardType = CardType.FEUD;
                break;
            case "Sponsor":
                myCardType = CardType.SPONSOR;
                break;
            }
        }
    }
}

public enum CardType {
    WRESTLER, MATCH, MIC_SPOT, SKIT, VENUE, MANAGER, TAG_TEAM, FEUD, SPONSOR, SHOP_COMMON, SHOP_UNCOMMON, SHOP_RARE
}

//the two wrestlers, by card number, that a tag team or feud card names
[System.Serializable]
public class UnlockRequirements {
    public int CardA;
    public int CardB;
}

//one line of a segment's result: what added to a rating, and for whom
[System.Serializable]
public class ResultBonus {
    public BonusType type;
    public int value;
    public int cardNumber;
    public int wrestlerNum;
    public bool favGood;
}

public enum BonusType {
    Flavor, Wrestler, GoodBadMatch, MatchFlavor
}

//a bonus the session adds to every wrestler it clones
[System.Serializable]
public class BonusValue {
    public enum BonusType { MIC, POP, SKILL }

    public BonusType bType;
    public int value;
}
