/*
 * Applies match rules to the setup screen's card slots. Slot 0 and wrestler slots 2 and 4 must be
 * filled, and flavor slots 1, 3 and 5 are enabled only when some offered flavor card fits. Title
 * matches seat the champion in slot 2, and a Manager flavor in slot 3 or 5 must share the
 * alignment of the wrestler in the slot just before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MatchSegmentSetup : SegmentSetup
{
    /// <summary>
    /// Flavor slots are optional; the result is false as soon as any of slots 0, 2 or 4 is empty.
    /// </summary>
    public override bool CheckReady()
    {
        bool isReadyCheck = true;

        if (cards[0] == null)
        {
            isReadyCheck = false;
        }
        if (cards[2] == null)
        {
            isReadyCheck = false;
        }
        if (cards[4] == null)
        {
            isReadyCheck = false;
        }

        return isReadyCheck;
    }

    public override void SetFlavorButtons (List<FlavorCardObject> flavors)
    {
        // Each listed flavor button is enabled when at least one offered card passes
        // CheckCardPlayable against that slot's selector; an empty list disables all three.
        int[] optionArray = { 1, 3, 5 };

        foreach (int optionNumber in optionArray)
        {
            Button optionButton = optionButtons[optionNumber].GetComponentInChildren<Button>();
            
            if (optionButton != null)
            {
                bool canBeInserted = false;

                CardSelector selector = selectors[optionNumber];

                foreach (FlavorCardObject card in flavors)
                {
                    if (CheckCardPlayable(card, selector))
                    {
                        canBeInserted = true;
                    }
                }

                if (canBeInserted)
                {
                    optionButton.interactable = true;
                }
                else
                {
                    optionButton.interactable = false;
                }
            }
        }
    }

    public override void SetTitleCards (SegmentObject segment)
    {
        // Non-title matches keep whatever is in slot 2, and title types other than the two below
        // leave it unchanged as well.
        if (!segment.isTitleMatch)
        {
            return;
        }
        switch (segment.titleMatchType)
        {
            case SegmentObject.TitleMatchType.CONTINENTAL:
                segment.cards[2] = GamePlaySession.instance.titleChampion;
                break;

            case SegmentObject.TitleMatchType.WORLD:
                segment.cards[2] = GamePlaySession.instance.worldChampion;
                break;
        }
    }

    public override void CheckCardCompatibility(int index)
    {
        int cardA = 0;
        int cardB = 0;

        // An index of 2 or 3 checks the pair (2,3), and 4 or 5 checks (4,5). Any other index
        // leaves cardA at 0, so nothing is checked.
        if (index == 2 || index == 4)
        {
            cardA = index;
            cardB = index + 1;
        }
        else if (index == 3 || index == 5)
        {
            cardA = index - 1;
            cardB = index;
        }

        if (cardA > 0 && cardB > 0)
        {
            if (cards[cardA] != null && cards[cardB] != null)
            {
                WrestlerCardObject wrestlerCard = (WrestlerCardObject)cards[cardA];
                FlavorCardObject flavorCard = (FlavorCardObject)cards[cardB];

            if (flavorCard.cardClass == "Manager")
            {
                if (wrestlerCard.cardAlignment.ToUpper() != flavorCard.characterAlignment.ToUpper())
                {
                    // The slot named by index is kept and its partner is cleared, with alignments
                    // compared case-insensitively through ToUpper. For example, placing a "Heel"
                    // Manager in slot 3 beside a "Face" wrestler in slot 2 clears slot 2, while
                    // placing that wrestler in slot 2 clears the manager in slot 3.
                    if (index == cardA)
                    {
                        //Destroy the card at index B;
                        cards[cardB] = null;
                    }
                    else
                    {
                        //Destroy the card at index A;
                        cards[cardA] = null;
                    }

                    //Refresh data
                    this.SetData(segmentDisplay);
                }
            }

            }
        }
    }
}
