/*
 * Draws one match segment's row on the show setup screen and opens the match setup screen for it.
 * Both methods reach the segment through GamePlaySession.instance.myShows, indexed by the current
 * week's show ID and this display's segmentID, so those must be set first. OpenSegmentSetup hands
 * this display to MatchSegmentSetup.SetData so chosen cards can be written back. UpdateSegmentData
 * then redraws the title label, the setup button's title colors, and the two wrestler names and
 * headshots from card slots 2 and 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchSegmentDisplay : SegmentDisplay {

    public Text matchTitle;

    public Text wrestlerName1;
    public Text wrestlerName2;

    public Image wrestlerHeadshot1;
    public Image wrestlerHeadshot2;

    public override void OpenSegmentSetup ()
    {
        // The base call records this segment as GamePlaySession.instance.currentSegment before the
        // setup screen is opened and filled.
        base.OpenSegmentSetup();

        // The manager is looked up by name on each call, so the scene needs an object named
        // exactly "UIManager" carrying a UIManagerScript.
        UIManager = GameObject.Find("UIManager");
        var SegmentSetupScreen = UIManager.GetComponent<UIManagerScript>().MatchSetupScreen;
        MatchSegmentSetup segmentSetup = SegmentSetupScreen.gameObject.GetComponent<MatchSegmentSetup>();

        if (ScreenHandler.current != null && SegmentSetupScreen != null)
        {
            ScreenHandler.current.OpenPanel(SegmentSetupScreen);
        }

        segmentSetup.SetData(this);
    }

    public override void UpdateSegmentData()
    {
        SegmentObject myCurrentSegment = GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID];
        if (myCurrentSegment != null)
        {
            if (myCurrentSegment.isTitleMatch)
            {
                //Update button
                if (setupButton != null && setupButtonText != null)
                {
                    // ColorBlock is a struct, so the edited copy only takes effect when assigned
                    // back to setupButton.colors. That happens only for the two title types below;
                    // any other type leaves both the colors and the label unchanged.
                    ColorBlock colorBlock = setupButton.colors;

                    colorBlock.normalColor = titleSegmentNormalColor;
                    colorBlock.highlightedColor = titleSegmentHighlightColor;
                    colorBlock.pressedColor = titleSegmentPressedColor;

                    switch (myCurrentSegment.titleMatchType)
                    {
                        case SegmentObject.TitleMatchType.CONTINENTAL:
                            setupButton.colors = colorBlock;
                            setupButtonText.text = "+TV Title Match!";
                            break;

                        case SegmentObject.TitleMatchType.WORLD:
                            setupButton.colors = colorBlock;
                            setupButtonText.text = "+World Title Match!";
                            break;
                    }
                }
            }
            if (myCurrentSegment.cards != null)
            {
                if (matchTitle != null)
                {
                    //Set Match Title Text if Title
                    if (myCurrentSegment.isTitleMatch)
                    {
                        switch (myCurrentSegment.titleMatchType)
                        {
                            case SegmentObject.TitleMatchType.CONTINENTAL:
                                matchTitle.text = "TV Title Match";
                                break;

                            case SegmentObject.TitleMatchType.WORLD:
                                matchTitle.text = "World Title Match";
                                break;
                        }
                    }
                    else
                    {
                        matchTitle.text = "Match";
                    }
                }

                // Slots 2 and 4 are the two wrestler slots that MatchSegmentSetup.CheckReady
                // requires; an empty slot leaves that side's earlier name and headshot in place.
                CardObject wrestler1 = myCurrentSegment.cards[2];
                CardObject wrestler2 = myCurrentSegment.cards[4];

                if (wrestler1 != null)
                {
                    wrestlerName1.text = wrestler1.name;
                    // The headshot comes from the session's lookup by CardNumber rather than from
                    // the slot's own card object.
                    wrestlerHeadshot1.sprite = GamePlaySession.instance.CheckCard(wrestler1.CardNumber).headshotImage;
                }
                if (wrestler2 != null)
                {
                    wrestlerName2.text = wrestler2.name;
                    wrestlerHeadshot2.sprite = GamePlaySession.instance.CheckCard(wrestler2.CardNumber).headshotImage;
                }
            }
        }
    }
}
