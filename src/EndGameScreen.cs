/*
 * Opens the end-game panel through the screen handler, then, once fadeTime seconds have passed,
 * shows the end-game pop-up leading to the title screen.
 */
using UnityEngine;

public class EndGameScreen : MonoBehaviour {

	public Animator titleScreen;
	public PopUpMessage endGameMessage;
	public GameObject UIManager;

	private float timePassed;
	public float fadeTime = 5.0f;

	// Update is called once per frame
	void Update () {
		// After the timer passes fadeTime this returns early, so ChangeScreen runs once until
		// OpenScreen resets the timer. The timer also counts from zero when the component first
		// updates.
		if (timePassed > fadeTime){
			return;
		}
		timePassed += Time.deltaTime;
		if (timePassed > fadeTime){
			ChangeScreen();
		}
	}

	public void OpenScreen(){
		timePassed = 0.0f;
		if (ScreenHandler.current != null){
			Animator thisPanel = GetComponent<Animator>();
			ScreenHandler.current.OpenPanel(thisPanel);
		}
	}
	
	public void ChangeScreen(){
		PopUpWindow popUpWindow = UIManager.GetComponent<UIManagerScript>().popUpWindow;
		if (popUpWindow != null){
			if (titleScreen != null){
				popUpWindow.OpenPopUpWindow(new PopUpMessage[]{endGameMessage}, titleScreen, false);
			}
		}
	}

}
