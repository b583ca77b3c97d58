/*
 * Base for a segment row on the show setup screen. Each method reaches its segment through
 * GamePlaySession.instance.myShows, indexed by the current week's show ID and segmentID.
 * ShowSegment processes card IDs for pending segments, redraws through UpdateSegmentData, and
 * switches between the pending and active objects. SetSegmentData stores the chosen cards and ends
 * the pending state, and EditSegmentSetup opens setup only for segments that are not fixed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SegmentDisplay : MonoBehaviour {

    public ShowSetup showSetup;
    public int segmentID;
    protected GameObject UIManager;

    public Button setupButton;
    public Text setupButtonText;

    public Color titleSegmentNormalColor = Color.white;
    public Color titleSegmentHighlightColor = Color.white;
    public Color titleSegmentPressedColor = Color.white;

    public GameObject pendingState;
    public GameObject activeState;

    public virtual void ShowSegment ()
    {
        // Both state objects are required; without either of them nothing is drawn.
        if (this.pendingState == null || this.activeState == null)
        {
            return;
        }

        SegmentObject myCurrentSegment = GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID];

        if (myCurrentSegment != null)
        {
            if (myCurrentSegment.isPendingSetup)
            {
                // A fixed segment needs no setup, so it leaves the pending state here and is shown
                // active, with its button disabled below.
                if (myCurrentSegment.isFixed)
                {
                    myCurrentSegment.isPendingSetup = false;
                }

                // This still runs for a fixed segment, because the check above used the pending
                // flag as it stood before being cleared.
                GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID].ProcessCardIDs();
            }

            this.UpdateSegmentData();
        }
        else
        {
            return;
        }

        if (myCurrentSegment.isPendingSetup)
        {
            this.pendingState.SetActive(true);
            this.activeState.SetActive(false);
        }
        else
        {
            this.pendingState.SetActive(false);
            this.activeState.SetActive(true);
        }

        Button activeButton = this.activeState.GetComponent<Button>();

        if (activeButton != null)
        {
            if (myCurrentSegment.isFixed)
            {
                activeButton.interactable = false;
            }
            else
            {
                activeButton.interactable = true;
            }
        }
    }

    public virtual void SetSegmentData(CardObject[] cards)
    {
        SegmentObject myCurrentSegment = GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID];
        if (myCurrentSegment != null)
        {
            // Stores the passed array and ends the pending state, so ShowSegment then treats the
            // segment as set up.
            myCurrentSegment.cards = cards;
            myCurrentSegment.isPendingSetup = false;
        }

        this.UpdateSegmentData();
    }

    public virtual void EditSegmentSetup()
    {
        SegmentObject myCurrentSegment = GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID];
        if (myCurrentSegment != null)
        {
            if (!myCurrentSegment.isFixed)
            {
                this.OpenSegmentSetup();
            }
        }
    }

    public virtual void OpenSegmentSetup ()
    {

        // Overrides call this first so the setup screen can find the segment through
        // currentSegment.
        GamePlaySession.instance.currentSegment = GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID];

    }

    /// <summary>
    /// Empty hook that subclasses fill in to redraw from the segment.
    /// </summary>
    public virtual void UpdateSegmentData()
    {
    }
}
