using UnityEngine;

[System.Serializable]
public class PopUpMessage {

	public string message;
	//given to the player when the message is shown
	public GiftObject gift;
}
