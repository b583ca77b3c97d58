/*
 * Base component whose virtual select and reset methods do nothing and whose GetCard returns null
 * until a subclass overrides them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardSelector : MonoBehaviour {

    public CardSelectScreenScript.CardFilter filterType;
    public List<CardType> hideTypes;
    public int optionIndex;
    [HideInInspector]
    public List<CardObject> cards;

    public virtual void SelectCard(CardObject card)
    {

    }

    public virtual CardObject GetCard()
    {
        return null;
    }

    public virtual void ResetCard()
    {

    }
}
