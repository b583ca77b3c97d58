/*
 * Plays the shared button click sound whenever the Button on this GameObject is clicked, but only
 * while sound effects are on and the UI manager has a button sound source.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

	private UIManagerScript UIManager;
	
	// Use this for initialization
	void Start () {
		UIManager = GameObject.Find("UIManager").GetComponent<UIManagerScript>();
		
		UnityEngine.UI.Button button = gameObject.GetComponent<UnityEngine.UI.Button>();
		button.onClick.AddListener(() => { ClickSound(); });
	}
	
	void ClickSound(){
		if (UIManager.sfxEnabled && UIManager.buttonSoundSource != null)
		{
			UIManager.buttonSoundSource.Play();
		}
	}
}
