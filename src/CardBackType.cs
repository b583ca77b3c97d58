/*
 * Pairs a card type with the back prefab used to display it.
 */
using UnityEngine;
using System;

[Serializable]
public class CardBackType {

    public CardType cardType;
    public CardViewBack backPrefab;
}
