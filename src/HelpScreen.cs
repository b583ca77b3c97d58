/*
 * Help screen buttons. Back returns to the calendar and home calls the UI manager's home action,
 * each looking up the UI manager by name on every press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class HelpScreen : MonoBehaviour{
	
	GameObject UIManager;
	GameObject playerHUD;
	
	public void CloseBack(){
		UIManager = GameObject.Find("UIManager");
		UIManager.GetComponent<UIManagerScript>().GoToCalendar();
	}
	
	public void CloseHome(){
		UIManager = GameObject.Find("UIManager");
		UIManager.GetComponent<UIManagerScript>().HomeButton();
	}
}
