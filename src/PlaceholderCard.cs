/*
 * Holds one message per rarity tier and the Text used to display one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceholderCard : MonoBehaviour {
	public string commonMessage;
	public string uncommonMessage;
	public string rareMessage;
	public Text messageText;
}
