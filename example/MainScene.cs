/*
 * Builds the whole Main scene. It creates the UIManager and Canvas roots, attaches every panel and
 * widget under them, and activates the two roots only at the end. The static fields canvas,
 * screens and uiManager, plus storePanel, are shared by all the partial builders. Build sets them
 * first, and builders that read another builder's output depend on call order, with the store
 * built before the calendar. BuildSettings fills in the game data: starting resources, show types
 * and their segments, how calendar weeks pick shows, and show icons. The "scene values" helpers
 * make data objects with serialized defaults; the "scene objects" helpers make named GameObjects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Kind = SegmentObject.SegmentType;

/// <summary>
/// The Main scene, built in code as the engine would load it: every object starts inactive, gets
/// its scene values, then is activated so that Awake sees them. Names are unique.
/// </summary>
public static partial class MainScene
{
    /// <summary>
    /// Panel and BuildPopUp parent to canvas, so canvas must be set before any panel is made.
    /// </summary>
    static GameObject canvas;
    static ScreenHandler screens;
    static UIManagerScript uiManager;

    public static void Build()
    {
        GameObject manager = Obj("UIManager", null, false);
        canvas = Obj("Canvas", null, false);
        screens = canvas.AddComponent<ScreenHandler>();
        uiManager = manager.AddComponent<UIManagerScript>();
        // BuildSettings writes to uiManager, so it must come after the component is added.
        BuildSettings(manager);

        uiManager.TitleScreen = Panel("TitlePanel");
        Animator help = Panel("HelpPanel");
        Animator credits = Panel("CreditsPanel");
        Label(uiManager.TitleScreen.gameObject, "Title", "Wrestling Promotion");
        // PlayButton also gets a ButtonSound component next to its click listener.
        Press(uiManager.TitleScreen.gameObject, "PlayButton", () => uiManager.GoToCalendar()).gameObject.AddComponent<ButtonSound>();
        Press(uiManager.TitleScreen.gameObject, "HelpButton", Open(help));
        Press(uiManager.TitleScreen.gameObject, "CreditsButton", Open(credits));

        HelpScreen helpScreen = help.gameObject.AddComponent<HelpScreen>();
        Label(help.gameObject, "HelpText", "Book a show every week, run it, and grow your promotion.");
        Press(help.gameObject, "HelpBack", helpScreen.CloseBack);
        Press(help.gameObject, "HelpHome", helpScreen.CloseHome);

        CreditsScreen creditsScreen = credits.gameObject.AddComponent<CreditsScreen>();
        Label(credits.gameObject, "CreditsText", "Made by the promotion's developers.");
        Press(credits.gameObject, "CreditsBack", creditsScreen.CloseBack);
        Press(credits.gameObject, "CreditsHome", creditsScreen.CloseHome);
        Press(credits.gameObject, "GameWebsite", creditsScreen.OpenGameWebsite);
        Press(credits.gameObject, "GameTwitter", creditsScreen.OpenGameTwitter);
        Press(credits.gameObject, "GameFacebook", creditsScreen.OpenGameFacebook);
        Press(credits.gameObject, "StudioTwitter", creditsScreen.OpenCMTwitter);
        Press(credits.gameObject, "ArtistTwitter", creditsScreen.OpenOskTwitter);

        // The HUD sits under the canvas and starts inactive. PrintScreen finds it by the name
        // "HUD" only while it is active.
        uiManager.PlayerHUD = Obj("HUD", canvas, false);
        Label(uiManager.PlayerHUD, "HUDCash").gameObject.AddComponent<InfoCash>().myType = InfoType.MY_CASH;
        Label(uiManager.PlayerHUD, "HUDTokens").gameObject.AddComponent<InfoCash>().myType = InfoType.MY_TOKENS;

        // Order matters: BuildCalendar reads storePanel, which BuildStore sets.
        BuildStore();
        BuildCalendar();
        BuildSetup();
        BuildResults();
        BuildPopUp();

        Animator endGame = Panel("EndGamePanel");
        EndGameScreen endGameScreen = endGame.gameObject.AddComponent<EndGameScreen>();
        Label(endGame.gameObject, "EndGameText", "The End");
        endGameScreen.titleScreen = uiManager.TitleScreen;
        endGameScreen.UIManager = manager;
        endGameScreen.endGameMessage = Message("Your promotion's story is told. Thanks for playing!");

        // The manager root is activated before the canvas.
        manager.SetActive(true);
        canvas.SetActive(true);
    }

    static void BuildSettings(GameObject manager)
    {
        uiManager.sfxEnabled = true;
        uiManager.buttonSoundSource = Add<AudioSource>(manager, "UISound");
        manager.AddComponent<PlayerConfig>();
        manager.AddComponent<UIHelper>().gameFont = new Font("game font");

        GameSetupItems items = manager.AddComponent<GameSetupItems>();
        items.startingCash = 500;
        items.startingTokens = 2;
        items.startingCardIDs = new[] { 1, 3, 5, 7, 9, 11, 13, 15, 17, 19, 101, 121, 122, 141 };
        items.worldChampionID = 1;
        items.titleChampionID = 3;
        items.tagChampionIDs = new[] { 5, 7 };
        // The ShowTypes indices are used below: 0 to 3 are tutorial weeks, 4 is Now You Know, and
        // 5 to 7 appear only in the week lists. Each segment's card number list is as long as its
        // setup screen's slot count: 6 for a match, 8 for a tag match, 7 for a mic spot or skit.
        items.ShowTypes = new[] {
            Show("Monday Mayhem", "Your First Show", false, 161,
                Locked(Segment(Kind.WRESTLING_MATCH, "Opening Match", 101, 0, 0, 0, 0, 0), 1, "Pick two wrestlers for the opening match."),
                Segment(Kind.TAG_MATCH, "Tag Team Match", 101, 0, 0, 0, 0, 0, 0, 0),
                Fixed(Segment(Kind.MIC_SPOT, "Contract Signing", 122, 3, 9, 13, 0, 0, 0)),
                Segment(Kind.SKIT, "Backstage", 141, 0, 0, 0, 0, 0, 0)),
            Show("Thursday Thunder", "", false, 161,
                Segment(Kind.TAG_MATCH, "Tag Team Match", 101, 0, 0, 0, 0, 0, 0, 0),
                Segment(Kind.SKIT, "Backstage", 0, 0, 0, 0, 0, 0, 0)),
            Show("Saturday Showdown", "Teams and Feuds", false, 163,
                Segment(Kind.MIC_SPOT, "Promo", 0, 0, 0, 0, 0, 0, 0),
                Segment(Kind.SKIT, "Backstage", 0, 0, 0, 0, 0, 0, 0),
                Segment(Kind.WRESTLING_MATCH, "Singles Match", 101, 0, 0, 0, 0, 0),
                Segment(Kind.TAG_MATCH, "Tag Team Match", 101, 0, 0, 0, 0, 0, 0, 0),
                Segment(Kind.WRESTLING_MATCH, "Main Event", 101, 0, 0, 0, 0, 0)),
            Show("Summer Spectacular", "Summer Spectacular", true, 162,
                Title(Segment(Kind.WRESTLING_MATCH, "World Title", 101, 0, 0, 0, 0, 0), SegmentObject.TitleMatchType.WORLD),
                Title(Segment(Kind.TAG_MATCH, "Tag Titles", 101, 0, 0, 0, 0, 0, 0, 0), SegmentObject.TitleMatchType.FULL_TEAM),
                Title(Segment(Kind.WRESTLING_MATCH, "TV Title", 101, 0, 0, 0, 0, 0), SegmentObject.TitleMatchType.CONTINENTAL)),
            Show("Now You Know", "Now You Know: the Month in Review", false, 161),
            Show("Monday Mayhem", "", false, 161,
                Segment(Kind.WRESTLING_MATCH, "Singles Match", 0, 0, 0, 0, 0, 0),
                Segment(Kind.TAG_MATCH, "Tag Team Match", 0, 0, 0, 0, 0, 0, 0, 0),
                Segment(Kind.MIC_SPOT, "Promo", 0, 0, 0, 0, 0, 0, 0),
                Segment(Kind.SKIT, "Backstage", 0, 0, 0, 0, 0, 0, 0)),
            Show("Friday Fury", "", false, 163,
                Segment(Kind.WRESTLING_MATCH, "Singles Match", 0, 0, 0, 0, 0, 0),
                Segment(Kind.MIC_SPOT, "Promo", 0, 0, 0, 0, 0, 0, 0)),
            Show("Fall Brawl", "Fall Brawl", true, 162,
                Title(Segment(Kind.WRESTLING_MATCH, "World Title", 0, 0, 0, 0, 0, 0), SegmentObject.TitleMatchType.WORLD),
                Title(Segment(Kind.TAG_MATCH, "Tag Titles", 0, 0, 0, 0, 0, 0, 0, 0), SegmentObject.TitleMatchType.FULL_TEAM)),
        };
        // Only show 0 gets a pop-up message.
        items.ShowTypes[0].showPopUp = Message("Welcome to your first show! Book every segment, then run the show.");

        CalendarGenerator calendar = manager.AddComponent<CalendarGenerator>();
        calendar.numberOfYears = 2;
        calendar.tutorialWeek1ShowType = 0;
        calendar.tutorialWeek2ShowType = 1;
        calendar.tutorialWeek3ShowType = 2;
        calendar.tutorialWeek4ShowType = 3;
        calendar.nowYouKnowShowType = 4;
        calendar.week1ShowTypes = new[] { 5 };
        calendar.week2ShowTypes = new[] { 6 };
        calendar.week3ShowTypes = new[] { 5, 6 };
        // Each week list holds ShowTypes indices. Week 4 can pick show 3 or show 7.
        calendar.week4ShowTypes = new[] { 3, 7 };

        ShowIcons icons = manager.AddComponent<ShowIcons>();
        icons.defaultIcon = new Sprite("icon weekly");
        icons.p4vIcon = new Sprite("icon P4V");
        // One icon set is made for each show type so the indices line up. Only set 4 gets its own
        // show icon.
        icons.showIconsets = Enumerable.Range(0, items.ShowTypes.Length).Select(i => New<ShowIconset>()).ToArray();
        icons.showIconsets[4].showIcon = new Sprite("icon Now You Know");
    }

    static void BuildPopUp()
    {
        GameObject popUp = Obj("PopUp", canvas, false);
        PopUpWindow window = popUp.AddComponent<PopUpWindow>();
        window.messageText = Label(popUp, "PopUpMessage");
        window.giftInfo = Add<GiftInfo>(popUp, "PopUpGift");
        window.giftInfo.cashAmount = Label(Obj("PopUpGiftCashBox", window.giftInfo.gameObject), "PopUpGiftCash");
        window.giftInfo.tokenAmount = Label(Obj("PopUpGiftTokensBox", window.giftInfo.gameObject), "PopUpGiftTokens");
        // The OK button advances to the next message. The window registers itself on uiManager.
        Press(popUp, "PopUpOK", window.NextMessage);
        uiManager.popUpWindow = window;
    }

    // ---- scene values ----

    static T New<T>() where T : new()
    {
        T value = new T();
        // Defaults are applied right after construction, so the assignments each caller makes
        // afterwards take precedence.
        EngineLoop.SetSerializedDefaults(value);
        return value;
    }

    static PopUpMessage Message(string text, int cash = 0, int tokens = 0, params int[] cardIDs)
    {
        PopUpMessage message = New<PopUpMessage>();
        message.message = text;
        message.gift.cash = cash;
        message.gift.tokens = tokens;
        // With params and no card numbers given, cardIDs is an empty array.
        message.gift.cardIDs = cardIDs;
        return message;
    }

    static ShowObject Show(string name, string title, bool p4v, int venueID, params SegmentObject[] segments)
    {
        ShowObject show = New<ShowObject>();
        show.showName = name;
        show.displayTitle = title;
        show.isP4V = p4v;
        show.venueID = venueID;
        show.segments = segments;
        return show;
    }

    static SegmentObject Segment(Kind type, string title, params int[] cardIDs)
    {
        SegmentObject segment = New<SegmentObject>();
        segment.segmentType = type;
        segment.segmentTitle = title;
        segment.cardIDs = cardIDs;
        // Every segment built here starts as pending setup. Title, Fixed and Locked then add to it
        // in place and return the same object.
        segment.isPendingSetup = true;
        return segment;
    }

    static SegmentObject Title(SegmentObject segment, SegmentObject.TitleMatchType type)
    {
        segment.isTitleMatch = true;
        segment.titleMatchType = type;
        return segment;
    }

    static SegmentObject Fixed(SegmentObject segment)
    {
        segment.isFixed = true;
        return segment;
    }

    static SegmentObject Locked(SegmentObject segment, int option, string popUp)
    {
        // Only the one given option is locked, and its pop-up is built from the given text.
        segment.lockedOptions = new[] { option };
        segment.popupMessage = Message(popUp);
        return segment;
    }

    // ---- scene objects ----

    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The active flag is set before parenting. A child marked active stays inactive in the
        // hierarchy until every parent above it is active.
        go.SetActive(active);
        if (parent != null) { go.transform.parent = parent.transform; }
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        // Objects made through Add are active by default, so they show once their root is
        // activated.
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    static Image Picture(GameObject parent, string name, string sprite = null)
    {
        Image picture = Add<Image>(parent, name);
        // With no name, the sprite stays null, and PrintObject then skips this image.
        if (sprite != null) { picture.sprite = new Sprite(sprite); }
        return picture;
    }

    static Button Press(GameObject parent, string name, UnityAction onClick)
    {
        Button button = Add<Button>(parent, name);
        if (onClick != null) { button.onClick.AddListener(onClick); }
        return button;
    }

    static Animator Panel(string name)
    {
        // Every panel is an inactive child of the canvas with an Animator, which Open and
        // uiManager refer to.
        return Obj(name, canvas, false).AddComponent<Animator>();
    }

    static UnityAction Open(Animator panel)
    {
        // The lambda captures the panel, so each button opens the panel it was made with.
        return () => screens.OpenPanel(panel);
    }

    /// <summary>Gives each empty Text, Image or LayoutElement field of target a child of parent named prefix.field.</summary>
    static void Widgets(Component target, string prefix, GameObject parent)
    {
        // GetFields returns public instance fields. Only fields holding null are considered, and
        // the type must match exactly: a Graphic field gets an Image, while other types stay null.
        // For example, a null Text field named score on "Match1" gets a child label named
        // "Match1.score".
        foreach (FieldInfo field in target.GetType().GetFields().Where(f => f.GetValue(target) == null))
        {
            string name = prefix + "." + field.Name;
            if (field.FieldType == typeof(Text)) { field.SetValue(target, Label(parent, name)); }
            else if (field.FieldType == typeof(Image) || field.FieldType == typeof(Graphic)) { field.SetValue(target, Picture(parent, name)); }
            else if (field.FieldType == typeof(LayoutElement)) { field.SetValue(target, Add<LayoutElement>(parent, name)); }
        }
    }
}
