using UnityEngine;
using UnityEngine.UI;

//the Now You Know panel: the show is only shown, and counts as finished
public class NowYouKnow : MonoBehaviour {

	public Text showTitle;

	public void OpenNowYouKnowPanel (WeekItem week) {
		ShowObject show = week.GetShow();
		if (week.showID >= GamePlaySession.instance.myShows.Count) {
			GamePlaySession.instance.myShows.Add(show);
		}
		showTitle.text = show.displayTitle;
		show.showFinished = true;
		if (ScreenHandler.current != null) {
			ScreenHandler.current.OpenPanel(GetComponent<Animator>());
		}
	}
}
