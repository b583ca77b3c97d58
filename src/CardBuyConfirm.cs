/*
 * Shows a purchase confirmation panel for the card held by a store viewer. The logo slot becomes
 * an Image with the card's logo sprite, or a Text showing the trimmed card name when there is no
 * sprite, and the cash and token costs are written out. Opening the panel disables the store
 * screen's swipe node and closing it re-enables that node, so the two calls are meant to be
 * paired.
 */
using UnityEngine;
using UnityEngine.UI;
public class CardBuyConfirm : MonoBehaviour {

	//Need:
	//Logo
	//Cash cost
	//Token cost
	
	public Graphic cardLogo;
	public Text cashAmount;
	public Text tokenAmount;
	
	public void DisplayConfirmCard(StoreCardViewer cardViewer)
	{
		CardObject myCard = cardViewer.card.myCard;
		
		if(myCard != null)
		{
			//Set Logo
			GameObject myLogoLocation = cardLogo.gameObject;
			if(myCard.logoImage == null)
			{
				// The component is swapped on the same GameObject, and DestroyImmediate removes
				// the Image at once, so the AddComponent call right after it does not collide with
				// the old graphic.
				if(cardLogo.gameObject.GetComponent<Image>()!=null)
				{
					DestroyImmediate(cardLogo.gameObject.GetComponent<Image>());
					myLogoLocation.AddComponent<Text>();
				}
				myLogoLocation.GetComponent<Text>().font = GameObject.Find("UIManager").GetComponent<UIHelper>().gameFont;
				myLogoLocation.GetComponent<Text>().fontSize = 60;
				myLogoLocation.GetComponent<Text>().resizeTextForBestFit = true;
				myLogoLocation.GetComponent<Text>().text = myCard.name.Trim();
				myLogoLocation.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
				
				// cardLogo is repointed at the current component so that the next call tests
				// against, and swaps, the right one.
				cardLogo = myLogoLocation.GetComponent<Text>();
				if(myCard.myCardType == CardType.SPONSOR)
				{
					cardLogo.color = Color.green;
				}else{
					cardLogo.color = Color.white;
				}
			}else{
				if(cardLogo.gameObject.GetComponent<Text>()!=null)
				{
					DestroyImmediate(cardLogo.gameObject.GetComponent<Text>());
					myLogoLocation.gameObject.AddComponent<Image>();
				}
				myLogoLocation.GetComponent<Image>().sprite = myCard.logoImage;
				
				cardLogo = myLogoLocation.GetComponent<Image>();
			}
			
			//Set Costs
			cashAmount.text = myCard.cashCost.ToString();
			tokenAmount.text = myCard.tokenCost.ToString();
			
			gameObject.SetActive(true);
			cardViewer.storeCardScreen.swipeNode.enabled = false;
		}
	}
	
	public void CloseConfirmCard(StoreCardViewer cardViewer)
	{
		gameObject.SetActive(false);
		cardViewer.storeCardScreen.swipeNode.enabled = true;
	}
}
