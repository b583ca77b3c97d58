/*
 * Runs the card store. It builds a library of purchasable cards from the game database and rolls
 * three cards onto the shelf held in the shared game session. The player can buy those cards,
 * refresh the shelf for a token, trade tokens for cash, or buy tokens through in-app purchase.
 * Update drives most of this each frame: it builds the library on first use, redraws the wallet
 * when cash or tokens change, and runs the tutorial gating and the twelve-hour shelf timer while
 * this panel is on screen. RollForCard relies on the has-rarity flags, which SelectNewCards resets
 * before each set of three rolls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class StorePage : MonoBehaviour {

	public StoreScreenScript storeCardScreen;
	public GameObject[] storePageObjects;
	public string[] storePageNames;
	public string[] storeTapPrompts;

	public GameObject walletObject;
	public GameObject purchasedOverlay;
	public GameObject noCardsMessage;
	public Text noCardsTimer;

	public GameObject boughtAllCards;
	
	public Text refreshTimer;

	public GameObject cardBuyConfirm;
	public GameObject tradeConfirm;
	public GameObject refreshConfirm;
	
	[HideInInspector]
	public int currentPage;
	
	/// <summary>
	/// Wallet values last shown. Update compares them with the session's cash and tokens so the
	/// wallet is redrawn only when one of them changes.
	/// </summary>
	private int lastCash;
	private int lastTokens;
	
	public Text pageNameText;
	public Text pageTapText;

	public GameObject notEnoughString;

	public Button[] nonTutorialButtons;
	public Button refreshButton;

	public PopUpMessage tutorialPopUp;
	public int[] tutorialCardIDs;

	private Animator thisPanel;

	private List<StoreCard> storeLibrary = new List<StoreCard>();
	
	/// <summary>
	/// Rarities already placed on the shelf during the current set of three rolls. SelectNewCards
	/// clears them and RollForCard sets them at the end of each roll.
	/// </summary>
	private bool hasRare;
	private bool hasUncommon;
	private bool hasCommon;

	/// <summary>
	/// Library cards of each rarity that the player neither owns nor has on the shelf, recomputed
	/// by CountCards.
	/// </summary>
	private int commonCardCount;
	private int uncommonCardCount;
	private int rareCardCount;

	/// <summary>
	/// The same counts restricted to wrestler cards whose version is not foil. When one is zero,
	/// RollForCard allows foils for that rarity.
	/// </summary>
	private int commonNonFoilCardCount;
	private int uncommonNonFoilCardCount;
	private int rareNonFoilCardCount;

	/// <summary>
	/// Makes CheckTutorials sort and show the tutorial shelf only on its first pass.
	/// </summary>
	private bool firstEntryDone;

	// Use this for initialization
	void Awake () {

		// The nearest Animator up the hierarchy stands for this store panel. Update compares it
		// with the screen handler's current panel.
		thisPanel = GetComponentInParent<Animator>();

		// Every page starts hidden, and only the current page is shown again at the end of Awake.
		foreach (GameObject page in storePageObjects){
			page.SetActive(false);
		}

		Debug.Log("Initializing the store!");
		//IAP
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		IAP.init(publicKey);

		var tokenIDs = new string[]{"com.cc.mania.token1", "com.cc.mania.token5", "com.cc.mania.token11"};

		// Both product ID arrays go to the product request. Its callback only logs the list it
		// receives.
		var generic_Product_List = new string[]{
			"com.BradeTec.mania.1token",
			"com.BradeTec.mania.5token",
			"com.BradeTec.mania.11token"
		};

		// request our product list so we can show prices before making a purchase
		IAP.requestProductData(generic_Product_List, tokenIDs, (List<IAPProduct> productList) =>
		        {
			Debug.Log("Product list received");
			Prime31.Utils.logObject(productList);
		});

		// Guarded so that an empty page array leaves nothing to activate.
		if (currentPage < storePageObjects.Length){
			storePageObjects[currentPage].SetActive(true);
		}
	}
	
	/// <summary>
	/// Sorts the shelf by card name, the same order SelectNewCards leaves, then redraws the card at
	/// the viewer's current index.
	/// </summary>
	public void RefreshCardDisplay(){
		GamePlaySession.instance.storeCards.Sort(
			delegate(CardObject x, CardObject y)
		    {
			return string.Compare(x.name, y.name);
		}
		);
		storeCardScreen.ShowCurrentCard();
	}
	
	/// <summary>
	/// Wrestler cards all enter the library with their own trimmed rarity. Match, mic spot and skit
	/// cards enter as Common only when they cost cash or tokens, and flavor cards only when their
	/// requirement text reads "Sold in Shop". Calling this again appends the same cards a second
	/// time, so CheckCardLibrary calls it only while the library is empty.
	/// </summary>
	public void GenerateStoreLibrary(){
		Debug.Log("Generating store library!");

		GameSetupItems DataBase = GameObject.Find("UIManager").GetComponent<GameSetupItems>();
		
		//For wrestler cards
		foreach (WrestlerCardObject card in DataBase.wrestlers.cardArray) {
			StoreCard newCard = new StoreCard();
			// Trimmed because CountCards and RollForCard match rarity against the exact strings
			// Common, Uncommon and Rare; any other value is never counted or rolled.
			newCard.rarity = card.rarity.Trim();
			newCard.card = card;
			Debug.LogWarning(card.CardNumber);
			storeLibrary.Add(newCard);
		}
		//For Match Cards
		foreach (MatchCardObject card in DataBase.matches.cardArray){
			if (card.cashCost > 0 || card.tokenCost > 0) {
				StoreCard newCard = new StoreCard();
				newCard.rarity = "Common";
				newCard.card = card;
				storeLibrary.Add(newCard);
			}
		}
		foreach (MicSpotCardObject card in DataBase.micSpots.cardArray){
			if (card.cashCost > 0 || card.tokenCost > 0) {
				StoreCard newCard = new StoreCard();
				newCard.rarity = "Common";
				newCard.card = card;
				storeLibrary.Add(newCard);
			}
		}
		
		foreach (SkitCardObject card in DataBase.skits.cardArray){
			if (card.cashCost > 0 || card.tokenCost > 0) {
				StoreCard newCard = new StoreCard();
				newCard.rarity = "Common";
				newCard.card = card;
				storeLibrary.Add(newCard);
			}
		}
		
		foreach (FlavorCardObject card in DataBase.flavors.cardArray){
			if (card.requirements.Trim() == "Sold in Shop") {
				StoreCard newCard = new StoreCard();
				newCard.rarity = "Common";
				newCard.card = card;
				storeLibrary.Add(newCard);
			}
		}
	}
	
	/// <summary>
	/// Builds the library and its counts when first needed. Update calls this every frame.
	/// </summary>
	public void CheckCardLibrary(){
		if (storeLibrary.Count == 0){
			GenerateStoreLibrary();
		    CountCards();
		}
	}
	
	// Update is called once per frame
	void Update () {
		CheckCardLibrary();
		
		//Check to see if the wallet amount needs to be updated
		if (GamePlaySession.instance.myCash != lastCash || GamePlaySession.instance.myTokens != lastTokens){
			UpdateWallet();
		}
		
		// Tutorial gating and the shelf timer run only while this store panel is the one on
		// screen.
		if (ScreenHandler.current != null && ScreenHandler.current.GetCurrentPanel() == thisPanel){
			CheckTutorials();
			UpdateTimer();
		}

		// Page 0 is the card shelf. Other pages hide the shelf overlays and enable refreshing only
		// while some unowned card is left to roll.
		if (currentPage == 0){
			bool allPurchased = true;
			// The shelf counts as sold out when every unbought slot holds a Placeholder. For
			// example, [bought, Placeholder, bought] shows the no-cards message.
			for (int i = 0; i < GamePlaySession.instance.storePurchases.Length; i++){
				bool purchased = GamePlaySession.instance.storePurchases[i];
				if (!purchased){
					CardObject card = GamePlaySession.instance.storeCards[i];
					if (card.name != "Placeholder"){
						allPurchased = false;
					}
				}
			}
			// The length check keeps the purchased overlay hidden when the viewer's index has no
			// entry in the purchase array.
			if (GamePlaySession.instance.storePurchases.Length > storeCardScreen.currentCardIndex){
				if (GamePlaySession.instance.storePurchases[storeCardScreen.currentCardIndex]){
					purchasedOverlay.SetActive(true);
				} else {
					purchasedOverlay.SetActive(false);
				}
			} else {
				purchasedOverlay.SetActive(false);
			}
			if (allPurchased){
				noCardsMessage.SetActive(true);
				purchasedOverlay.SetActive(false);
			} else {
				noCardsMessage.SetActive(false);
			}
			
			// No rarity has any card left in the library, so the bought-everything notice shows.
			if (commonCardCount == 0 && uncommonCardCount == 0 && rareCardCount == 0){
				boughtAllCards.SetActive(true);
			}
		} else {
			noCardsMessage.SetActive(false);
			purchasedOverlay.SetActive(false);
			boughtAllCards.SetActive(false);
			if (!(commonCardCount == 0 && uncommonCardCount == 0 && rareCardCount == 0)){
				refreshButton.interactable = true;
			} else {
				refreshButton.interactable = false;
			}
		}
	}
	
	/// <summary>
	/// Counts down twelve hours from the last shelf refresh. Example: a refresh 3 h 20 min ago
	/// leaves 8:40:00, shown as 08:40:00 in refreshTimer and as "8 hours and 40 minutes" in
	/// noCardsTimer. With under a minute left, refreshTimer shows only seconds.
	/// </summary>
	public void UpdateTimer(){
		DateTime now = DateTime.Now;
		DateTime lastRefresh = GamePlaySession.instance.lastShopRefresh;
		TimeSpan timeDifference = TimeSpan.FromDays(0.5) - (now - lastRefresh);
	
		//Reroll shop cards if more than 12 hours pass!
		if (GamePlaySession.instance.lastShopRefresh <= now.AddDays(-0.5)){
			SelectNewCards();
		} else {
			if (!GamePlaySession.instance.firstShopCards){
				SelectNewCards();
			}
		}
		
		if (refreshTimer != null){
			string timerString = string.Empty;
			if (timeDifference.Hours > 0){
				timerString += timeDifference.Hours.ToString("00") + ":";
			}
			if (timeDifference.Hours > 0 || timeDifference.Minutes > 0){
				timerString += timeDifference.Minutes.ToString("00") + ":";
			}
			timerString += timeDifference.Seconds.ToString("00");
			refreshTimer.text = timerString;
		}
		
		if (noCardsTimer != null){
			string timerString = string.Empty;
			if (timeDifference.Hours > 0){
				timerString += timeDifference.Hours.ToString() + (timeDifference.Hours > 1 ? " hours and " : " hour and ");
			}
			if (timeDifference.Minutes > 0){
				timerString += timeDifference.Minutes.ToString() + (timeDifference.Minutes > 1 ? " minutes" : " minute");
			}
			noCardsTimer.text = timerString;
		}
	}
	
	/// <summary>
	/// The tutorial state means tutorial mode with the store tutorial not cleared and not new game
	/// plus; it locks the non-tutorial buttons. Within it, once two shelf cards are bought the
	/// refresh tutorial opens a single time. After that, every pass keeps the store on page 1 until
	/// RefreshStore clears the tutorial.
	/// </summary>
	public void CheckTutorials(){
		foreach (Button button in nonTutorialButtons){
			if (GamePlaySession.instance.inTutorialMode && !GamePlaySession.instance.storeTutorialClear && !GamePlaySession.instance.newGamePlus){
				button.interactable = false;
			} else {
				button.interactable = true;
			}
		}
		
		if (GamePlaySession.instance.inTutorialMode && !GamePlaySession.instance.storeTutorialClear && !GamePlaySession.instance.newGamePlus){
			if (!GamePlaySession.instance.storeRefreshTutorialClear && GamePlaySession.instance.storeCardsBought >= 2){
				OpenShopTutorial();
				GamePlaySession.instance.storeRefreshTutorialClear = true;
			} else {
				if (GamePlaySession.instance.storeRefreshTutorialClear){
					SwitchStorePage(1);
				} else {
					if (!firstEntryDone){
						RefreshCardDisplay();
						firstEntryDone = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// BroadcastMessage calls ShowMyCash and ShowMyTokens on components of the wallet object and
	/// its children. The last values are stored even without a wallet object, so Update stops
	/// calling this until something changes.
	/// </summary>
	public void UpdateWallet(){
		if (walletObject != null){
			walletObject.BroadcastMessage("ShowMyCash");
			walletObject.BroadcastMessage("ShowMyTokens");
		}
		
		lastCash = GamePlaySession.instance.myCash;
		lastTokens = GamePlaySession.instance.myTokens;
	}
	
	/// <summary>
	/// A negative page means advance by one, and any result past the last page wraps to 0. Example
	/// with 3 pages while on page 2: -1 gives 3, which wraps to 0.
	/// </summary>
	public void SwitchStorePage(int newPage){
		if (storePageObjects.Length != 0){
			int nextPage = currentPage + 1;
			if (newPage >= 0){
				nextPage = newPage;
			}
			if (nextPage >= storePageObjects.Length){
				nextPage = 0;
			}
			
			storePageObjects[currentPage].SetActive(false);
			storePageObjects[nextPage].SetActive(true);
			currentPage = nextPage;
			
			SetPageTitle();
		}
	}
	
	public void SetPageTitle(){
		if (currentPage < storePageNames.Length){
			if (pageNameText != null){
				pageNameText.text = storePageNames[currentPage];
			}
			if (pageTapText != null){
				// storeTapPrompts is indexed with the same page number, so it needs at least as
				// many entries as storePageNames.
				pageTapText.text = storeTapPrompts[currentPage];
			}
		}
	}
	
	public void SelectNewCards() {
		Debug.Log("Selecting new shop cards!");
		// Stamped first so that UpdateTimer's twelve-hour check restarts from now.
		GamePlaySession.instance.lastShopRefresh = DateTime.Now;

		GameSetupItems DataBase = GameObject.Find("UIManager").GetComponent<GameSetupItems>();
		
		// The tutorial shelf is the fixed tutorialCardIDs set, cloned from the database, and is
		// filled only while firstShopCards is unset.
		if (GamePlaySession.instance.inTutorialMode && !GamePlaySession.instance.storeTutorialClear && !GamePlaySession.instance.newGamePlus) {
			if (!GamePlaySession.instance.firstShopCards){
				GamePlaySession.instance.storeCards.Clear();
				foreach (int id in tutorialCardIDs){
					GamePlaySession.instance.storeCards.Add(DataBase.GetCard(id).Clone());
				}
				GamePlaySession.instance.firstShopCards = true;
			}
		}
		else
		{
			// These flags must be cleared before rolling, because RollForCard uses them to tell
			// which rarities are already on this shelf.
			hasRare = false;
			hasUncommon = false;
			hasCommon = false;
			GamePlaySession.instance.storeCards.Clear();
			// One purchase flag per slot, matching the three rolls below.
			GamePlaySession.instance.storePurchases = new bool[3];
			
			// Rolled one after another because each roll excludes the cards already on the shelf
			// and reads the shelf count.
			GamePlaySession.instance.storeCards.Add(RollForCard());
			GamePlaySession.instance.storeCards.Add(RollForCard());
			GamePlaySession.instance.storeCards.Add(RollForCard());


			if (!GamePlaySession.instance.firstShopCards){
				GamePlaySession.instance.firstShopCards = true;
			}
		}
		
		// Sorting happens after storePurchases is reset, so purchase flags refer to slots in the
		// sorted order.
		GamePlaySession.instance.storeCards.Sort(
			delegate(CardObject x, CardObject y)
		    {
			return string.Compare(x.name, y.name);
		}
		);

		storeCardScreen.currentCardIndex = 0;
		storeCardScreen.ShowCurrentCard();
	}
	
	/// <summary>
	/// Buys the card at the viewer's index. Both the cash and token costs must be covered,
	/// otherwise the not-enough message flashes for three seconds. A purchase deducts both costs,
	/// adds a clone to the player's cards and marks the slot in storePurchases, which Update reads
	/// for the purchased overlay.
	/// </summary>
	public void BuyCard(){
		storeCardScreen.swipeNode.enabled = true;
		CardObject currentCard = storeCardScreen.GetCurrentCard();
		if (GamePlaySession.instance.myCash < currentCard.cashCost || GamePlaySession.instance.myTokens < currentCard.tokenCost){
			StartCoroutine(FlashMessage(notEnoughString));
		} else {
			GamePlaySession.instance.storeCardsBought++;
			GamePlaySession.instance.myCash -= currentCard.cashCost;
			GamePlaySession.instance.myTokens -= currentCard.tokenCost;
			GamePlaySession.instance.myCards.Add(currentCard.Clone());
			GamePlaySession.instance.storePurchases[storeCardScreen.currentCardIndex] = true;
			storeCardScreen.ShowCurrentCard();
			if (GameObject.Find ("UIManager").GetComponent<UIManagerScript>().sfxEnabled){
				// Plays the AudioSource on this GameObject.
				audio.Play();
			}
		}
	}
	
	public void CountCards(){
		commonCardCount = 0;
		uncommonCardCount = 0;
		rareCardCount = 0;
		
		commonNonFoilCardCount = 0;
		uncommonNonFoilCardCount = 0;
		rareNonFoilCardCount = 0;
		
		//Figure out what's left
		foreach (StoreCard SC in storeLibrary){
			bool availability = true;

			if (GamePlaySession.instance.CheckCard(SC.card.CardNumber) != null){
				availability = false;
			}
			foreach (CardObject storeCard in GamePlaySession.instance.storeCards){
				if (storeCard.CardNumber == SC.card.CardNumber){
					availability = false;
				}
			}

			if (availability){
				switch (SC.rarity) {
				case "Common":
					commonCardCount++;
					if (SC.card.myCardType == CardType.WRESTLER){
						WrestlerCardObject card = (WrestlerCardObject)SC.card;
						if (card.cardVersion.ToUpper() != "FOIL"){
							commonNonFoilCardCount++;
						}
					}
					break;
				case "Uncommon":
					uncommonCardCount++;
					if (SC.card.myCardType == CardType.WRESTLER){
						WrestlerCardObject card = (WrestlerCardObject)SC.card;
						if (card.cardVersion.ToUpper() != "FOIL"){
							uncommonNonFoilCardCount++;
						}
					}
					break;
				case "Rare":
					rareCardCount++;
					if (SC.card.myCardType == CardType.WRESTLER){
						WrestlerCardObject card = (WrestlerCardObject)SC.card;
						if (card.cardVersion.ToUpper() != "FOIL"){
							rareNonFoilCardCount++;
						}
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Picks a rarity, then a random available card of that rarity. Random.Range(1, 20) yields 1 to
	/// 19, so while cards remain the base odds are Rare on 1 (1 in 19), Uncommon on 2 to 4 (3 in
	/// 19) and Common on 5 to 19 (15 in 19). A rejected rarity causes a reroll.
	/// </summary>
	public CardObject RollForCard(){
		
		CountCards();
		
		string rarity = string.Empty;
		bool rarityFound = true;
		do {
			rarityFound = true;

			int gamble = UnityEngine.Random.Range(1, 20);
		
			// With nothing left to roll, the rarity goes to one not yet on this shelf, so
			// Placeholder slots still cover different rarities. For example, with Common and
			// Uncommon already placed, the third slot becomes Rare.
			if (commonCardCount == 0 && uncommonCardCount == 0 && rareCardCount == 0){
				if (hasCommon && hasUncommon){
					rarity = "Rare";
				} else {
					if (hasCommon && hasRare){
						rarity = "Uncommon";
					} else {
						if (hasUncommon && hasRare){
							rarity = "Common";
						} else {
							if (hasRare){
								if (gamble <= 10){
									rarity = "Common";
								} else {
									rarity = "Uncommon";
								}
							} else {
								if (hasUncommon){
									if (gamble <= 10){
										rarity = "Common";
									} else {
										rarity = "Rare";
									}
								} else {
									if (gamble <= 10){
										rarity = "Uncommon";
									} else {
										rarity = "Rare";
									}
								}
							}
						}
					}
				}
			}else{
				//Rare check
				if (gamble <= 1){
					rarity = "Rare";
					// When no rares are left but one is already on the shelf, reroll while the
					// shelf has fewer than two cards, or afterwards while uncommons are still
					// available.
					if (rareCardCount == 0 && hasRare){
						if (GamePlaySession.instance.storeCards.Count < 2){
							//Keep searching for a second highest rarity
							rarityFound = false;
						} else {
							if (uncommonCardCount > 0){
								//Already have some rare, see if you can level up to uncommon
								rarityFound = false;
							}
						}
					}
				} else {
					//Uncommon Check
					if (gamble <= 4){
						rarity = "Uncommon";
						if (uncommonCardCount == 0 && hasUncommon){
							if (GamePlaySession.instance.storeCards.Count < 2){
								//Keep searching for a second highest rarity
								rarityFound = false;
							} else {
								if (rareCardCount > 0){
									rarityFound = false;
								}
							}
						}
					} else {
						//common check
						rarity = "Common";
						
						// On the third roll, a shelf with neither an Uncommon nor a Rare rejects
						// Common, so each full shelf gets at least one card above Common.
						if (GamePlaySession.instance.storeCards.Count == 2 && !hasUncommon && !hasRare){
							rarityFound = false;
							//Keep searching for a second highest rarity
						}
						
						// Common is also rejected when commons are used up and one is already on
						// the shelf.
						if (commonCardCount == 0 && hasCommon){
							rarityFound = false;
						}
					}
				}
			}
		} while (!rarityFound);

		// Recorded after the loop so that the next roll for the same shelf sees this rarity.
		switch (rarity){
		case "Common":
			hasCommon = true;
			break;
		case "Uncommon":
			hasUncommon = true;
			break;
		case "Rare":
			hasRare = true;
			break;
		}

		// Random.Range(0, 30) yields 0 to 29, so foil wrestlers become eligible 16 in 30 times for
		// Common, 6 in 30 for Uncommon and 2 in 30 for Rare. Foils are forced on when only foils
		// of that rarity remain.
		bool foilGamble = false;
		switch (rarity){
		case "Common":
			foilGamble = UnityEngine.Random.Range(0, 30) <= 15;
			if (commonNonFoilCardCount == 0){
				foilGamble = true;
			}
			break;
		case "Uncommon":
			foilGamble = UnityEngine.Random.Range(0, 30) <= 5;
			if (uncommonNonFoilCardCount == 0){
				foilGamble = true;
			}
			break;
		case "Rare":
			foilGamble = UnityEngine.Random.Range(0, 30) <= 1;
			if (rareNonFoilCardCount == 0){
				foilGamble = true;
			}
			break;
		}
		//Begin search for card
		List<CardObject> possibleCards = new List<CardObject>();
		foreach (StoreCard SC in storeLibrary){
			
			bool availability = true;
			if (SC.rarity != rarity){
				availability = false;
			}
			if (GamePlaySession.instance.CheckCard(SC.card.CardNumber) != null){
				availability = false;
			}
			foreach (CardObject card in GamePlaySession.instance.storeCards){
				if (card.CardNumber == SC.card.CardNumber){
					availability = false;
				}
			}
			// Foil wrestlers stay out unless the foil gamble passed. Cards that are not wrestlers
			// ignore the foil rule.
			if (SC.card.myCardType == CardType.WRESTLER){
				WrestlerCardObject card = (WrestlerCardObject)SC.card;
				if (card.cardVersion.ToUpper() == "FOIL"){
					if (!foilGamble){
						availability = false;
					}
				}
			}
			if (availability){
				possibleCards.Add(SC.card);
			}
		}

		// With no candidate, a Placeholder with the matching shop rarity type and zero cost is
		// returned. StoreScreenScript draws it as a rarity message, and Update treats it as not
		// for sale.
		CardObject pickedCard = new CardObject();
		if (possibleCards.Count > 0){
			pickedCard = possibleCards[UnityEngine.Random.Range(0, possibleCards.Count)].Clone();
		} else {
			pickedCard.name = "Placeholder";
			switch(rarity){
			case "Common":
				pickedCard.myCardType = CardType.SHOP_COMMON;
				break;
			case "Uncommon":
				pickedCard.myCardType = CardType.SHOP_UNCOMMON;
				break;
			case "Rare":
				pickedCard.myCardType = CardType.SHOP_RARE;
				break;
			}
			pickedCard.cashCost = 0;
			pickedCard.tokenCost = 0;
		}
		return pickedCard;
	}
	
	/// <summary>
	/// Only amounts 1, 5 and 11 map to a product; any other amount starts no purchase. Tokens are
	/// credited inside the purchase callback only on success, after the immediate UpdateWallet has
	/// already run, and Update's change check shows them once they arrive.
	/// </summary>
	public void BuyTokens(int tokenAmount){
		string productID = string.Empty;
		switch (tokenAmount){
		case 1:
			productID = "com.cc.mania.token1";
			break;
		case 5:
			productID = "com.cc.mania.token5";
			break;
		case 11:
			productID = "com.cc.mania.token11";
			break;
		}
		
		if (!string.IsNullOrEmpty(productID)){
			IAP.purchaseConsumableProduct(productID, (bool didSucceed, string error) =>
			                              {
				Debug.Log("purchasing product " + productID + " result: " + didSucceed);
				if (didSucceed){
					Debug.Log("purchased " + tokenAmount + " tokens");
					GamePlaySession.instance.myTokens += tokenAmount;
				} else {
					Debug.Log("purchase error: " + error);
				}
			});
		}
		
		UpdateWallet();
	}
	
	/// <summary>
	/// Converts one token into cashAmount cash. With no tokens, it flashes the not-enough message
	/// instead.
	/// </summary>
	public void TradeTokens(int cashAmount){
		if (GamePlaySession.instance.myTokens >= 1){
			GamePlaySession.instance.myTokens--;
			GamePlaySession.instance.myCash += cashAmount; 
		} else {
			StartCoroutine(FlashMessage(notEnoughString));
		}
	}
	
	/// <summary>
	/// The first refresh while the store tutorial is uncleared marks the tutorial cleared and
	/// rerolls even with zero tokens, taking a token only if one is held. Later refreshes need and
	/// take one token. Both cases then return to page 0.
	/// </summary>
	public void RefreshStore(){
		if (!GamePlaySession.instance.storeTutorialClear){
			GamePlaySession.instance.storeTutorialClear = true; //Can only do this once
			if (GamePlaySession.instance.myTokens >= 1){
				GamePlaySession.instance.myTokens--;
			}
			SelectNewCards();
			SwitchStorePage(0);
		} else {
			if (GamePlaySession.instance.myTokens >= 1){
				GamePlaySession.instance.myTokens--;
				SelectNewCards();
				SwitchStorePage(0);
			} else {
				StartCoroutine(FlashMessage(notEnoughString));
			}
		}
	}
	
	public void CloseStore(){
		GameObject.Find("UIManager").GetComponent<UIManagerScript>().GoToCalendar();
	}
	
	/// <summary>
	/// Shows the object for three seconds and then hides it, running as a coroutine on this
	/// component.
	/// </summary>
	public IEnumerator FlashMessage(UnityEngine.GameObject messageString){
		messageString.SetActive(true);
		yield return new UnityEngine.WaitForSeconds(3);
		messageString.SetActive(false);
	}
	
	/// <summary>
	/// Opens only when the tutorial message has text and the game is not in new game plus, then
	/// moves to page 1. The pop-up is given this panel.
	/// </summary>
	public void OpenShopTutorial(){
		
		if (tutorialPopUp != null){
			if (!string.IsNullOrEmpty(tutorialPopUp.message) && !GamePlaySession.instance.newGamePlus){
				PopUpWindow popUpWindow = GameObject.Find("UIManager").GetComponent<UIManagerScript>().popUpWindow;
				if (popUpWindow != null){
					popUpWindow.OpenPopUpWindow(new PopUpMessage[]{tutorialPopUp}, thisPanel, false);
				}
				SwitchStorePage(1);
			}
		}
	}
}
