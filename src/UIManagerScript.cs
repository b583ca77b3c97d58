/*
 * On start, builds a new GamePlaySession and makes it the shared instance, generates its calendar,
 * clones the starting cards, sets starting cash and tokens, assigns the champions and turns on the
 * tutorial, then opens the title panel. The Animator fields name the panels that other scripts
 * open through ScreenHandler.
 */
using UnityEngine;
using System.Collections.Generic;

//on the "UIManager" object: starts the new game and knows the panels
public class UIManagerScript : MonoBehaviour {

	public Animator TitleScreen;
	public CalendarScreen calendarScreen;
	public Animator ShowSetupScreen;
	public Animator MatchSetupScreen;
	public Animator TagMatchSetupScreen;
	public Animator MicSpotSetupScreen;
	public Animator SkitSetupScreen;
	public Animator ShowResultsScreen;
	public Animator NowYouKnowScreen;

	public GameObject PlayerHUD;
	public PopUpWindow popUpWindow;

	public bool sfxEnabled = true;
	public AudioSource buttonSoundSource;

	//makes the new session: calendar, starting cards, cash, tokens and champions, in the tutorial
	void Start () {
		GameSetupItems items = GetComponent<GameSetupItems>();
		GamePlaySession session = new GamePlaySession();
		GamePlaySession.instance = session;
		session.GSI = items;

		session.myCalendar = new CalendarObject().GenerateCalendar();
		session.numberOfYears = session.myCalendar.GetNumberOfYears();

		foreach (int id in items.startingCardIDs) {
			// an ID found in no card set gives null from GetCard, and Clone on it then throws.
			session.myCards.Add(items.GetCard(id).Clone());
		}
		session.myCash = items.startingCash;
		session.myTokens = items.startingTokens;

		// champions are set after the starting cards, so a champion the player already owns is
		// that same card object, not a separate clone.
		session.worldChampion = (WrestlerCardObject)session.GetOwnCardOrClone(items.worldChampionID);
		session.titleChampion = (WrestlerCardObject)session.GetOwnCardOrClone(items.titleChampionID);
		foreach (int id in items.tagChampionIDs) {
			session.tagChampions.Add((WrestlerCardObject)session.GetOwnCardOrClone(id));
		}
		session.inTutorialMode = true;

		GoToTitle();
	}

	public void GoToTitle () {
		if (PlayerHUD != null) {
			PlayerHUD.SetActive(false);
		}
		ScreenHandler.current.OpenPanel(TitleScreen);
	}

	public void HomeButton () {
		GoToTitle();
	}

	public void GoToCalendar () {
		calendarScreen.OpenCalendar();
	}

	public void UpdateHUD () {
		// BroadcastMessage calls ShowMyCash and ShowMyTokens on every script of the HUD and its
		// children that has them.
		PlayerHUD.BroadcastMessage("ShowMyCash");
		PlayerHUD.BroadcastMessage("ShowMyTokens");
	}
}
