/*
 * Handlers for the credits screen's buttons. Both close actions look up the UI manager by name and
 * return to the title screen. The other handlers open the game's and the credited people's web and
 * social pages in the system browser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CreditsScreen : MonoBehaviour{
	
	GameObject UIManager;
	GameObject playerHUD;
	
	public void CloseBack(){
		// The manager is looked up again on every press, so an object with exactly this name must
		// be in the scene whenever a close button is used.
		UIManager = GameObject.Find("UIManager");
		UIManager.GetComponent<UIManagerScript>().GoToTitle();
	}
	
	public void CloseHome(){
		UIManager = GameObject.Find("UIManager");
		UIManager.GetComponent<UIManagerScript>().GoToTitle();
	}
	
	public void OpenGameWebsite(){
		Application.OpenURL("http://game.example/");
	}
	
	public void OpenGameTwitter(){
		Application.OpenURL("https://twitter.com/ExampleGame/");
	}
	
	public void OpenGameFacebook(){
		Application.OpenURL("https://www.facebook.com/ExampleGame");
	}
	
	public void OpenCMTwitter(){
		Application.OpenURL("https://twitter.com/ExampleStudio/");
	}
	
	public void OpenOskTwitter(){
		Application.OpenURL("https://twitter.com/ExampleArtist/");
	}
}
