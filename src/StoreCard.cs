/*
 * Pairs a rarity string with a card and is marked Serializable so Unity can serialize it inside
 * components.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StoreCard  {
	
	public string rarity;
	public CardObject card;
}
