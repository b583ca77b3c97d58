/*
 * Each frame, keeps the card view matched to the store screen's current card and shows that card's
 * cash and token costs. It enables or disables the buy button based on the card's name, the
 * session's per-slot purchase flags and the player's cash and tokens.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCardViewer : MonoBehaviour {
	
	//References to UI Objects
	public StoreScreenScript storeCardScreen;
	public Button cardBuyButton;
	public Text cashText;
	public Text tokenText;
	
	public CardView card;
	
	private void Update()
	{
		if(card != null && card.myCard != null)
		{
			//Check if the card needs updating.
			if( card.myCard.CardNumber != storeCardScreen.GetCurrentCard().CardNumber)
			{
				// The card is compared by CardNumber, so it is replaced only when the store screen
				// has moved to a different card.
				card.myCard = storeCardScreen.GetCurrentCard();
			}
			
			if(cashText != null)
			{
				cashText.text = card.myCard.cashCost.ToString();
			}
			
			if(tokenText != null)
			{
				tokenText.text = card.myCard.tokenCost.ToString();
			}
				
			//Check if the card is a placeholder.
			if(card.myCard.name == "Placeholder")
			{
				cardBuyButton.interactable = false;
			}else if(GamePlaySession.instance.storePurchases.Length > storeCardScreen.currentCardIndex)
			{
				// storePurchases is indexed by store slot, and the length check above prevents
				// reading past its end. A slot beyond that end leaves the button enabled without
				// checking funds.
				if(GamePlaySession.instance.storePurchases[storeCardScreen.currentCardIndex])
				{
					cardBuyButton.interactable = false;
				}else if(GamePlaySession.instance.myCash < card.myCard.cashCost || GamePlaySession.instance.myTokens < card.myCard.tokenCost)
				{
					cardBuyButton.interactable = false;
				}else{
					cardBuyButton.interactable = true;
				}
			}else{
				cardBuyButton.interactable = true;
			}
		}else{
			if(cashText != null)
			{
				cashText.text = "0";
			}
			
			if(tokenText != null)
			{
				tokenText.text = "0";
			}
				
			cardBuyButton.interactable = false;
		}
	}
}
