using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine.UI;

/// <summary>
/// Slot layout: 0 referee, 2-3 first team, 4 its flavor, 5-6 second team, 7 its flavor; slot 1 is
/// also given a flavor button.
/// </summary>
public class TagMatchSegmentSetup : SegmentSetup
{
	public TagMatchSegmentSetup()
	{
	}
	//Check to see that the segment is ready.
	//Must have a referee and 4 wrestlers.
	public override bool CheckReady()
	{
		// Flavors and slot 1 are optional; only the referee and the four wrestlers are needed.
		bool ready = true;
		
		if(cards[0] == null)
		{
			ready = false;
		}
		if(cards[2] == null)
		{
			ready = false;
		}
		if(cards[3] == null)
		{
			ready = false;
		}
		if(cards[5] == null)
		{
			ready = false;
		}
		if(cards[6] == null)
		{
			ready = false;
		}

		return ready;
	}
	
	//Set up the flavors for a Single version of this card.
	public override void SetFlavorButtons(List<FlavorCardObject> flavors)
	{
		//Assign the buttons that need to have this done. 1, 4, 7
		int[] buttons = new int[]{1, 4, 7};
		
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
	/// For a FULL_TEAM title match the current tag champions are written straight into the first
	/// team's slots 2 and 3.
	/// </summary>
	public override void SetTitleCards(SegmentObject segment)
	{
		//Check if title match
		//Match type
		//Accordingly, set the cards.
		if(segment.isTitleMatch)
		{
			switch(segment.titleMatchType)
			{
				case(SegmentObject.TitleMatchType.FULL_TEAM):
				Debug.Log("We are setting the cards to the champions!");
				
				//Add the current champions to the mix.
				segment.cards[2] = GamePlaySession.instance.tagChampions[0];
				segment.cards[3] = GamePlaySession.instance.tagChampions[1];
					
				    break;
			}
		}
	}		
	
	private void OnEnable()
	{
	}
	
	//Check if the card at the SELECTED INDEX is compatible with other card options.
	//The specific index being passed is used to determine what needs to be done when an
	//incompatibility is found - return compatible card(s) to their selections or clear
	//the original card in question.
	public override void CheckCardCompatibility(int index)
	{
		//Check if card is compatible with the segment.
		//This check vice the switch below determines exactly what is being changed in
		//relation to this card and what the possible ramifications are from a compatibility
		//perspective.
		int MainWrestler = 0;
		int AllyOne = 0;
		int TeamFlavor = 0;
		
		if(index == 2 || index == 5)
		{
			MainWrestler = index;
			AllyOne = index + 1;
			TeamFlavor = index + 2;
		}else if(index == 3 || index == 6){
			MainWrestler = index -1;
			AllyOne = index;
			TeamFlavor = index + 1;
		}else if(index == 4 || index == 7){
			MainWrestler = index -2;
			AllyOne = index -1;
			TeamFlavor = index;
		}

		if(MainWrestler > 0 || AllyOne > 0)
		{
			if(TeamFlavor > 0 && cards[TeamFlavor] != null)
			{
				//Store the cards in an array.
				WrestlerCardObject[] wrestlerArray = new WrestlerCardObject[2];
				
				if(cards[MainWrestler] != null) {wrestlerArray[0] = (WrestlerCardObject)cards[MainWrestler];}
				if(cards[AllyOne] != null) {wrestlerArray[1] = (WrestlerCardObject)cards[AllyOne];}
				
				FlavorCardObject flavorCard = (FlavorCardObject)cards[TeamFlavor];
				
				if(wrestlerArray.Length > 0 && flavorCard.cardClass == "Manager")
				{	
					//Loop to find a match on any of them.
					bool noMatch = true;
					
					foreach(WrestlerCardObject card in wrestlerArray)
					{
						if(card != null)
						{
							if(card.cardAlignment.ToUpper() == flavorCard.characterAlignment.ToUpper())
							{
								noMatch = false;
							}
						}
					}
					
					if(noMatch)
					{
						//They are incompatible and can't be saved, so we remove them from the selection.
						if(index != TeamFlavor)
						{
							cards[TeamFlavor] = null;
						}else{
							cards[MainWrestler] = null;
							cards[AllyOne] = null;
						}
						
						SetData(segmentDisplay);
					}
				}
			}
		}
	}
}
