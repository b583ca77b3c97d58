/*
 * Shows a gift's cash and token amounts. Each text's parent object is activated only when its
 * amount is above zero and hidden otherwise, and a text field left unassigned is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftInfo : MonoBehaviour {

	public Text cashAmount;
	public Text tokenAmount;

	public void ShowGift(GiftObject gift){
		if (gift.cash > 0 && cashAmount != null){
			cashAmount.transform.parent.gameObject.SetActive(true);
			cashAmount.text = gift.cash.ToString(); 
		} else if (cashAmount != null){
			cashAmount.transform.parent.gameObject.SetActive(false);
		}
		
		if (gift.tokens > 0 && tokenAmount != null){
			tokenAmount.transform.parent.gameObject.SetActive(true);
			tokenAmount.text = gift.tokens.ToString();
		} else if (tokenAmount != null){
			tokenAmount.transform.parent.gameObject.SetActive(false);
		}
	}
}
