/*
 * Shows one card of the session's store shelf at a time and moves between the cards on swipes,
 * wrapping at both ends. StorePage sets currentCardIndex and calls ShowCurrentCard after rerolling
 * or buying, and reads the index to decide which slot a purchase marks.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreScreenScript : MonoBehaviour {
	
	public int currentCardIndex = 0;
	public CardView cardViewer;
	public SwipeInteraction swipeNode;
	public PlaceholderCard placeholderCard;

	public void ShowCurrentCard(){
		List<CardObject> storeCards = GamePlaySession.instance.storeCards;
		if (storeCards.Count > 0){
			// Placeholder slots hide the card view and show the placeholder's message for the
			// slot's shop rarity.
			if (storeCards[currentCardIndex].name == "Placeholder"){
				cardViewer.gameObject.SetActive(false);
				placeholderCard.gameObject.SetActive(true);
				switch (storeCards[currentCardIndex].myCardType){
				case CardType.SHOP_COMMON:
					placeholderCard.messageText.text = placeholderCard.commonMessage;
					break;
				case CardType.SHOP_UNCOMMON:
					placeholderCard.messageText.text = placeholderCard.uncommonMessage;
					break;
				case CardType.SHOP_RARE:
					placeholderCard.messageText.text = placeholderCard.rareMessage;
					break;
				}
			} else {
				placeholderCard.gameObject.SetActive(false);
				cardViewer.gameObject.SetActive(true);
				cardViewer.ShowCard(storeCards[currentCardIndex].Clone());
			}
		}
	}
	
	public CardObject GetCurrentCard(){
		return GamePlaySession.instance.storeCards[currentCardIndex];
	}
	
	/// <summary>
	/// Swiping right moves back one card. From index 0 with 3 cards, it wraps to 2.
	/// </summary>
	public void UserSwipeRight(){
		int cardTotal = GamePlaySession.instance.storeCards.Count;
		currentCardIndex--;
		if (currentCardIndex < 0){
			currentCardIndex = cardTotal - 1;
		} else {
			currentCardIndex = currentCardIndex % cardTotal;
		}
		ShowCurrentCard();
	}
	
	public void UserSwipeLeft(){
		int cardTotal = GamePlaySession.instance.storeCards.Count;
		// An empty shelf leaves the index unchanged. Otherwise the index moves forward, and with 3
		// cards index 2 wraps to 0.
		if (cardTotal == 0){
			return;
		}
		currentCardIndex++;
		currentCardIndex = currentCardIndex % cardTotal;
		ShowCurrentCard();
	}
	
	
}
