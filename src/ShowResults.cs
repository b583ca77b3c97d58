/*
 * For a show not yet finished, works out each segment's results, marks it finished and adds the
 * venue's gross attendance cash to the player's cash. Then fills name, earnings and star fill, and
 * gives mic spot segments result rows in order.
 */
using UnityEngine;
using UnityEngine.UI;

//the results panel: runs a show that is not finished, then shows its results
public class ShowResults : MonoBehaviour {

	public bool oldResult;

	public Text showName;
	public Text showEarnings;
	public Image showRating;
	public MicSpotResultDisplay[] micSpotResults;

	public void SetResultsData (WeekItem week) {
		ShowObject show = week.GetShow();
		// reopening a finished show only redisplays it, without rerunning segments or paying
		// again.
		if (!show.showFinished) {
			foreach (SegmentObject segment in show.segments) {
				segment.GetResults();
			}
			show.showFinished = true;
			show.showResults = true;
			VenueCardObject venue = (VenueCardObject)GamePlaySession.instance.GSI.GetCard(show.venueID);
			show.showEarnings = venue.GetAttendanceResults().cashEarnedGross;
			GamePlaySession.instance.myCash += show.showEarnings;
		}

		showName.text = show.showName;
		showEarnings.text = "$" + show.showEarnings;
		showRating.fillAmount = show.GetStarRating();

		int row = 0;
		foreach (SegmentObject segment in show.segments) {
			if (segment.segmentType == SegmentObject.SegmentType.MIC_SPOT && row < micSpotResults.Length) {
				micSpotResults[row].gameObject.SetActive(true);
				micSpotResults[row].show = show;
				micSpotResults[row].segment = segment;
				micSpotResults[row].UpdateResultData();
				row++;
			}
		}
		// rows past the last mic spot are hidden; mic spots beyond the row count get no row.
		for (; row < micSpotResults.Length; row++) {
			micSpotResults[row].gameObject.SetActive(false);
		}
	}
}
