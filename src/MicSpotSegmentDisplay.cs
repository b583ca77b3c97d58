/*
 * Draws one mic spot segment's row, taking the title from slot 0 and the wrestlers from slots 1 to
 * 5. OpenSegmentSetup opens the mic spot setup screen and hands this display to it so the chosen
 * cards can be written back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MicSpotSegmentDisplay : SegmentDisplay {

    public Text micSpotName;

    public Text[] wrestlerNames;

    public Image[] wrestlerHeadshots;

    public override void OpenSegmentSetup ()
    {
        base.OpenSegmentSetup();

        UIManager = GameObject.Find("UIManager");
        var SegmentSetupScreen = UIManager.GetComponent<UIManagerScript>().MicSpotSetupScreen;
        MicSpotSegmentSetup segmentSetup = SegmentSetupScreen.gameObject.GetComponent<MicSpotSegmentSetup>();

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
            //Assign Micspot name
            CardObject mainCard = myCurrentSegment.cards[0];
            // With no main card in slot 0, the previous title text stays.
            if (mainCard != null)
            {
                micSpotName.text = mainCard.name;
            }

            //Assign wrestler names
            for (int wrestlerPosition = 1; wrestlerPosition <= 5; wrestlerPosition++)
            {
                // Wrestler slot n maps to array index n-1, so wrestlerNames and wrestlerHeadshots
                // need five entries. An empty slot hides both the name and the headshot's parent.
                if (myCurrentSegment.cards[wrestlerPosition] != null)
                {
                    wrestlerNames[wrestlerPosition-1].gameObject.SetActive(true);
                    wrestlerHeadshots[wrestlerPosition - 1].transform.parent.gameObject.SetActive(true);

                    WrestlerCardObject currentWrestler = (WrestlerCardObject)myCurrentSegment.cards[wrestlerPosition];
                    wrestlerNames[wrestlerPosition-1].text = currentWrestler.name;

                    wrestlerHeadshots[wrestlerPosition - 1].sprite = currentWrestler.headshotImage;
                }
                else
                {
                    wrestlerNames[wrestlerPosition-1].gameObject.SetActive(false);
                    wrestlerHeadshots[wrestlerPosition - 1].transform.parent.gameObject.SetActive(false);
                }
            }
        }
    }
}
