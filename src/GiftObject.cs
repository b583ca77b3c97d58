/*
 * Serializable data for a gift: cash and token amounts, a card message and an array of card IDs.
 */
using UnityEngine;

[System.Serializable]
public class GiftObject {

	public int cash;
	public int tokens;
	public string cardMessage;
	public int[] cardIDs;
}
