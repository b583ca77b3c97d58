using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine.UI;

public class SkitSegmentSetup : SegmentSetup
{
	public SkitSegmentSetup(){}
	//Check to see that the segment is ready.
	//Must have a Skit as the title card.
	public override bool CheckReady()
	{
		bool ready = true;
		
		if(cards[0] != null)
		{
			// The cast throws if slot 0 holds a card that is not a SkitCardObject, so the null
			// check below only guards a null reference.
			SkitCardObject skitCard = (SkitCardObject)cards[0];
			if(skitCard != null)
			{
				// Slots 1 through wrestlerMin must all be filled, so a skit with wrestlerMin 2
				// needs slots 1 and 2; a wrestlerMin of 0 leaves only the title card required.
				for(int i = 1; i <= skitCard.wrestlerMin; i++)
				{
					if(cards[i]==null)
					{
						ready = false;
					}
				}
			}else{
				ready = false;
			}
		}else{
			ready = false;
		}
		
		return ready;
	}

	//Set up the flavors for a Skit's setup screen
	public override void SetFlavorButtons(List<FlavorCardObject> flavors)
	{
		//Check Each button for state.
		int[] buttons = new int[]{6};
		
		// Only slot 6, the team flavor slot, has its button gated here; it stays interactable
		// while at least one flavor in the list is playable in that selector, and an empty list
		// disables it.
		for(int i = 0; i< buttons.Length; i++)
		{
			Button myButton = optionButtons[buttons[i]].GetComponentInChildren<Button>();
			if(myButton != null)
			{
				bool buttonActive = false;
				
				CardSelector selector = selectors[buttons[i]];
				
				foreach(FlavorCardObject flavor in flavors)
				{
					if(CheckCardPlayable(flavor, selector))
					{
						buttonActive = true;
					}
				}
				
				if(buttonActive)
				{
					myButton.interactable = true;
				}else{
					myButton.interactable = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Makes all five wrestler slots visible again, undoing any hiding that SetWrestlerButtons did
	/// for a skit with a smaller wrestlerMax.
	/// </summary>
	public override void ResetWrestlerButtons()
	{
		//Check Each button for state.
		//The Skit Has anywhere from 1-5 Wrestlers.
		//A skit can have between 1 and 2 minimum the number of
		//wrestlers is controlled within the card itself.
		
		for(int i = 1; i <= 5; i ++)
		{
			if(selectors[i] != null)
			{
				GameObject myButtonNode = selectors[i].transform.parent.gameObject;
				if(myButtonNode != null)
				{
					myButtonNode.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// With no skit card chosen, slots stay visible but locked; otherwise slots above wrestlerMax
	/// are hidden, so a wrestlerMax of 3 hides slots 4 and 5.
	/// </summary>
	public override void SetWrestlerButtons()
	{
		//Check Each button for state.
		//The Skit Has anywhere from 1-5 Wrestlers.
		//A skit can have between 1 and 2 minimum the number of
		//wrestlers is controlled within the card itself.
		
		for(int i = 1; i <= 5; i ++)
		{
			if(selectors[i] != null && optionButtons[i] != null)
			{
				GameObject myButtonNode = selectors[i].transform.parent.gameObject;
				// The Button may sit on the option object itself or on one of its children, so
				// both places are searched.
				Button myButton = optionButtons[i].GetComponent<Button>();
				if(myButton == null)
				{
					myButton = optionButtons[i].GetComponentInChildren<Button>();
				}
				if(myButtonNode != null && myButton != null)
				{
					if(cards[0] == null)
					{
						myButtonNode.SetActive(true);
						myButton.interactable = false;
					}else{
						//Check how many wrestlers are allowed
						SkitCardObject skitCard = (SkitCardObject)cards[0];
						if(skitCard != null)
						{
							if(i <= skitCard.wrestlerMax)
							{
								myButtonNode.SetActive(true);
								myButton.interactable = true;
							}else{
								myButtonNode.SetActive(false);
								myButton.interactable = false;
							}
						}else{
							myButtonNode.SetActive(true);
							myButton.interactable = false;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Checks a manager flavor in slot 6 against all five wrestlers; index is the slot that was
	/// just changed and decides which side gets cleared.
	/// </summary>
	public override void CheckCardCompatibility(int index)
	{
		//Check if card is compatible with the segment.
		Debug.Log("Cards Count = "+cards.Length);
		
		int WrestlerOne = 1;
		int WrestlerTwo = 2;
		int WrestlerThree = 3;
		int WrestlerFour = 4;
		int WrestlerFive = 5;
		int TeamFlavor = 6;
		
		if(cards[TeamFlavor] != null)
		{
			//Store the cards in an array.
			WrestlerCardObject[] wrestlerArray = new WrestlerCardObject[5];
				
			if(cards[WrestlerOne] != null) {wrestlerArray[0] = (WrestlerCardObject)cards[WrestlerOne];}
			if(cards[WrestlerTwo] != null) {wrestlerArray[1] = (WrestlerCardObject)cards[WrestlerTwo];}
			if(cards[WrestlerThree] != null) {wrestlerArray[2] = (WrestlerCardObject)cards[WrestlerThree];}
			if(cards[WrestlerFour] != null) {wrestlerArray[3] = (WrestlerCardObject)cards[WrestlerFour];}
			if(cards[WrestlerFive] != null) {wrestlerArray[4] = (WrestlerCardObject)cards[WrestlerFive];}
			
			FlavorCardObject flavorCard = (FlavorCardObject)cards[TeamFlavor];
			
			//Check if this match has a manager card (matching at least one of the wrestler alignments).
			if(wrestlerArray.Length > 0 && flavorCard.cardClass == "Manager")
			{	
				//Loop to find a match on any of them.
				bool noMatch = true;
				
				foreach(WrestlerCardObject card in wrestlerArray)
				{
					if(card != null)
					{
						// Alignments are compared case-insensitively; a single matching wrestler
						// is enough to keep the manager.
						if(card.cardAlignment.ToUpper() == flavorCard.characterAlignment.ToUpper())
						{
							noMatch = false;
						}
					}
				}
				
				if(noMatch)
				{
					// When a wrestler changed, the manager is dropped; when the manager itself
					// changed, every wrestler is dropped instead.
					if(index != TeamFlavor)
					{
						//They are incompatible and can't be saved, so we remove them from the selection.
						cards[TeamFlavor] = null;
					}else{
						//The wrestler being changed caused the flavor to be invalid.
						cards[WrestlerOne] = null;
						cards[WrestlerTwo] = null;
						cards[WrestlerThree] = null;
						cards[WrestlerFour] = null;
						cards[WrestlerFive] = null;
					}
					
					// Redraws the setup screen so the cleared slots appear empty.
					SetData(segmentDisplay);
				}
			}
		}
	}
}
