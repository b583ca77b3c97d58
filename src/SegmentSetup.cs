/*
 * Drives the Unity panel for booking one segment of the current week's show. SetData loads the
 * segment from GamePlaySession and fills each CardSelector with the owned cards that
 * CheckCardPlayable accepts. It then locks option buttons and draws the chosen cards through
 * UpdateDisplay. UpdateOption writes a picked card, rebuilds the panel, and asks CheckTagFeudPair
 * whether the lineup earns new Tag Team or Feud cards for the card viewer. Each frame, Update
 * refreshes the book-it button and feeds playable flavor cards to the virtual button hooks. Most
 * methods read segmentDisplay, which SetData assigns, so SetData has to run before them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SegmentSetup : MonoBehaviour {

	/// <summary>
	/// Number of card slots in this segment. Awake sizes cards to it, UpdateOption ignores indexes
	/// at or above it, and UpdateDisplay indexes optionButtons and logoImages up to it, so those
	/// arrays need at least this many entries.
	/// </summary>
	public int numberOfOptions;
	/// <summary>
	/// One button per slot, shown while the slot is empty. SetData indexes selectors by the same
	/// position, so selectors must be at least as long as this array.
	/// </summary>
	public GameObject[] optionButtons;
	public Graphic[] logoImages;
	public Button bookItButton;
	public CardSelector[] selectors;
	/// <summary>
	/// Scrolled back to the top whenever the panel returns to the show screen.
	/// </summary>
	public ScrollRect optionScroll;

	/// <summary>
	/// Receives the unlocked cards from CheckUnlocks; when it is unassigned the unlocks are found
	/// but not shown.
	/// </summary>
	public CardSelectScreenScript cardViewer;
	[HideInInspector]
	public SegmentDisplay segmentDisplay;

	[HideInInspector]
	public CardObject[] cards;

	void Awake()
	{
		// Only allocates when nothing has assigned the array yet, so a preset array is kept.
		if (cards == null)
		{
			cards = new CardObject[numberOfOptions];
		}
	}

	void Update()
	{
		if (bookItButton != null)
		{
			// The base CheckReady always returns true; subclasses override it to gate booking.
			if (CheckReady())
			{
				bookItButton.interactable = true;
			}
			else
			{
				bookItButton.interactable = false;
			}
		}

		// Runs every frame, so the flavor and wrestler hooks are refreshed continuously, not only
		// after a change.
		CheckButtons();
	}

	public virtual bool CheckReady()
	{
		return true;
	}

	public void CheckUnlocks()
	{
		// Returns null when nothing new is unlocked, so the viewer opens only when there are cards
		// to give.
		NewCardsObject newCards = CheckTagFeudPair();
		
		if (newCards != null)
		{
			Debug.Log("We have cards to give!");
			if (cardViewer != null)
			{
				Debug.Log("And a card viewer!");
				// Passes this panel's Animator along with the cards.
				cardViewer.OpenCardView(newCards, gameObject.GetComponent<Animator>(), false);
			}
		}
	}

	public virtual void CheckCardCompatibility(int index)
	{

	}

	void CheckButtons()
	{
		// Without a session there is nothing to check, and the button hooks are not called.
		if (GamePlaySession.instance == null) {return;}
		List<FlavorCardObject> availableFlavors = new List<FlavorCardObject>();
		if (segmentDisplay != null)
		{
			SegmentObject mySegment = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];
			GameSetupItems setup = GameObject.Find("UIManager").GetComponent<GameSetupItems>();

			// A segment with its own list of allowed card IDs limits the candidates to that list,
			// unless new game plus is on; otherwise every flavor card in the catalog is a
			// candidate.
			if (mySegment.availableCardIDs.Length > 0 && !GamePlaySession.instance.newGamePlus)
			{
				foreach (int id in mySegment.availableCardIDs)
				{
					// ContainsKey keeps only IDs that are flavor cards, and a non-null CheckCard
					// result is what the code treats as owned; both are required before the cast
					// below.
					if (setup.flavors.cards.ContainsKey(id) && GamePlaySession.instance.CheckCard(id) != null && CheckCardPlayable(GamePlaySession.instance.CheckCard(id)))
					{
						availableFlavors.Add((FlavorCardObject)GamePlaySession.instance.CheckCard(id));
					}
				}
			}
			else
			{
				foreach (CardObject flavor in setup.flavors.cardArray)
				{
					if (GamePlaySession.instance.CheckCard(flavor.CardNumber) != null && CheckCardPlayable(GamePlaySession.instance.CheckCard(flavor.CardNumber)))
					{
						availableFlavors.Add((FlavorCardObject)GamePlaySession.instance.CheckCard(flavor.CardNumber));
					}
				}
			}
		}

		// Called even when segmentDisplay is null, in which case the hooks get an empty list.
		SetFlavorButtons(availableFlavors);
		SetWrestlerButtons();
	}

	public virtual void SetFlavorButtons(List<FlavorCardObject> flavors)
	{

	}

	public virtual void SetWrestlerButtons()
	{

	}

	public virtual void ResetWrestlerButtons()
	{

	}

	/// <summary>
	/// Starts playable as true and lets each rule only set it to false: the segment's allowed-ID
	/// list, the selector's hidden types, duplicates anywhere in the show, current champions in
	/// title matches, and tag, feud or manager requirements. MATCH cards skip every check after the
	/// hidden-type test.
	/// </summary>
	public bool CheckCardPlayable(CardObject card, CardSelector selector = null)
	{
		SegmentObject segment = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];
		bool playable = true;

		if (segment != null)
		{
			// New game plus ignores the allowed-ID list here, matching CheckButtons.
			if (segment.availableCardIDs.Length > 0 && !GamePlaySession.instance.newGamePlus)
			{
				bool available = false;
				foreach (int id in segment.availableCardIDs)
				{
					if (card.CardNumber == id) {available = true;}
				}
				if (!available) {playable = false;}
			}

			if (selector != null)
			{
				if (selector.hideTypes.Contains(card.myCardType)) {playable = false;}
			}

			if (card.myCardType != CardType.MATCH)
			{
				ShowObject show = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID];
				// Scans every segment of the show, not only this one, so a card already booked
				// elsewhere in the same show is rejected.
				for (int s = 0; s < show.segments.Length; s++)
				{
					SegmentObject iSegment = show.segments[s];
					if (card.myCardType == CardType.WRESTLER)
					{
						WrestlerCardObject wrestler = (WrestlerCardObject)card;
						for (int i = 0; i < iSegment.cards.Length; i++)
						{
							CardObject existing = iSegment.cards[i];
							// Wrestlers clash by characterNumber rather than CardNumber, so two
							// different cards of the same character also block each other.
							if (existing != null && existing.myCardType == CardType.WRESTLER)
							{
								WrestlerCardObject existingWrestler = (WrestlerCardObject)existing;
								if (wrestler.characterNumber == existingWrestler.characterNumber)
								{
									if (selector != null)
									{
										// The card already sitting in the selector's own slot
										// stays playable. Example: the wrestler is in segment 2
										// slot 4 and the selector has optionIndex 4 while
										// segmentID is 2, so it stays playable; the same wrestler
										// in segment 3 blocks it.
										if (selector.optionIndex != i || segmentDisplay.segmentID != s) 
										{
											playable = false;
										}
									}
									else
									{
										playable = false;
									}
								}
							}
						}
						
						// Any title match in the show makes that title's current holder unplayable
						// for every slot the panel offers. Tag and full-team titles read
						// tagChampions[0] and [1], so two entries must exist.
						if (iSegment.isTitleMatch)
						{
							if (iSegment.titleMatchType == SegmentObject.TitleMatchType.WORLD)
							{
								if (GamePlaySession.instance.worldChampion.characterNumber == wrestler.characterNumber) 
								{
									playable = false;
								}
							}
							else if (iSegment.titleMatchType == SegmentObject.TitleMatchType.CONTINENTAL)
							{
								if (GamePlaySession.instance.titleChampion.characterNumber == wrestler.characterNumber) 
								{
									playable = false;
								}
							}
							else if (iSegment.titleMatchType == SegmentObject.TitleMatchType.TAGTEAM || iSegment.titleMatchType == SegmentObject.TitleMatchType.FULL_TEAM)
							{
								if (GamePlaySession.instance.tagChampions[0].characterNumber == wrestler.characterNumber || GamePlaySession.instance.tagChampions[1].characterNumber == wrestler.characterNumber) 
								{
									playable = false;
								}
							}
						}
					}
					else
					{
						// Non-wrestler cards clash by exact CardNumber.
						for (int i = 0; i < iSegment.cards.Length; i++)
						{
							CardObject existing = iSegment.cards[i];
							if (existing != null && card.CardNumber == existing.CardNumber)
							{
								if (selector != null)
								{
									if (selector.optionIndex != i || segmentDisplay.segmentID != s) 
									{
										playable = false;
									}
								}
								else
								{
									playable = false;
								}
							}
						}

						if (card.myCardType == CardType.FEUD || card.myCardType == CardType.TAG_TEAM)
						{
							// The tag and feud requirement is judged against the lineup of the
							// segment being edited, not segment s.
							if (!CheckTagFeudPlayable((FlavorCardObject)card, selector)) {playable = false;}
						}

						if (card.myCardType == CardType.MANAGER && !CheckManagerPlayable((FlavorCardObject)card, selector)) {playable = false;}
					}
				}
			}
		}

		return playable;
	}

    /// <summary>
    /// A manager is playable only if a wrestler on the relevant side shares its alignment, compared
    /// case-insensitively. Example: "Face" against a wrestler with "FACE" matches. Wrestling
    /// matches read slots 2 and 4, and tag matches read 2 and 3 against 5 and 6. Other segment
    /// types put slots 1 to 5 on team 1 and leave team 2 empty. The casts expect those slots to
    /// hold wrestler cards.
    /// </summary>
    public bool CheckManagerPlayable(FlavorCardObject card, CardSelector selector = null)
    {
        bool playable = false;
        SegmentObject segment = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];
        List<WrestlerCardObject> team1 = new List<WrestlerCardObject>();
        List<WrestlerCardObject> team2 = new List<WrestlerCardObject>();

        if (segment.segmentType == SegmentObject.SegmentType.WRESTLING_MATCH)
        {
			if (segment.cards[2] != null) {team1.Add((WrestlerCardObject)segment.cards[2]);}
			if (segment.cards[4] != null) {team2.Add((WrestlerCardObject)segment.cards[4]);}
        }
        else if (segment.segmentType == SegmentObject.SegmentType.TAG_MATCH)
        {
			if (segment.cards[2] != null) { team1.Add((WrestlerCardObject)segment.cards[2]); }
			if (segment.cards[3] != null) { team1.Add((WrestlerCardObject)segment.cards[3]); }
			if (segment.cards[5] != null) { team2.Add((WrestlerCardObject)segment.cards[5]); }
			if (segment.cards[6] != null) { team2.Add((WrestlerCardObject)segment.cards[6]); }
        }
        else
        {
			if (segment.cards[1] != null) { team1.Add((WrestlerCardObject)segment.cards[1]); }
			if (segment.cards[2] != null) { team1.Add((WrestlerCardObject)segment.cards[2]); }
			if (segment.cards[3] != null) { team1.Add((WrestlerCardObject)segment.cards[3]); }
			if (segment.cards[4] != null) { team1.Add((WrestlerCardObject)segment.cards[4]); }
			if (segment.cards[5] != null) { team1.Add((WrestlerCardObject)segment.cards[5]); }
        }

        // Without a selector, a match on either side is enough.
        if (selector == null)
        {
            if (team1.Exists(x => x.cardAlignment.ToUpper() == card.characterAlignment.ToUpper()) || team2.Exists(x => x.cardAlignment.ToUpper() == card.characterAlignment.ToUpper()))
            {
                playable = true;
            }
        }
        else
        {
            // The side is chosen by the selector GameObject's name. A name containing neither
            // "Team1" nor "Team2" accepts either team.
            if (selector.name.Contains("Team1"))
            {
                if (team1.Exists(x => x.cardAlignment.ToUpper() == card.characterAlignment.ToUpper()))
                {
                    playable = true;
                }
            }
            else if (selector.name.Contains("Team2"))
            {
                if (team2.Exists(x => x.cardAlignment.ToUpper() == card.characterAlignment.ToUpper()))
                {
                    playable = true;
                }
            }
            else
            {
                if (team1.Exists(x => x.cardAlignment.ToUpper() == card.characterAlignment.ToUpper()) || team2.Exists(x => x.cardAlignment.ToUpper() == card.characterAlignment.ToUpper()))
                {
                    playable = true;
                }
            }
        }

        return playable;
    }

	/// <summary>
	/// Uses the same slot layout as CheckManagerPlayable, but only match segments fill the teams.
	/// Any other segment type leaves both teams empty, so the result is false.
	/// </summary>
	public bool CheckTagFeudPlayable(FlavorCardObject card, CardSelector selector = null)
    {
        bool playable = false;
        SegmentObject segment = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];
        List<WrestlerCardObject> team1 = new List<WrestlerCardObject>();
        List<WrestlerCardObject> team2 = new List<WrestlerCardObject>();

		if (segment.segmentType == SegmentObject.SegmentType.WRESTLING_MATCH)
		{
			if (segment.cards[2] != null) {team1.Add((WrestlerCardObject)segment.cards[2]);}
			if (segment.cards[4] != null) {team2.Add((WrestlerCardObject)segment.cards[4]);}
		}
		else if (segment.segmentType == SegmentObject.SegmentType.TAG_MATCH)
		{
			if (segment.cards[2] != null) {team1.Add((WrestlerCardObject)segment.cards[2]);}
			if (segment.cards[3] != null) {team1.Add((WrestlerCardObject)segment.cards[3]);}
			if (segment.cards[5] != null) {team2.Add((WrestlerCardObject)segment.cards[5]);}
			if (segment.cards[6] != null) {team2.Add((WrestlerCardObject)segment.cards[6]);}
		}

		if (card.myCardType == CardType.FEUD)
		{
			//Feud card requires the named wrestlers to be opposite sides
			if (team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
			{
				playable = true;
			}
			else if (team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
			{
				playable = true;
			}
		}
		else if (card.myCardType == CardType.TAG_TEAM)
		{
			//Tag Team card requires the named wrestlers to be on the same side
			if (selector == null)
			{
				if (team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
				{
					playable = true;
				}
				else if (team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
				{
					playable = true;
				}
			}
			else
			{
				// With a selector, only the named side is tested; a selector named for neither
				// team leaves the card unplayable, unlike the manager rule.
				if (selector.name.Contains("Team1"))
				{
					if (team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
					{
						playable = true;
					}
				}
				else if (selector.name.Contains("Team2"))
				{
					if (team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
					{
						playable = true;
					}
				}
			}
		}

		return playable;
	}

	/// <summary>
	/// Always reads the tag-match slots: 2 and 3 for teamNum 1, and 5 and 6 for any other number.
	/// Example: a flavor needing cards 10 and 12, with slots 5 and 6 holding 12 and 10, returns
	/// true for teamNum 2.
	/// </summary>
	public bool CheckTagTeam(int teamNum, FlavorCardObject flavor)
    {
		bool tagTeam = false;
		SegmentObject segment = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];
		List<WrestlerCardObject> team = new List<WrestlerCardObject>();

		if (teamNum == 1)
		{
			if (segment.cards[2] != null) {team.Add((WrestlerCardObject)segment.cards[2]);}
			if (segment.cards[3] != null) {team.Add((WrestlerCardObject)segment.cards[3]);}
		}
		else
		{
			if (segment.cards[5] != null) {team.Add((WrestlerCardObject)segment.cards[5]);}
			if (segment.cards[6] != null) {team.Add((WrestlerCardObject)segment.cards[6]);}
		}
		
		if (team.Exists(x=> x.CardNumber == flavor.unlockRequirements.CardA) && team.Exists(x=> x.CardNumber == flavor.unlockRequirements.CardB))
		{
			tagTeam = true;
		}

		return tagTeam;
	}

	/// <summary>
	/// Pushes the cards into the display first, then refreshes the show setup panel, then navigates
	/// back.
	/// </summary>
	public void BookSegment()
	{
		segmentDisplay.SetSegmentData(cards);
		segmentDisplay.showSetup.ReturnToPanel();
		ReturnToShowNoReset();
	}

	/// <summary>
	/// Returns the cards the current lineup earns, or null. In year 0, month 0, a tutorial card may
	/// be granted. If none is granted, every flavor card the player lacks is tested against the
	/// segment's teams.
	/// </summary>
	public NewCardsObject CheckTagFeudPair()
	{
		NewCardsObject unlocks = null;
		GameSetupItems setupItems = GameObject.Find("UIManager").GetComponent<GameSetupItems>();

		if (setupItems != null)
		{
			if (GamePlaySession.instance.currentYear == 0 && GamePlaySession.instance.currentMonth == 0)
			{
				int week = segmentDisplay.showSetup.teamFeudTutorialWeek;
				// Example: a teamFeudTutorialWeek of 3 fires in week 2, while 4 or more is used
				// unchanged.
				if (week < 4)
				{
					week = week - 1;
				}
				// The tutorial grant also needs CheckReady, so an incomplete segment earns
				// nothing.
				if (segmentDisplay.showSetup.currentWeek.weekNum == week && CheckReady())
				{
					// Segment 3 grants card 205 with the tag team tutorial message, and segment 4
					// grants card 219 with the feud message. Each is granted only when the player
					// does not already have it.
					if (segmentDisplay.segmentID == 3)
					{
						//Check if the player owns the card
						if (GamePlaySession.instance.CheckCard(205) == null)
						{
							unlocks = new NewCardsObject();
							unlocks.cards.Add(setupItems.flavors.cards[205].Clone());
							unlocks.message = segmentDisplay.showSetup.tagTeamTutorialMessage;
						}
					}
					else if (segmentDisplay.segmentID == 4)
					{
						if (GamePlaySession.instance.CheckCard(219) == null)
						{
							unlocks = new NewCardsObject();
							unlocks.cards.Add(setupItems.flavors.cards[219].Clone());
							unlocks.message = segmentDisplay.showSetup.feudTutorialMessage;
						}
					}
				}
			}
				// Runs in any month whenever the tutorial step produced nothing.
				if (unlocks == null)
				{
					//Check for Team / Feud card unlocks
					SegmentObject checkSegment = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];
					if (checkSegment != null)
					{
						if (checkSegment.segmentType == SegmentObject.SegmentType.WRESTLING_MATCH || checkSegment.segmentType == SegmentObject.SegmentType.TAG_MATCH)
						{
							List<WrestlerCardObject> team1 = new List<WrestlerCardObject>();
							List<WrestlerCardObject> team2 = new List<WrestlerCardObject>();

							if (checkSegment.segmentType == SegmentObject.SegmentType.WRESTLING_MATCH)
							{
								if (checkSegment.cards[2] != null) {team1.Add((WrestlerCardObject)checkSegment.cards[2]);}
								if (checkSegment.cards[4] != null) {team2.Add((WrestlerCardObject)checkSegment.cards[4]);}
							}
							else if (checkSegment.segmentType == SegmentObject.SegmentType.TAG_MATCH)
							{
								if (checkSegment.cards[2] != null) {team1.Add((WrestlerCardObject)checkSegment.cards[2]);}
								if (checkSegment.cards[3] != null) {team1.Add((WrestlerCardObject)checkSegment.cards[3]);}
								if (checkSegment.cards[5] != null) {team2.Add((WrestlerCardObject)checkSegment.cards[5]);}
								if (checkSegment.cards[6] != null) {team2.Add((WrestlerCardObject)checkSegment.cards[6]);}
							}

							bool tagUnlock = false;
							bool feudUnlock = false;
							List<CardObject> feudUnlockCards = new List<CardObject>();
							// Every catalog entry is cast to FlavorCardObject. The class is
							// matched by the cardClass text, not by myCardType.
							foreach (FlavorCardObject card in setupItems.flavors.cardArray)
							{
								bool unlocked = false;
								if (GamePlaySession.instance.CheckCard(card.CardNumber) == null)
								{
									if (card.cardClass == "Tag Team")
									{
										if (team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
										{
											unlocked = true;
										}
										else if (team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
										{
											unlocked = true;
										}
									}
									else if (card.cardClass == "Feud")
									{
										if (team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
										{
											unlocked = true;
										}
										else if (team2.Exists(x=> x.CardNumber == card.unlockRequirements.CardA) && team1.Exists(x=> x.CardNumber == card.unlockRequirements.CardB))
										{
											unlocked = true;
										}
									}
								}

								if (unlocked && GamePlaySession.instance.CheckCard(card.CardNumber) == null)
								{
									feudUnlockCards.Add(card.Clone());
									if (card.cardClass == "Feud")
									{
										feudUnlock = true;
									}
									else if (card.cardClass == "Tag Team")
									{
										tagUnlock = true;
									}
								}
							}

							// The message reflects which kinds were unlocked. Example: one feud
							// and one tag team card together use teamFeudUnlockMessage.
							if (feudUnlockCards.Count > 0)
							{
								unlocks = new NewCardsObject();
								unlocks.cards = feudUnlockCards;

								if (feudUnlock && tagUnlock)
								{
									unlocks.message = segmentDisplay.showSetup.teamFeudUnlockMessage;
								}
								else if (feudUnlock)
								{
									unlocks.message = segmentDisplay.showSetup.feudUnlockMessage;
								}
								else if (tagUnlock)
								{
									unlocks.message = segmentDisplay.showSetup.teamUnlockMessage;
								}
							}
						}
					}
			}
		}

		return unlocks;
	}

	public void ReturnToShow()
	{
		UIManagerScript setup = GameObject.Find("UIManager").GetComponent<UIManagerScript>();
		Animator show = setup.ShowSetupScreen;

		// Resets the option list to the top before switching screens.
		optionScroll.verticalNormalizedPosition = 1;

		// When no ScreenHandler exists, or the show screen is unassigned, the panel stays where it
		// is.
		if (ScreenHandler.current != null)
		{
			if (show != null)
			{
				ScreenHandler.current.OpenPanel(show);
			}
		}
	}

	public void ReturnToShowNoReset()
	{
		UIManagerScript setup = GameObject.Find("UIManager").GetComponent<UIManagerScript>();
		Animator show = setup.ShowSetupScreen;

		// Also scrolls the option list back to the top before opening the show setup screen.
		optionScroll.verticalNormalizedPosition = 1;

		if (ScreenHandler.current != null)
		{
			if (show != null)
			{
				ScreenHandler.current.OpenPanel(show);
			}
		}
	}

	/// <summary>
	/// Restores the segment's cards from the show type's template and marks the segment as pending
	/// setup. It replaces the segment's array, so the cards field still holds the old array until
	/// SetData runs again.
	/// </summary>
	public void ResetSegment()
	{
		UIManagerScript setup = GameObject.Find("UIManager").GetComponent<UIManagerScript>();
		SegmentObject segmentObj = GamePlaySession.instance.myShows[segmentDisplay.showSetup.currentWeek.showID].segments[segmentDisplay.segmentID];

		GameSetupItems setupItems = setup.gameObject.GetComponent<GameSetupItems>();
		if (setupItems != null)
		{
			// Works on a Clone() of the template, and ProcessCardIDs runs on it before its cards
			// are taken.
			SegmentObject regularSegment = setupItems.ShowTypes[segmentDisplay.showSetup.currentWeek.showTypeID].Clone().segments[segmentDisplay.segmentID];
			regularSegment.ProcessCardIDs();
			segmentObj.cards = regularSegment.cards;
			segmentObj.isPendingSetup = true;
		}
		// Refreshes the segment display and then the show's output so both reflect the reset.
		segmentDisplay.UpdateSegmentData();
		segmentDisplay.showSetup.UpdateShowOutput();
	}

	/// <summary>
	/// Out-of-range indexes skip the write but still refresh the panel. The refresh order is:
	/// SetData reloads the selectors, then the compatibility hook runs, then the unlock check, so
	/// the hooks see the new card.
	/// </summary>
	public virtual void UpdateOption(int index, CardObject card)
	{
		if (index < numberOfOptions)
		{
			cards[index] = card;
		}

		SetData(segmentDisplay);
		CheckCardCompatibility(index);
		CheckUnlocks();
	}

	/// <summary>
	/// For each filled slot, the add button is hidden and the logo is drawn as an Image sprite, or
	/// as name text when the card has no sprite. Empty slots show the button again and hide the
	/// logo.
	/// </summary>
	public virtual void UpdateDisplay()
	{
		if (cards == null) { return; }
		for (int o = 0; o < numberOfOptions; o++)
		{
			if (cards[o] != null)
			{
				CardObject card = cards[o].Clone();
				if (optionButtons[o] != null) {optionButtons[o].SetActive(false);}

				if (logoImages[o] != null)
				{
					GameObject logoObj = logoImages[o].gameObject;
					if (card.logoImage == null)
					{
						if (logoImages[o].gameObject.GetComponent<Image>() != null)
						{
							// A GameObject can hold only one Graphic, so the Image is destroyed
							// immediately before a Text is added.
							DestroyImmediate(logoImages[o].gameObject.GetComponent<Image>());
							logoObj.AddComponent<Text>();
						}
						
                        logoObj.GetComponent<Text>().font = GameObject.Find("UIManager").GetComponent<UIHelper>().gameFont;
						logoObj.GetComponent<Text>().fontSize = 60;
						logoObj.GetComponent<Text>().resizeTextForBestFit = true;
						logoObj.GetComponent<Text>().text = card.name.Trim();
						logoObj.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
						// Stores the current component so later passes and the color change act on
						// it.
						logoImages[o] = logoObj.GetComponent<Text>();
						if (card.myCardType == CardType.SPONSOR)
						{
							// Sponsor names are shown in green and all other names in white.
							logoImages[o].color = Color.green;
						}
						else
						{
							logoImages[o].color = Color.white;
						}
					}
					else
					{
						if (logoImages[o].gameObject.GetComponent<Text>() != null)
						{
							DestroyImmediate(logoImages[o].gameObject.GetComponent<Text>());
							logoObj.gameObject.AddComponent<Image>();
						}

						logoObj.GetComponent<Image>().sprite = card.logoImage;
						logoImages[o] = logoObj.GetComponent<Image>();
					}
					logoImages[o].gameObject.SetActive(true);
					// Slots whose template fixes a card (cardIDs entry above 0) cannot be clicked.
					// Title matches also lock slot 2 in singles and slots 2 and 3 in tag matches.
					// Example: a tag title match with slot 3 filled gets a non-interactable logo.
					Button logoButton = logoImages[o].gameObject.GetComponent<Button>();
					if (logoButton != null)
					{
						UIManagerScript setup = GameObject.Find("UIManager").GetComponent<UIManagerScript>();
						GameSetupItems setupItems = setup.gameObject.GetComponent<GameSetupItems>();
						// Reads the show type template, not the current segment, so only preset
						// slots count as fixed.
						SegmentObject segment = setupItems.ShowTypes[segmentDisplay.showSetup.currentWeek.showTypeID].Clone().segments[segmentDisplay.segmentID];
						bool interactable = true;
						if (segment.cardIDs.Length > o && segment.cardIDs[o] > 0)
						{
							interactable = false;
						}

						if (segment.isTitleMatch)
						{
							if (segment.segmentType == SegmentObject.SegmentType.WRESTLING_MATCH)
							{
								if (o == 2)
								{
									interactable = false;
								}
							}
							else if (segment.segmentType == SegmentObject.SegmentType.TAG_MATCH)
							{
								if (o == 2 || o == 3)
								{
									interactable = false;
								}
							}
						}

						if (interactable)
						{
							logoButton.interactable = true;
						}
						else
						{
							logoButton.interactable = false;
						}
					}
				}
			}
			else
			{
				if (optionButtons[o] != null) {optionButtons[o].SetActive(true);}
				if (logoImages[o] != null) { logoImages[o].gameObject.SetActive(false); }
			}
		}
	}

	/// <summary>
	/// Binds the panel to a display and rebuilds it from the segment stored in the session.
	/// </summary>
	public virtual void SetData(SegmentDisplay display)
	{
		segmentDisplay = display;
		SegmentObject seg = GamePlaySession.instance.myShows[display.showSetup.currentWeek.showID].segments[display.segmentID];

		ResetWrestlerButtons();

		// Runs before cards is taken from the segment, so anything it places in the segment's
		// cards is seen by the rest of SetData.
		SetTitleCards(seg);

		if (seg.cards != null)
		{
			// Shares the segment's array rather than copying it, so UpdateOption writes straight
			// into the session.
			cards = seg.cards;
		}
		else
		{
			cards = new CardObject[numberOfOptions];
		}

		//Get Options Again
		for (int b = 0; b < optionButtons.Length; b++)
		{
			GameObject button = optionButtons[b];
			optionButtons[b].SetActive(true);

			Button buttonComp = button.GetComponent<Button>();
			if (buttonComp == null)
			{
				// Falls back to a Button on a child when the option object has none itself.
				buttonComp = button.GetComponentInChildren<Button>();
			}

			//Select Card Viewer
			CardSelector selector = selectors[b];
			if (selector != null)
			{
				// Rebuilt from all owned cards on every SetData, so the lists follow the latest
				// bookings.
				selector.cards.Clear();
				foreach (CardObject card in GamePlaySession.instance.myCards)
				{
					if (CheckCardPlayable(card, selector))
					{
						selector.cards.Add(card);
					}
				}

				// A slot is locked if it is listed in lockedOptions or no card can fill it. Slot 2
				// of a skit or mic spot is also locked when the card in slot 0 allows one
				// wrestler.
				bool locked = false;
				foreach (int id in seg.lockedOptions)
				{
					if (id == b) {locked = true;}
				}

				if (selector.cards.Count == 0)
				{
					locked = true;
				}
				if (cards[0] != null)
				{
					if (seg.segmentType == SegmentObject.SegmentType.SKIT && b == 2)
					{
						//Check Type
						SkitCardObject skitObj = (SkitCardObject)cards[0];
						if (skitObj.wrestlerMax == 1)
						{
							locked = true;
						}
					}
					else if (seg.segmentType == SegmentObject.SegmentType.MIC_SPOT && b == 2)
					{
						//Check Type
						MicSpotCardObject micObj = (MicSpotCardObject)cards[0];
						if (micObj.wrestlerMax == 1)
						{
							locked = true;
						}
					}
				}

				if (buttonComp != null)
				{
					if (locked)
					{
						buttonComp.interactable = false;
					}
					else
					{
						buttonComp.interactable = true;
					}
				}
			}
		}

		// Draws the cards only after every selector has been filled and locked.
		UpdateDisplay();

		if (seg.popupMessage != null && !string.IsNullOrEmpty(seg.popupMessage.message) && !seg.popUpClear && !GamePlaySession.instance.newGamePlus)
		{
			PopUpWindow popUpWindow = GameObject.Find("UIManager").GetComponent<UIManagerScript>().popUpWindow;
			if (popUpWindow != null)
			{
				popUpWindow.OpenPopUpWindow(new PopUpMessage[] {seg.popupMessage}, GetComponent<Animator>(), false);
			}
			// Set even when no popup window was found, so the message is offered at most once per
			// segment.
			seg.popUpClear = true;
		}
	}

	public virtual void SetTitleCards(SegmentObject segment)
	{

	}
}
