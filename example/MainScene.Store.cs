/*
 * Builds the store panel with three pages (cards, refresh, tokens) and a buy confirmation. It
 * keeps the panel in storePanel for the calendar's shop button. Buying runs in steps: the buy
 * button opens the confirmation for the viewer's card, confirming buys and then closes, and
 * cancelling only closes. CardView builds a card with a front image and a back view for each card
 * type. Back gives each back view its colours and sprites, and Widgets fills in its text and image
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The store with its pages, and the card view with a back for each card type.</summary>
public static partial class MainScene
{
    /// <summary>
    /// Set here and read by BuildCalendar, so BuildStore must run before it.
    /// </summary>
    static Animator storePanel;

    static void BuildStore()
    {
        storePanel = Panel("StorePanel");
        GameObject store = storePanel.gameObject;
        store.AddComponent<AudioSource>();
        StorePage page = store.AddComponent<StorePage>();
        // Page objects, names and prompts are parallel arrays indexed by page, so all three must
        // keep the same length and order.
        page.storePageObjects = new[] { Obj("StoreCardsPage", store), Obj("StoreRefreshPage", store), Obj("StoreTokensPage", store) };
        page.storePageNames = new[] { "New Cards", "Refresh", "Tokens" };
        page.storeTapPrompts = new[] { "Swipe to browse, tap Buy to get a card", "Tap Refresh for new cards", "Buy tokens, or trade one for cash" };
        // The header starts with page 0's name and prompt.
        page.pageNameText = Label(store, "StorePageName", page.storePageNames[0]);
        page.pageTapText = Label(store, "StorePagePrompt", page.storeTapPrompts[0]);
        page.walletObject = Obj("StoreWallet", store);
        Label(page.walletObject, "WalletCash").gameObject.AddComponent<InfoCash>().myType = InfoType.MY_CASH;
        Label(page.walletObject, "WalletTokens").gameObject.AddComponent<InfoCash>().myType = InfoType.MY_TOKENS;
        // The message is kept as a GameObject and hidden until a purchase falls short.
        page.notEnoughString = Label(store, "NotEnoughMessage", "Not enough cash or tokens!").gameObject;
        page.notEnoughString.SetActive(false);
        // Only these two buttons go into the non-tutorial list. The other store buttons are left
        // out of it.
        page.nonTutorialButtons = new[] { Press(store, "NextPage", () => page.SwitchStorePage(-1)), Press(store, "CloseStore", page.CloseStore) };
        page.tutorialPopUp = Message("You can refresh the store for a new set of cards. Try it now!");
        page.tutorialCardIDs = new[] { 102, 230, 123 };

        // Index 0 is the cards page. It holds the StoreScreenScript, the swipe node, the card view
        // and the buy flow.
        GameObject cards = page.storePageObjects[0];
        StoreScreenScript screen = cards.AddComponent<StoreScreenScript>();
        page.storeCardScreen = screen;
        screen.swipeNode = Add<SwipeInteraction>(cards, "StoreSwipe");
        // The swipe node and, further on, the viewer both point back to the same screen.
        screen.swipeNode.storeCardScreen = screen;
        screen.cardViewer = CardView(cards, "StoreCard");
        screen.placeholderCard = Add<PlaceholderCard>(cards, "StorePlaceholder");
        screen.placeholderCard.commonMessage = "No common cards left for now";
        screen.placeholderCard.uncommonMessage = "No uncommon cards left for now";
        screen.placeholderCard.rareMessage = "No rare cards left for now";
        screen.placeholderCard.messageText = Label(screen.placeholderCard.gameObject, "StorePlaceholderText");
        StoreCardViewer viewer = Add<StoreCardViewer>(cards, "StoreCardViewer");
        viewer.storeCardScreen = screen;
        // The viewer shows the same CardView that the screen uses.
        viewer.card = screen.cardViewer;
        viewer.cashText = Label(viewer.gameObject, "StoreCardCash");
        viewer.tokenText = Label(viewer.gameObject, "StoreCardTokens");
        page.purchasedOverlay = Label(cards, "PurchasedOverlay", "PURCHASED").gameObject;
        page.noCardsMessage = Obj("NoCardsMessage", cards);
        Label(page.noCardsMessage, "NoCardsText", "You bought every card on offer. New cards in:");
        page.noCardsTimer = Label(page.noCardsMessage, "NoCardsTimer");
        page.boughtAllCards = Label(cards, "BoughtAllCards", "You own every card the store sells!").gameObject;
        page.boughtAllCards.SetActive(false);

        CardBuyConfirm confirm = Add<CardBuyConfirm>(store, "CardBuyConfirm");
        // The confirmation starts hidden, and the page keeps its object so it can be shown later.
        confirm.gameObject.SetActive(false);
        page.cardBuyConfirm = confirm.gameObject;
        confirm.cardLogo = Picture(confirm.gameObject, "ConfirmLogo");
        confirm.cashAmount = Label(confirm.gameObject, "ConfirmCash");
        confirm.cashAmount.gameObject.AddComponent<InfoCash>().myType = InfoType.CASH_COST;
        confirm.tokenAmount = Label(confirm.gameObject, "ConfirmTokens");
        confirm.tokenAmount.gameObject.AddComponent<InfoCash>().myType = InfoType.TOKENS_COST;
        // Confirming first buys, then closes the confirmation using the same viewer.
        Press(confirm.gameObject, "ConfirmBuy", () => { page.BuyCard(); confirm.CloseConfirmCard(viewer); });
        Press(confirm.gameObject, "ConfirmCancel", () => confirm.CloseConfirmCard(viewer));
        viewer.cardBuyButton = Press(cards, "BuyButton", () => confirm.DisplayConfirmCard(viewer));

        // Index 1 is the refresh page and index 2 the tokens page.
        page.refreshButton = Press(page.storePageObjects[1], "RefreshButton", page.RefreshStore);
        page.refreshTimer = Label(page.storePageObjects[1], "RefreshTimer");
        // The buttons buy 1, 5 or 11 tokens. The trade button passes 100.
        Press(page.storePageObjects[2], "BuyTokens1", () => page.BuyTokens(1));
        Press(page.storePageObjects[2], "BuyTokens5", () => page.BuyTokens(5));
        Press(page.storePageObjects[2], "BuyTokens11", () => page.BuyTokens(11));
        Press(page.storePageObjects[2], "TradeToken", () => page.TradeTokens(100));
    }

    //a card: its front, and a back view for each type over the shared back image
    static CardView CardView(GameObject parent, string name)
    {
        CardView view = Add<CardView>(parent, name);
        view.frontImage = Picture(view.gameObject, name + "Front");
        GameObject back = Obj(name + "Back", view.gameObject);
        back.AddComponent<Image>();
        CardViewBackWrestler wrestler = Back<CardViewBackWrestler>(back, name + "Wrestler");
        // Each chained assignment stores the sprite as the champion sprite and shows it on the
        // belt image. This relies on Back having already filled the image fields through Widgets.
        wrestler.worldBeltImage.sprite = wrestler.worldChampionSprite = new Sprite("world belt");
        wrestler.titleBeltImage.sprite = wrestler.titleChampionSprite = new Sprite("TV belt");
        wrestler.tagBeltImage.sprite = wrestler.tagChampionSprite = new Sprite("tag belt");
        // One flavor back view serves all four flavor types in the list below.
        CardViewBackFlavor flavor = Back<CardViewBackFlavor>(back, name + "Flavor");
        // Nine entries map each card type to a back view. Manager, tag team, feud and sponsor all
        // point to the same flavor view.
        view.cardBacks = new List<CardBackType> {
            BackType(CardType.WRESTLER, wrestler),
            BackType(CardType.MATCH, Back<CardViewBackMatch>(back, name + "Match")),
            BackType(CardType.MIC_SPOT, Back<CardViewBackMicSpot>(back, name + "MicSpot")),
            BackType(CardType.SKIT, Back<CardViewBackSkit>(back, name + "Skit")),
            BackType(CardType.VENUE, Back<CardViewBackVenue>(back, name + "Venue")),
            BackType(CardType.MANAGER, flavor), BackType(CardType.TAG_TEAM, flavor),
            BackType(CardType.FEUD, flavor), BackType(CardType.SPONSOR, flavor)
        };
        return view;
    }

    static T Back<T>(GameObject back, string name) where T : CardViewBack
    {
        T view = Add<T>(back, name);
        // Every back view gets the same colour and sprite values.
        view.goodColor = new Color(0.2f, 0.6f, 1f);
        view.badColor = new Color(0.9f, 0.1f, 0.1f);
        view.regCardBackSprite = new Sprite("card back");
        view.foilCardBackSprite = new Sprite("foil card back");
        // Runs after the sprites are set. Fields still null become children of the back view
        // itself, named for example "StoreCardMatch.someField".
        Widgets(view, name, view.gameObject);
        return view;
    }

    static CardBackType BackType(CardType type, CardViewBack view)
    {
        CardBackType backType = new CardBackType();
        backType.cardType = type;
        backType.backPrefab = view;
        return backType;
    }
}
