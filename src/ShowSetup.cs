/*
 * Opens the week's show for booking: stores the show in the session if needed, then gives each
 * segment the first free display whose class matches its type and hides the rest. Each display
 * reads its segment back from myShows by the week's showID and its own segmentID, so myShows must
 * hold the show at that index. UpdateShowOutput redraws the displays and enables the run button
 * only when no segment is pending; RunShow hands the week to the results panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//the show setup panel: a display for each segment of the week's show, and the run button
public class ShowSetup : MonoBehaviour {

    public WeekItem currentWeek;

    //segment displays of every type; each segment takes a free one of its own type
    public SegmentDisplay[] segmentDisplays;
    public Button runShowButton;

    public int teamFeudTutorialWeek;
    public PopUpMessage tagTeamTutorialMessage;
    public PopUpMessage feudTutorialMessage;
    public PopUpMessage teamFeudUnlockMessage;
    public PopUpMessage feudUnlockMessage;
    public PopUpMessage teamUnlockMessage;

    private List<SegmentDisplay> activeDisplays = new List<SegmentDisplay>();
    //each display's own setup button, put back when it shows another segment
    private Dictionary<SegmentDisplay, string> setupTexts = new Dictionary<SegmentDisplay, string>();
    private Dictionary<SegmentDisplay, ColorBlock> setupColors = new Dictionary<SegmentDisplay, ColorBlock>();

    public void OpenShowSetupPanel(WeekItem week)
    {
        currentWeek = week;
        ShowObject show = week.GetShow();
        // adds the show only while myShows has no entry at showID, so reopening the week adds
        // nothing.
        if (week.showID >= GamePlaySession.instance.myShows.Count)
        {
            GamePlaySession.instance.myShows.Add(show);
        }

        activeDisplays.Clear();
        foreach (SegmentDisplay display in segmentDisplays)
        {
            display.gameObject.SetActive(false);
        }
        for (int s = 0; s < show.segments.Length; s++)
        {
            foreach (SegmentDisplay display in segmentDisplays)
            {
                // GetType is an exact match, so a SkitSegmentDisplay never takes a mic spot
                // segment though it derives from MicSpotSegmentDisplay; a segment with no free
                // display of its type gets none.
                if (!activeDisplays.Contains(display) && display.GetType() == GetDisplayType(show.segments[s].segmentType))
                {
                    display.showSetup = this;
                    display.segmentID = s;
                    // the button's text and colors are recorded on a display's first use and
                    // restored on each open, so a change made for one segment does not carry to
                    // the next.
                    if (!setupTexts.ContainsKey(display))
                    {
                        setupTexts[display] = display.setupButtonText.text;
                        setupColors[display] = display.setupButton.colors;
                    }
                    display.setupButtonText.text = setupTexts[display];
                    display.setupButton.colors = setupColors[display];
                    display.gameObject.SetActive(true);
                    activeDisplays.Add(display);
                    break;
                }
            }
        }

        UpdateShowOutput();
        if (ScreenHandler.current != null)
        {
            ScreenHandler.current.OpenPanel(GetComponent<Animator>());
        }
    }

    System.Type GetDisplayType(SegmentObject.SegmentType type)
    {
        switch (type)
        {
            case SegmentObject.SegmentType.WRESTLING_MATCH:
                return typeof(MatchSegmentDisplay);
            case SegmentObject.SegmentType.TAG_MATCH:
                return typeof(TagMatchSegmentDisplay);
            case SegmentObject.SegmentType.MIC_SPOT:
                return typeof(MicSpotSegmentDisplay);
            // any type not listed above, which here is SKIT, maps to SkitSegmentDisplay.
            default:
                return typeof(SkitSegmentDisplay);
        }
    }

    public void ReturnToPanel()
    {
        UpdateShowOutput();
    }

    //refreshes the segments; the show can run once no segment is pending
    public void UpdateShowOutput()
    {
        bool ready = true;
        foreach (SegmentDisplay display in activeDisplays)
        {
            display.ShowSegment();
            // the pending flag is read from the session's copy in myShows, where the setup screens
            // edit it.
            if (GamePlaySession.instance.myShows[currentWeek.showID].segments[display.segmentID].isPendingSetup)
            {
                ready = false;
            }
        }
        // with no active displays the loop does nothing and the button is enabled.
        runShowButton.interactable = ready;
    }

    //runs the show and opens its results
    public void RunShow()
    {
        // SetResultsData runs before the panel opens, so the show is already finished and paid
        // when it appears.
        Animator resultsPanel = GameObject.Find("UIManager").GetComponent<UIManagerScript>().ShowResultsScreen;
        ShowResults results = resultsPanel.GetComponent<ShowResults>();
        results.SetResultsData(currentWeek);
        results.oldResult = false;
        GameObject.Find("UIManager").GetComponent<UIManagerScript>().PlayerHUD.SetActive(false);
        ScreenHandler.current.OpenPanel(resultsPanel);
    }
}
