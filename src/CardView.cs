using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//shows a card's front and the back that matches its type
public class CardView : MonoBehaviour {

	//null until a card is shown
	[System.NonSerialized]
	public CardObject myCard;

	public Image frontImage;
	public List<CardBackType> cardBacks;

	public void ShowCard (CardObject card) {
		myCard = card;
		frontImage.sprite = card.frontImage;
		foreach (CardBackType back in cardBacks) {
			back.backPrefab.gameObject.SetActive(false);
		}
		foreach (CardBackType back in cardBacks) {
			if (back.cardType == card.myCardType) {
				back.backPrefab.gameObject.SetActive(true);
				back.backPrefab.UpdateBackInfo(card);
			}
		}
	}
}
