using UnityEngine;

/// <summary>
/// Shows a booked skit as a mic spot is shown (the card in slot 0, wrestlers in slots 1 to 5),
/// and opens the skit setup screen.
/// </summary>
public class SkitSegmentDisplay : MicSpotSegmentDisplay {

    public override void OpenSegmentSetup ()
    {
        GamePlaySession.instance.currentSegment = GamePlaySession.instance.myShows[this.showSetup.currentWeek.showID].segments[this.segmentID];

        UIManager = GameObject.Find("UIManager");
        Animator SegmentSetupScreen = UIManager.GetComponent<UIManagerScript>().SkitSetupScreen;
        SkitSegmentSetup segmentSetup = SegmentSetupScreen.gameObject.GetComponent<SkitSegmentSetup>();

        if (ScreenHandler.current != null && SegmentSetupScreen != null)
        {
            ScreenHandler.current.OpenPanel(SegmentSetupScreen);
        }

        segmentSetup.SetData(this);
    }
}
