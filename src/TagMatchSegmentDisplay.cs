using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Summary panel for a tag match; the two teams fill slots 2-3 and 5-6, shown in the name and
/// headshot fields 1-2 and 3-4.
/// </summary>
public class TagMatchSegmentDisplay : SegmentDisplay
{
	public Text matchTitle;
	public Text wrestlerName1;
	public Text wrestlerName2;
	public Text wrestlerName3;
	public Text wrestlerName4;
	public Image wrestlerHeadshot1;
	public Image wrestlerHeadshot2;
	public Image wrestlerHeadshot3;
	public Image wrestlerHeadshot4;
	
	//When the information buttons are tapped, this method fires opening the segment setup screen, or whichever one is 
	//associated with this kind of segment.
	public override void OpenSegmentSetup()
	{
		base.OpenSegmentSetup();
		
		// The setup screen is looked up by name each time, so the scene needs an object called
		// "UIManager" that carries a UIManagerScript.
		UIManager = GameObject.Find("UIManager");
		Animator mySetupMenu = UIManager.GetComponent<UIManagerScript>().TagMatchSetupScreen;
		TagMatchSegmentSetup segmentSetup = mySetupMenu.gameObject.GetComponent<TagMatchSegmentSetup>();
		
		if(ScreenHandler.current!=null && mySetupMenu!=null)
		{
			ScreenHandler.current.OpenPanel(mySetupMenu);
		}
		
		// Called even when the panel could not be opened, so segmentSetup has to exist on the
		// setup screen object.
		segmentSetup.SetData(this);
	}
	
	public override void UpdateSegmentData()
	{
		//Check the state of the segment it the appropriate information to the UI.
		SegmentObject myTagMatch = GamePlaySession.instance.myShows[showSetup.currentWeek.showID].segments[segmentID];
		
		//Title Match?
		if(myTagMatch != null)
		{
			if(myTagMatch.isTitleMatch)
			{
				if(setupButton != null && setupButtonText != null)
				{
					ColorBlock colorBlock = setupButton.colors;
					colorBlock.normalColor = titleSegmentNormalColor;
					colorBlock.highlightedColor = titleSegmentHighlightColor;
					colorBlock.pressedColor = titleSegmentPressedColor;
				
					// Only FULL_TEAM title matches are handled; any other title type leaves the
					// button colors and text as they were.
					switch(myTagMatch.titleMatchType)
					{
						case(SegmentObject.TitleMatchType.FULL_TEAM):
							//TEAM Title(s) matching.
							setupButton.colors = colorBlock;
							setupButtonText.text = "+Tag Title Match!";
							break;
					}
				}
			}
			
			//We should update the  informational aspects of the match as well.
			//Cards
			if(myTagMatch.cards != null)
			{
				//Title
				if(matchTitle != null)
				{
					if(myTagMatch.isTitleMatch)
					{
						switch(myTagMatch.titleMatchType)
						{
							case(SegmentObject.TitleMatchType.FULL_TEAM):
								//TEAM Title(s) matching.
								matchTitle.text = "Tag Title Match";
								break;
						}
					}else{
						matchTitle.text = "Tag Match";
					}
				}
				
				//Names
				CardObject wrestler1 = myTagMatch.cards[2];
				CardObject wrestler2 = myTagMatch.cards[3];
				CardObject wrestler3 = myTagMatch.cards[5];
				CardObject wrestler4 = myTagMatch.cards[6];
				
				// Empty slots keep whatever name and headshot were shown before.
				if(wrestler1 != null)
				{
					wrestlerName1.text = wrestler1.name;
					wrestlerHeadshot1.sprite = GamePlaySession.instance.CheckCard(wrestler1.CardNumber).headshotImage;
				}
				
				if(wrestler2 != null)
				{
					wrestlerName2.text = wrestler2.name;	
					wrestlerHeadshot2.sprite = GamePlaySession.instance.CheckCard(wrestler2.CardNumber).headshotImage;
				}
				
				if(wrestler3 != null)
				{
					wrestlerName3.text = wrestler3.name;
					wrestlerHeadshot3.sprite = GamePlaySession.instance.CheckCard(wrestler3.CardNumber).headshotImage;
				}
				
				if(wrestler4 != null)
				{
					wrestlerName4.text = wrestler4.name;
					wrestlerHeadshot4.sprite = GamePlaySession.instance.CheckCard(wrestler4.CardNumber).headshotImage;
				}
			}
		}
	}
}
