using UnityEngine;
using UnityEngine.UI;

//shows messages one after another over the current panel, and gives their gifts
public class PopUpWindow : MonoBehaviour {

	public Text messageText;
	public GiftInfo giftInfo;

	private PopUpMessage[] messages;
	private int currentMessage;
	private Animator returnPanel;

	public void OpenPopUpWindow (PopUpMessage[] newMessages, Animator newReturnPanel, bool flag) {
		messages = newMessages;
		returnPanel = newReturnPanel;
		currentMessage = 0;
		gameObject.SetActive(true);
		ShowMessage();
	}

	//the OK button: the next message, or after the last, the return panel
	public void NextMessage () {
		currentMessage++;
		if (currentMessage < messages.Length) {
			ShowMessage();
		} else {
			gameObject.SetActive(false);
			if (returnPanel != null) {
				ScreenHandler.current.OpenPanel(returnPanel);
			}
		}
	}

	void ShowMessage () {
		PopUpMessage message = messages[currentMessage];
		messageText.text = message.message;

		GiftObject gift = message.gift;
		GamePlaySession.instance.myCash += gift.cash;
		GamePlaySession.instance.myTokens += gift.tokens;
		foreach (int id in gift.cardIDs) {
			if (GamePlaySession.instance.CheckCard(id) == null) {
				GamePlaySession.instance.myCards.Add(GamePlaySession.instance.GSI.GetCard(id).Clone());
			}
		}
		giftInfo.ShowGift(gift);
	}
}
