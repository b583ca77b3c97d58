using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's data, on the "UIManager" object: the card sets read in Awake, the art by card
/// number, the show templates and the new-game settings (scene values).
/// </summary>
public class GameSetupItems : MonoBehaviour {

    public ShowObject[] ShowTypes;

    public int startingCash;
    public int startingTokens;
    public int[] startingCardIDs;
    public int worldChampionID;
    public int titleChampionID;
    public int[] tagChampionIDs;

    public CardCollection<WrestlerCardObject> wrestlers;
    public CardCollection<MatchCardObject> matches;
    public CardCollection<MicSpotCardObject> micSpots;
    public CardCollection<SkitCardObject> skits;
    public CardCollection<FlavorCardObject> flavors;
    public CardCollection<VenueCardObject> venues;

    public Dictionary<int, Sprite> cardFrontDict = new Dictionary<int, Sprite>();
    public Dictionary<int, Sprite> cardLogoDict = new Dictionary<int, Sprite>();
    public Dictionary<int, Sprite> cardHeadshotDict = new Dictionary<int, Sprite>();

    void Awake() {
        wrestlers = CardCollection<WrestlerCardObject>.Load("Wrestlers.xml");
        matches = CardCollection<MatchCardObject>.Load("Matches.xml");
        micSpots = CardCollection<MicSpotCardObject>.Load("MicSpots.xml");
        skits = CardCollection<SkitCardObject>.Load("Skits.xml");
        flavors = CardCollection<FlavorCardObject>.Load("Flavors.xml");
        venues = CardCollection<VenueCardObject>.Load("Venues.xml");

        //the art is missing: each card gets a blank placeholder; flavors and venues have no logo art
        AddArt(wrestlers.cardArray, true);
        AddArt(matches.cardArray, true);
        AddArt(micSpots.cardArray, true);
        AddArt(skits.cardArray, true);
        AddArt(flavors.cardArray, false);
        AddArt(venues.cardArray, false);
    }

    void AddArt(CardObject[] cards, bool hasLogo) {
        foreach (CardObject card in cards) {
            cardFrontDict[card.CardNumber] = new Sprite("front " + card.CardNumber);
            cardHeadshotDict[card.CardNumber] = new Sprite("headshot " + card.CardNumber);
            if (hasLogo) {
                cardLogoDict[card.CardNumber] = new Sprite("logo " + card.CardNumber);
            }
        }
    }

    //the data's card with this number, from any set; null when there is none
    public CardObject GetCard(int id) {
        if (wrestlers.cards.ContainsKey(id)) { return wrestlers.cards[id]; }
        if (matches.cards.ContainsKey(id)) { return matches.cards[id]; }
        if (micSpots.cards.ContainsKey(id)) { return micSpots.cards[id]; }
        if (skits.cards.ContainsKey(id)) { return skits.cards[id]; }
        if (flavors.cards.ContainsKey(id)) { return flavors.cards[id]; }
        if (venues.cards.ContainsKey(id)) { return venues.cards[id]; }
        return null;
    }
}
