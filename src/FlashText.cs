/*
 * While waiting, adds each frame's time and toggles the Text every flashTime seconds; once waiting
 * is false, the Text stays shown.
 */
using UnityEngine;
using UnityEngine.UI;

//blinks the Text beside it while waiting
public class FlashText : MonoBehaviour {

	public bool waiting = true;
	public float flashTime = 0.5f;

	private float timePassed;

	void Update () {
		Text text = GetComponent<Text>();
		if (waiting) {
			timePassed += Time.deltaTime;
			if (timePassed >= flashTime) {
				timePassed = 0.0f;
				text.enabled = !text.enabled;
			}
		} else {
			text.enabled = true;
		}
	}
}
