using UnityEngine;

//opens one panel at a time
public class ScreenHandler : MonoBehaviour {

	public static ScreenHandler current;

	private Animator currentPanel;

	void Awake () {
		current = this;
	}

	//shows this panel and hides the one before
	public void OpenPanel (Animator anim) {
		if (currentPanel == anim) {
			return;
		}
		if (currentPanel != null) {
			currentPanel.gameObject.SetActive(false);
		}
		anim.gameObject.SetActive(true);
		currentPanel = anim;
	}

	public Animator GetCurrentPanel () {
		return currentPanel;
	}
}
