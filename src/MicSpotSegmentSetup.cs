/*
 * Applies mic spot rules to the setup screen, where slot 0 holds the mic spot card, slots 1 to 5
 * the wrestlers and slot 6 a single flavor card. The main card's wrestlerMin decides readiness,
 * and its wrestlerMax decides how many wrestler selectors SetWrestlerButtons leaves usable.
 * ResetWrestlerButtons shows all five selectors again. A Manager flavor in slot 6 needs at least
 * one wrestler of its alignment, or CheckCardCompatibility clears cards and calls SetData to
 * redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MicSpotSegmentSetup : SegmentSetup
{
    public override bool CheckReady()
    {
        bool isReadyCheck = true;

        if (cards[0] != null)
        {
            //Check wrestler limit
            MicSpotCardObject mainCard = (MicSpotCardObject)cards[0];
            if (mainCard != null)
            {
                // Slots 1 through wrestlerMin must be filled; for example, wrestlerMin 2 needs
                // slots 1 and 2. Slots past the minimum are optional, and a wrestlerMin of 0
                // requires only the main card.
                for (int wrestlerPosition = 1; wrestlerPosition <= mainCard.wrestlerMin; wrestlerPosition++)
                {
                    if (cards[wrestlerPosition] == null)
                    {
                        isReadyCheck = false;
                    }
                }
            }
            else
            {
                isReadyCheck = false;
            }
        }
        else
        {
            isReadyCheck = false;
        }

        return isReadyCheck;
    }


    public override void SetFlavorButtons (List<FlavorCardObject> flavors)
    {
        // Only slot 6 takes a flavor card; its button is enabled if any offered card passes
        // CheckCardPlayable for that selector.
        int[] optionArray = { 6 };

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

    public override void ResetWrestlerButtons()
    {
        // Shows again every wrestler selector that SetWrestlerButtons may have hidden, without
        // changing whether it can be clicked.
        for (int i = 1; i <= 5; i++)
        {
            if (selectors[i] != null)
            {
                GameObject buttonParent = selectors[i].transform.parent.gameObject;
                if (buttonParent != null)
                {
                    buttonParent.SetActive(true);
                }
            }
        }
    }

    public override void SetWrestlerButtons()
    {
        for (int i = 1; i <= 5; i++)
        {
            //Disable unused selectors
            if (selectors[i] != null && optionButtons[i] != null)
            {
                GameObject buttonParent = selectors[i].transform.parent.gameObject;
                // The Button may sit on the option object itself or on a child, so both places are
                // tried.
                Button optionButton = optionButtons[i].GetComponent<Button>();

                if (optionButton == null)
                {
                    optionButton = optionButtons[i].GetComponentInChildren<Button>();
                }

                if (buttonParent != null && optionButton != null)
                {
                    //No Micspot selected, so force all buttons active
                    if (cards[0] == null)
                    {
                        buttonParent.SetActive(true);
                        // The buttons stay visible but cannot be clicked, so no wrestler can be
                        // picked before a mic spot card is chosen.
                        optionButton.interactable = false;

                    }
                    //Find the MicSpot Card
                    else
                    {
                        MicSpotCardObject mainCard = (MicSpotCardObject)cards[0];
                        if (mainCard != null)
                        {
                            // Slots up to wrestlerMax stay usable and the rest are hidden; for
                            // example, wrestlerMax 3 keeps slots 1 to 3 and hides 4 and 5.
                            // Wrestlers already in hidden slots are not removed here.
                            if (i <= mainCard.wrestlerMax)
                            {
                                buttonParent.SetActive(true);
                                optionButton.interactable = true;
                            }
                            else
                            {
                                buttonParent.SetActive(false);
                                optionButton.interactable = false;
                            }

                        }


                    }
                }
            }
        }
    }

    public override void CheckCardCompatibility(int index)
    {
        // Logs the slot array's length on every call.
        Debug.Log("Cards Count = " + this.cards.Length.ToString());
        int wrestlerIndex1 = 1;
        int wrestlerIndex2 = 2;
        int wrestlerIndex3 = 3;
        int wrestlerIndex4 = 4;
        int wrestlerIndex5 = 5;

        int flavorIndex = 6;

        if (cards[flavorIndex] != null)
        {
            // The wrestlers are collected into a fixed array of five, with nulls for empty slots,
            // which the alignment loop skips.
            WrestlerCardObject[] cardWrestlers = new WrestlerCardObject[5];
            if (cards[wrestlerIndex1] != null)
            {
                cardWrestlers[0] = (WrestlerCardObject)cards[wrestlerIndex1];
            }
            if (cards[wrestlerIndex2] != null)
            {
                cardWrestlers[1] = (WrestlerCardObject)cards[wrestlerIndex2];
            }
            if (cards[wrestlerIndex3] != null)
            {
                cardWrestlers[2] = (WrestlerCardObject)cards[wrestlerIndex3];
            }
            if (cards[wrestlerIndex4] != null)
            {
                cardWrestlers[3] = (WrestlerCardObject)cards[wrestlerIndex4];
            }
            if (cards[wrestlerIndex5] != null)
            {
                cardWrestlers[4] = (WrestlerCardObject)cards[wrestlerIndex5];
            }
 
            FlavorCardObject flavorCard = (FlavorCardObject)cards[flavorIndex];

            if (cardWrestlers.Length > 0 && flavorCard.cardClass == "Manager")
            {
                bool forDestruction = true;

                foreach (WrestlerCardObject wrestler in cardWrestlers)
                {
                    if (wrestler != null)
                    {
                        // Alignments are compared case-insensitively, and one matching wrestler is
                        // enough to keep the Manager.
                        if (wrestler.cardAlignment.ToUpper() == flavorCard.characterAlignment.ToUpper())
                        {
                            forDestruction = false;
                        }
                    }
                }
                // If nothing matches, including when no wrestler is set at all, the slot named by
                // index is kept. A newly placed wrestler removes the Manager, while a newly placed
                // Manager empties all five wrestler slots. For example, a "Heel" Manager dropped
                // into slot 6 beside only "Face" wrestlers clears slots 1 to 5.
                if (forDestruction)
                {
                    if (index != flavorIndex)
                    {
                        //Destroy the card at index B;
                        cards[flavorIndex] = null;
                    }
                    else
                    {
                        //Destroy the card at index A;
                        cards[wrestlerIndex1] = null;
                        cards[wrestlerIndex2] = null;
                        cards[wrestlerIndex3] = null;
                        cards[wrestlerIndex4] = null;
                        cards[wrestlerIndex5] = null;
                    }

                    //Refresh data
                    this.SetData(segmentDisplay);
                }
            }

        }
    }
}
