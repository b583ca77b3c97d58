/*
 * Adds each offered card the player lacks to the session's cards, shows one card view per card,
 * then opens this panel; CloseCardView returns to the panel it was opened from.
 */
using UnityEngine;
using UnityEngine.UI;

//shows the cards that the player has just been given
public class CardSelectScreenScript : MonoBehaviour {

	//the kind of card that a selector offers
	public enum CardFilter { WRESTLER, MATCH, MIC_SPOT, SKIT, FLAVOR }

	public CardView[] cardViews;
	public Text messageText;

	private Animator returnPanel;

	public void OpenCardView (NewCardsObject newCards, Animator newReturnPanel, bool flag) {
		returnPanel = newReturnPanel;
		foreach (CardObject card in newCards.cards) {
			// cards are matched by CardNumber, so a card already owned is shown but not added
			// twice.
			if (GamePlaySession.instance.CheckCard(card.CardNumber) == null) {
				GamePlaySession.instance.myCards.Add(card);
			}
		}
		for (int i = 0; i < cardViews.Length; i++) {
			// views past the card count are hidden; with 2 cards and 4 views, views 2 and 3 are
			// off.
			cardViews[i].gameObject.SetActive(i < newCards.cards.Count);
			if (i < newCards.cards.Count) {
				cardViews[i].ShowCard(newCards.cards[i]);
			}
		}
		messageText.text = newCards.message.message;
		ScreenHandler.current.OpenPanel(GetComponent<Animator>());
	}

	public void CloseCardView () {
		if (returnPanel != null) {
			ScreenHandler.current.OpenPanel(returnPanel);
		}
	}
}
