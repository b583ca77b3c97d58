/*
 * Builds the calendar panel, the show setup panel and the Now You Know panel, links each
 * component's scene fields to new child objects, and wires buttons to component methods. It reads
 * uiManager and storePanel, so Build must run BuildStore before it. Display builds one segment
 * display with a pending state and a booked state. SpotDisplay adds five wrestler name and
 * headshot slots to that for mic spots and skits.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The calendar, the show setup with its segment displays, and Now You Know.</summary>
public static partial class MainScene
{
    static void BuildCalendar()
    {
        Animator panel = Panel("CalendarPanel");
        CalendarScreen calendar = panel.gameObject.AddComponent<CalendarScreen>();
        // The calendar is registered on the manager and given the manager's object and HUD, so the
        // two can reach each other.
        uiManager.calendarScreen = calendar;
        calendar.UIManager = uiManager.gameObject;
        calendar.playerHUD = uiManager.PlayerHUD;
        calendar.shopScreen = storePanel;
        calendar.completeShowColor = new Color(0.2f, 0.8f, 0.2f);
        calendar.nextShowColor = Color.yellow;
        calendar.lockedShowColor = new Color(0.5f, 0.5f, 0.5f);
        calendar.flavorTutorialWeek = 1;
        calendar.resultTutorialWeek = 2;
        calendar.storeTutorialWeek = 3;
        // The arguments after the text are cash, tokens and card numbers. This message gives card
        // 199 and no cash or tokens.
        calendar.flavorTutorialMessage = Message("Flavor cards add bonuses to your segments. Here is your first one!", 0, 0, 199);
        calendar.resultTutorialMessage = Message("Played weeks keep their results: tap one to see them again.");
        // The first gift gives 300 cash, the second 3 tokens.
        calendar.giftMessages = new[] { Message("The network sends you a bonus!", 300), Message("And some tokens for the shop!", 0, 3) };
        calendar.continueShopTutorialMessage = Message("Finish your shopping: refresh the store for new cards.");

        DatePanel date = Add<DatePanel>(panel.gameObject, "DatePanel");
        date.yearText = Label(date.gameObject, "Year");
        date.monthText = Label(date.gameObject, "Month");
        // The week check is added after the month change, so when the event fires in order, the
        // week buttons are checked against the month just shown.
        Press(date.gameObject, "NextMonth", date.NextMonth).onClick.AddListener(calendar.CheckWeekButtons);
        Press(date.gameObject, "PrevMonth", date.PrevMonth).onClick.AddListener(calendar.CheckWeekButtons);
        calendar.datePanel = date;

        // There are five rows, Week1 to Week5. The array length and the loop bound must agree.
        calendar.weekDisplays = new WeekDisplay[5];
        for (int i = 0; i < 5; i++)
        {
            string name = "Week" + (i + 1);
            // The row's own Image sits next to its children; it is separate from the icon and the
            // rating picture.
            GameObject row = Obj(name, panel.gameObject);
            row.AddComponent<Image>();
            WeekDisplay week = row.AddComponent<WeekDisplay>();
            week.showIcon = Picture(row, name + "Icon");
            week.weekName = Label(row, name + "Name");
            week.showName = Label(row, name + "Show");
            week.showLockStatus = Label(row, name + "Status");
            week.showEarnings = Label(row, name + "Earnings");
            // The star rating sits inside its own box object under the row, for example
            // "Week1RatingBox" holding "Week1Rating".
            week.showRating = Picture(Obj(name + "RatingBox", row), name + "Rating", "stars");
            week.weekButton = Press(row, name + "Button", week.OpenShowSetup);
            calendar.weekDisplays[i] = week;
        }
        // Open captures storePanel as it is now, so storePanel must already exist.
        calendar.shopButton = Press(panel.gameObject, "ShopButton", Open(storePanel));
        Press(panel.gameObject, "CalendarHome", uiManager.HomeButton);

        Animator setupPanel = Panel("ShowSetupPanel");
        uiManager.ShowSetupScreen = setupPanel;
        ShowSetup setup = setupPanel.gameObject.AddComponent<ShowSetup>();
        setup.teamFeudTutorialWeek = 3;
        setup.tagTeamTutorialMessage = Message("Tag team cards make a team stronger. Here is one!");
        setup.feudTutorialMessage = Message("Feud cards heat up a match. Here is one!");
        setup.teamFeudUnlockMessage = Message("New tag team and feud cards unlocked!");
        setup.feudUnlockMessage = Message("A new feud card unlocked!");
        setup.teamUnlockMessage = Message("A new tag team card unlocked!");
        // Five displays, in this order: two singles matches, one tag match, one mic spot and one
        // skit.
        setup.segmentDisplays = new SegmentDisplay[] {
            Display<MatchSegmentDisplay>(setupPanel, "Match1"), Display<MatchSegmentDisplay>(setupPanel, "Match2"),
            Display<TagMatchSegmentDisplay>(setupPanel, "Tag1"),
            SpotDisplay<MicSpotSegmentDisplay>(setupPanel, "Mic1"),
            SpotDisplay<SkitSegmentDisplay>(setupPanel, "Skit1")
        };
        setup.runShowButton = Press(setupPanel.gameObject, "RunShow", setup.RunShow);
        Press(setupPanel.gameObject, "ShowSetupBack", uiManager.GoToCalendar);

        Animator nowYouKnow = Panel("NowYouKnowPanel");
        uiManager.NowYouKnowScreen = nowYouKnow;
        nowYouKnow.gameObject.AddComponent<NowYouKnow>().showTitle = Label(nowYouKnow.gameObject, "NowYouKnowTitle");
        Press(nowYouKnow.gameObject, "NowYouKnowBack", uiManager.GoToCalendar);
    }

    //a segment display: a pending state with the setup button, and a booked state
    static T Display<T>(Animator panel, string name) where T : SegmentDisplay
    {
        // The display root starts inactive. Its names must differ across displays, because
        // FindObject returns the first match.
        GameObject root = Obj(name, panel.gameObject, false);
        T display = root.AddComponent<T>();
        display.pendingState = Obj(name + "Pending", root);
        display.setupButton = Press(display.pendingState, name + "Setup", display.EditSegmentSetup);
        display.setupButtonText = Label(display.pendingState, name + "SetupText", "+Book It!");
        display.activeState = Obj(name + "Booked", root);
        // Tapping the booked state runs the same edit method as the pending setup button, so a
        // booked segment can be edited again.
        display.activeState.AddComponent<Button>().onClick.AddListener(display.EditSegmentSetup);
        display.titleSegmentNormalColor = Color.yellow;
        display.titleSegmentHighlightColor = Color.yellow;
        // All three title colours are yellow, so the title looks the same in every button state.
        display.titleSegmentPressedColor = Color.yellow;
        // Runs after the explicit fields are set. Widgets only fills fields that are still null,
        // so pendingState, activeState and the setup label are kept. Each remaining widget becomes
        // a child of the booked state, named for example "Match1.someField".
        Widgets(display, name, display.activeState);
        return display;
    }

    //mic spots and skits: the card's name and up to five wrestlers, each headshot in its own box
    static T SpotDisplay<T>(Animator panel, string name) where T : MicSpotSegmentDisplay
    {
        // Display runs first, so Widgets has already handled the single fields. The arrays are
        // filled by hand here because Widgets matches only single Text, Image, Graphic and
        // LayoutElement fields.
        T display = Display<T>(panel, name);
        display.wrestlerNames = new Text[5];
        display.wrestlerHeadshots = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            // For "Mic1" this creates "Mic1Name1" to "Mic1Name5", with each headshot inside
            // "Mic1HeadshotBox1" and so on.
            display.wrestlerNames[i] = Label(display.activeState, name + "Name" + (i + 1));
            display.wrestlerHeadshots[i] = Picture(Obj(name + "HeadshotBox" + (i + 1), display.activeState), name + "Headshot" + (i + 1));
        }
        return display;
    }
}
