/*
 * Tests the in-game store: the tutorial offer and lock, buying cards, tokens and refreshes, page
 * cycling, card back views, the refresh timer and the random rolls behind each offer. Each test
 * opens the store through Run commands, sets Session fields such as cash, tokens, owned cards,
 * newGamePlus and lastShopRefresh, then checks the returned screen text or components found by
 * name. The offer is Session.storeCards, with a storePurchases flag for each of its three slots.
 * Rolling tests seed UnityEngine.Random so SelectNewCards and RollForCard repeat their draws.
 * Token packs go through IAP, which answers unpaid unless a test switches the paid answer on and,
 * in finally, back off.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Looked up on each access rather than cached.
    /// </summary>
    static StorePage Page { get { return Find<StorePage>("StorePanel"); } }

    /// <summary>
    /// Card numbers of the current offer, in slot order.
    /// </summary>
    static int[] Offer()
    {
        return Session.storeCards.Select(c => c.CardNumber).ToArray();
    }

    /// <summary>
    /// Play is pressed before newGamePlus is set and the panel opened; passing true leaves
    /// newGamePlus false, which gives the tutorial offer 230, 102, 123.
    /// </summary>
    string OpenStore(bool tutorial)
    {
        Run("press PlayButton");
        Session.newGamePlus = !tutorial;
        return Run("call Canvas OpenPanel StorePanel");
    }

    /// <summary>
    /// ShowCard takes a card number and shows that card's back on the store card.
    /// </summary>
    string Show(int id)
    {
        return Run("call StoreCard ShowCard " + id);
    }

    //the player owns every card the store sells but this one (0: all of them)
    static void OwnAllBut(int left)
    {
        // The shop list is cards 1 to 24 plus 102, 123, 142 and 230; owned cards are skipped so
        // none is added twice, and 0 matches no id, so every card is added.
        int[] shop = Enumerable.Range(1, 24).Concat(new[] { 102, 123, 142, 230 }).ToArray();
        foreach (int id in shop.Where(id => id != left && Session.CheckCard(id) == null)) { Session.myCards.Add(Card(id)); }
    }

    [Fact]
    public void ShopButtonOpensTheTutorialCardsAndSwipesWrap()
    {
        // The shop button stays off until storePurchaseTutorialClear is set and a short wait
        // passes; on the tutorial offer NextPage and CloseStore stay off.
        Assert.Contains("ShopButton: off", Run("press PlayButton"));
        Session.storePurchaseTutorialClear = true;
        string screen = Run("wait 0.1", "press ShopButton");
        Assert.Contains("[StorePanel]", screen);
        Assert.Contains("StoreCardFront: front 230", screen);
        Assert.Contains("StorePageName: New Cards", screen);
        Assert.Contains("NextPage: off", screen);
        Assert.Contains("CloseStore: off", screen);
        Assert.Equal(new[] { 230, 102, 123 }, Offer());
        // A left swipe moves forward from 230 to 102; two right swipes go back to 230 and then
        // wrap to 123, the last slot.
        Assert.Contains("StoreCardFront: front 102", Run("call StoreSwipe UserSwipeLeft"));
        Assert.Contains("StoreCardFront: front 123", Run("call StoreSwipe UserSwipeRight", "call StoreSwipe UserSwipeRight"));
    }

    [Fact]
    public void BuyTakesCashAndTokensOrShowsTheMessage()
    {
        OpenStore(true);
        // Card 102 costs 200 cash and 1 token, taking 500 and 2 down to 300 and 1, and only slot
        // 1's purchase flag is set.
        string screen = Run("call StoreSwipe UserSwipeLeft", "press BuyButton", "press ConfirmBuy");
        Assert.Equal(300, Session.myCash);
        Assert.Equal(1, Session.myTokens);
        Assert.NotNull(Session.CheckCard(102));
        Assert.Equal(new[] { false, true, false }, Session.storePurchases);
        Assert.Contains("PurchasedOverlay: PURCHASED", screen);
        Assert.Contains("BuyButton: off", screen);
        Assert.Contains("WalletCash: 300", screen);

        // At 50 cash card 123 leaves BuyButton off; calling BuyCard directly shows the not-enough
        // message and spends nothing, and the message is gone after 3 seconds.
        Session.myCash = 50;
        screen = Run("call StoreSwipe UserSwipeLeft");
        Assert.DoesNotContain("PURCHASED", screen);
        Assert.Contains("BuyButton: off", screen);
        Assert.Contains("NotEnoughMessage: Not enough cash or tokens!", Run("call StorePanel BuyCard"));
        Assert.Equal(50, Session.myCash);
        Assert.Null(Session.CheckCard(123));
        Assert.DoesNotContain("NotEnoughMessage", Run("wait 3"));
    }

    [Fact]
    public void TutorialLocksTheStoreUntilTheFirstRefresh()
    {
        OpenStore(true);
        Session.myTokens = 0;
        // With no tokens, buying card 230 and then trying card 123, reached by wrapping right,
        // ends on the refresh prompt.
        string screen = Run("press BuyButton", "press ConfirmBuy", "call StoreSwipe UserSwipeRight", "press BuyButton", "press ConfirmBuy");
        Assert.Contains("PopUpMessage: You can refresh the store for a new set of cards. Try it now!", screen);
        Assert.Contains("StorePageName: Refresh", Run("press PopUpOK", "call StorePanel SwitchStorePage 0"));

        // The first refresh is free: it sets storeTutorialClear, turns on NextPage and CloseStore
        // and clears all three purchase flags.
        screen = Run("press RefreshButton");
        Assert.True(Session.storeTutorialClear);
        Assert.Contains("StorePageName: New Cards", screen);
        Assert.Contains("NextPage: on", screen);
        Assert.Contains("CloseStore: on", screen);
        Assert.DoesNotContain("NotEnoughMessage", screen);
        Assert.Equal(new bool[3], Session.storePurchases);

        // Later refreshes cost a token: with 0 it fails, with 2 it leaves 1 and the first card is
        // no longer offered.
        screen = Run("press NextPage", "press RefreshButton");
        Assert.Contains("NotEnoughMessage: Not enough cash or tokens!", screen);
        Session.myTokens = 2;
        CardObject[] old = Session.storeCards.ToArray();
        Run("press RefreshButton");
        Assert.Equal(1, Session.myTokens);
        Assert.DoesNotContain(old[0], Session.storeCards);
    }

    [Fact]
    public void PagesCycleAndATokenTradesForCash()
    {
        // Pages cycle New Cards, Refresh, Tokens and back; each token trade gives 100 cash, so 500
        // and 2 become 600 and 1, then 700 and 0, and the third trade fails.
        OpenStore(false);
        string screen = Run("press NextPage");
        Assert.Contains("StorePageName: Refresh", screen);
        Assert.Contains("StorePagePrompt: Tap Refresh for new cards", screen);
        screen = Run("press NextPage", "press TradeToken");
        Assert.Contains("StorePageName: Tokens", screen);
        Assert.Contains("StorePagePrompt: Buy tokens, or trade one for cash", screen);
        Assert.Contains("WalletCash: 600", screen);
        Assert.Contains("WalletTokens: 1", screen);
        screen = Run("press TradeToken", "press TradeToken");
        Assert.Contains("NotEnoughMessage: Not enough cash or tokens!", screen);
        Assert.Equal(700, Session.myCash);
        Assert.Equal(0, Session.myTokens);
        screen = Run("press NextPage");
        Assert.Contains("StorePageName: New Cards", screen);
        Assert.Contains("StoreCardCash:", screen);
        Assert.Contains("[CalendarPanel]", Run("press CloseStore"));
    }

    [Fact]
    public void BuyTokensUnpaidGivesNoTokensAndLogsTheError()
    {
        OpenStore(false);
        // Unpaid, each of the three packs logs its own error and tokens stay at 2.
        string screen = Run("press NextPage", "press NextPage", "press BuyTokens1", "press BuyTokens5", "press BuyTokens11");
        Assert.Equal(2, Session.myTokens);
        Assert.Contains("WalletTokens: 2", screen);
        foreach (int n in new[] { 1, 5, 11 })
        {
            Assert.Contains("purchase error: no billing service: com.cc.mania.token" + n + " was not paid", log.ToString());
        }
        IAP.AnswerPaidForTest(true);
        try
        {
            // With the paid answer on, pack 11 brings 2 up to 13 and the call with 3 adds nothing.
            Run("call StorePanel BuyTokens 11", "call StorePanel BuyTokens 3");
            Assert.Equal(13, Session.myTokens);
        }
        finally
        {
            IAP.AnswerPaidForTest(false);
        }
    }

    [Fact]
    public void ConfirmShowsTheLogoOrTheNameAndStopsSwiping()
    {
        OpenStore(true);
        SwipeInteraction swipe = Find<SwipeInteraction>("StoreSwipe");
        // Card 230 shows a green name text in place of a logo and costs 150 cash and 0 tokens;
        // swiping is off while the confirm is open, and cancelling turns it back on without
        // spending.
        string screen = Run("press BuyButton");
        Assert.Contains("ConfirmLogo: Fizz Cola", screen);
        Assert.Equal(Color.green, Find<Text>("ConfirmLogo").color);
        Assert.Contains("ConfirmCash: 150", screen);
        Assert.Contains("ConfirmTokens: 0", screen);
        Assert.False(swipe.enabled);
        Assert.Contains("StoreCardFront: front 230", Run("call StoreSwipe UserSwipeLeft"));
        Assert.DoesNotContain("ConfirmBuy", Run("press ConfirmCancel"));
        Assert.True(swipe.enabled);
        Assert.Equal(500, Session.myCash);

        screen = Run("call StoreSwipe UserSwipeLeft", "press BuyButton");
        Assert.Contains("ConfirmLogo: logo 102", screen);
        Assert.Contains("ConfirmTokens: 1", screen);
        // Replacing slot 2 with card 199 gives a name text again, this time in white.
        Session.storeCards[2] = Card(199);
        screen = Run("press ConfirmCancel", "call StoreSwipe UserSwipeLeft", "press BuyButton");
        Assert.Contains("ConfirmLogo: Manager Mae", screen);
        Assert.Equal(Color.white, Find<Text>("ConfirmLogo").color);
    }

    [Fact]
    public void WrestlerBackShowsStatsFoilAlignmentAndBelts()
    {
        OpenStore(true);
        CardViewBackWrestler view = Find<CardViewBackWrestler>("StoreCardWrestler");
        // Card 1, the world champion of the new game, shows CHAMP, the world belt and a 60-high
        // belt row with the good fan colour; card 7, a tag champion, gets the tag belt and the bad
        // colour.
        string screen = Show(1);
        Assert.Contains("StoreCardBack: card back", screen);
        Assert.Contains("StoreCardWrestler.statMic: 8", screen);
        Assert.Contains("StoreCardWrestler.statusData: CHAMP", screen);
        Assert.Contains("StoreCardWrestler.worldBeltImage: world belt", screen);
        Assert.DoesNotContain("tag belt", screen);
        Assert.Equal(60f, view.beltImages.preferredHeight);
        Assert.Equal(view.goodColor, view.fanData.color);

        screen = Show(7);
        Assert.Contains("StoreCardWrestler.tagBeltImage: tag belt", screen);
        Assert.DoesNotContain("world belt", screen);
        Assert.Equal(view.badColor, view.fanData.color);

        // Card 2 has a foil back and no belt, so the belt row collapses to height 0.
        screen = Show(2);
        Assert.Contains("StoreCardBack: foil card back", screen);
        Assert.Contains("StoreCardWrestler.statusData: Veteran", screen);
        Assert.DoesNotContain("belt", screen);
        Assert.Equal(0f, view.beltImages.preferredHeight);

        // An unknown card number writes an error line instead of showing a back.
        Assert.Contains("error: no card numbered 99", Run("call StoreCard ShowCard 99"));
        log.GetStringBuilder().Clear();
    }

    [Theory]
    [InlineData(101, "Match", "Match.costToPlayValue: FREE|Match.pushValue: +1|Match.wrestlerType: Bomber")]
    [InlineData(102, "Match", "Match.costToPlayValue: $50|Match.skillValue: +1")]
    [InlineData(121, "MicSpot", "MicSpot.cardTitle: Open Challenge|MicSpot.alignmentText: Bigmouth & Showman|MicSpot.maxWrestlerText: 1")]
    [InlineData(142, "Skit", "Skit.wrestlerTypeText: Showman|Skit.minWrestlerText: 2|Skit.maxWrestlerText: 5")]
    [InlineData(161, "Venue", "Venue.usageType: Non-P4Vs|Venue.costText: FREE|Venue.capacityText: 2345")]
    [InlineData(162, "Venue", "Venue.usageType: P4V|Venue.costText: $500")]
    [InlineData(163, "Venue", "Venue.usageType: All|Venue.costText: $100")]
    [InlineData(199, "Flavor", "Flavor.MicValue: +1|Flavor.SkillValue: +0|Flavor.wrestler1Sprite: logo 9|Flavor.wrestler2Sprite: logo 13|Flavor.AlignmentValue: GOOD")]
    [InlineData(219, "Flavor", "Flavor.MatchValue: +2|Flavor.wrestler1Sprite: logo 1|Flavor.AlignmentValue: EVIL")]
    public void EachCardTypeShowsItsOwnBack(int id, string back, string lines)
    {
        OpenStore(true);
        string screen = Show(id);
        Assert.Contains("StoreCardBack: card back", screen);
        // Every listed label must appear with the StoreCard prefix, and exactly one of the six
        // back views may show labels, the one named in the row.
        foreach (string line in lines.Split('|')) { Assert.Contains("StoreCard" + line, screen); }
        string[] backs = { "Wrestler", "Match", "MicSpot", "Skit", "Venue", "Flavor" };
        Assert.Equal(new[] { back }, backs.Where(b => screen.Contains("StoreCard" + b + ".")));
        if (back == "Flavor")
        {
            CardViewBackFlavor view = Find<CardViewBackFlavor>("StoreCardFlavor");
            // The alignment colour must be the good colour for GOOD rows and the bad colour
            // otherwise.
            Assert.Equal(lines.Contains("GOOD") ? view.goodColor : view.badColor, view.AlignmentValue.color);
        }
    }

    [Fact]
    public void BuyingTheWholeOfferShowsTheTimerAndTwelveHoursReroll()
    {
        OpenStore(false);
        Session.myCash = 5000;
        Session.myTokens = 10;
        string screen = "";
        // With ample cash and tokens, three buy-and-swipe rounds buy the whole offer, which
        // switches the page to the no-cards text with a timer just under 12 hours.
        for (int i = 0; i < 3; i++) { screen = Run("press BuyButton", "press ConfirmBuy", "call StoreSwipe UserSwipeLeft"); }
        Assert.Contains("NoCardsText: You bought every card on offer. New cards in:", screen);
        Assert.Contains("NoCardsTimer: 11 hours and 59 minutes", screen);
        Assert.DoesNotContain("PURCHASED", screen);

        // A refresh 10h58m30s ago leaves 1h1m30s, shown as 01:01: on the refresh page and as "1
        // hour and 1 minute" in the singular.
        Session.lastShopRefresh = DateTime.Now.AddHours(-10).AddMinutes(-58).AddSeconds(-30);
        screen = Run("press NextPage");
        Assert.Contains("RefreshTimer: 01:01:", screen);
        Assert.Equal("1 hour and 1 minute", Find<Text>("NoCardsTimer").text);

        CardObject[] old = Session.storeCards.ToArray();
        Run("press CloseStore");
        // After 13 hours the offer still stays the same through a wait while the store is closed;
        // reopening the shop rerolls it, sets lastShopRefresh to now, clears the flags and
        // restarts the timer at 11:59:5x.
        Session.lastShopRefresh = DateTime.Now.AddHours(-13);
        Run("wait 0.5");
        Assert.Equal(old, Session.storeCards);
        screen = Run("press ShopButton", "wait 0.1");
        Assert.True(Session.lastShopRefresh > DateTime.Now.AddMinutes(-1));
        Assert.Empty(old.Intersect(Session.storeCards));
        Assert.Equal(new bool[3], Session.storePurchases);
        Assert.Contains("RefreshTimer: 11:59:5", screen);
    }

    [Fact]
    public void EveryRolledOfferHasThreeNewCardsAndOneAboveCommon()
    {
        OpenStore(false);
        // Across 20 seeds each offer holds three distinct unowned cards, at least one numbered
        // from 9 to 24.
        for (int seed = 1; seed <= 20; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Page.SelectNewCards();
            int[] offer = Offer();
            Assert.Equal(3, offer.Distinct().Count());
            Assert.All(offer, id => Assert.Null(Session.CheckCard(id)));
            Assert.Contains(offer, id => id > 8 && id < 25);
        }
    }

    [Fact]
    public void RollForCardFollowsRarityFoilAndAvailability()
    {
        OpenStore(false);
        // Card 21 is put into the offer so that the 1900 rolls must skip it; no roll may be a
        // placeholder or an owned card.
        Session.storeCards.Clear();
        Session.storeCards.Add(Card(21));
        UnityEngine.Random.InitState(1);
        CardObject[] rolls = Enumerable.Range(0, 1900).Select(i => Page.RollForCard()).ToArray();
        Assert.All(rolls, c => Assert.True(c.CardNumber != 21 && c.name != "Placeholder" && Session.CheckCard(c.CardNumber) == null));
        WrestlerCardObject[] wrestlers = rolls.OfType<WrestlerCardObject>().ToArray();
        // Everything except non-common wrestlers counts as common here, so non-wrestler rolls add
        // to this count.
        int common = rolls.Length - wrestlers.Count(w => w.rarity != "Common");
        WrestlerCardObject[] uncommon = wrestlers.Where(w => w.rarity == "Uncommon").ToArray();
        WrestlerCardObject[] rare = wrestlers.Where(w => w.rarity == "Rare").ToArray();
        Assert.True(common > uncommon.Length && uncommon.Length > rare.Length && rare.Length > 0);
        //no regular uncommon is left, so foils are offered; a regular rare (23) is, so rare foils are scarce
        Assert.All(uncommon, w => Assert.Equal("FOIL", w.cardVersion));
        Assert.True(rare.Count(w => w.cardVersion == "FOIL") * 4 < rare.Length);
    }

    [Theory]
    [InlineData(0, "SHOP_COMMON SHOP_RARE SHOP_UNCOMMON")]
    [InlineData(23, "23 SHOP_COMMON SHOP_UNCOMMON")]
    public void WhatIsLeftIsOfferedBesidePlaceholders(int left, string expected)
    {
        // With 0 every shop card is owned, so each slot holds a zero-cost placeholder of its type
        // next to the BoughtAllCards text; with 23 that card is offered in place of the rare
        // placeholder.
        OwnAllBut(left);
        string screen = OpenStore(false);
        Assert.Equal(left == 0, screen.Contains("BoughtAllCards: You own every card the store sells!"));
        for (int seed = 1; seed <= 10; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Page.SelectNewCards();
            // Entries are sorted so the comparison ignores slot order.
            string offer = string.Join(" ", Session.storeCards.Select(c => c.name == "Placeholder" ? c.myCardType.ToString() : c.CardNumber.ToString()).OrderBy(s => s));
            Assert.Equal(expected, offer);
            Assert.All(Session.storeCards.Where(c => c.name == "Placeholder"), c => Assert.Equal(0, c.cashCost + c.tokenCost));
            screen = Run("wait 0.1");
        }
        // Two swipes plus the last wait's screen cover all three slots, and BuyButton is never on
        // when every slot is a placeholder.
        screen = Run("call StoreSwipe UserSwipeLeft") + Run("call StoreSwipe UserSwipeLeft") + screen;
        Assert.Contains("StorePlaceholderText: No common cards left for now", screen);
        Assert.Contains("StorePlaceholderText: No uncommon cards left for now", screen);
        Assert.Equal(left == 0, screen.Contains("StorePlaceholderText: No rare cards left for now"));
        Assert.Equal(left == 0, !screen.Contains("BuyButton: on"));
    }
}
