/*
 * Builds the screen that shows new cards and four segment setup screens from slot layouts. In each
 * layout, one array gives the card filter for each slot, and a parallel array adds a side suffix
 * to each selector's name. For each slot, SetupPanel makes a node in a scroll view with an option
 * button, a clickable logo and a CardSelector. HiddenTypes turns the slot's filter into the list
 * of card types that selector hides. All four screens share the one card select screen as their
 * card viewer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Filter = CardSelectScreenScript.CardFilter;

/// <summary>The four segment setup screens and the screen that shows new cards.</summary>
public static partial class MainScene
{
    static void BuildSetup()
    {
        Animator panel = Panel("CardSelectPanel");
        CardSelectScreenScript cardSelect = panel.gameObject.AddComponent<CardSelectScreenScript>();
        cardSelect.cardViews = new[] { CardView(panel.gameObject, "NewCard1"), CardView(panel.gameObject, "NewCard2") };
        cardSelect.messageText = Label(panel.gameObject, "NewCardsMessage");
        Press(panel.gameObject, "NewCardsClose", cardSelect.CloseCardView);

        // These short aliases let the layouts below read as rows of slots.
        Filter W = Filter.WRESTLER, F = Filter.FLAVOR;
        // The match layout is: match card, flavor, then a wrestler and a flavor for each team.
        // With its side suffix, slot 2's selector is named "MatchSetupSelector2Team1".
        uiManager.MatchSetupScreen = SetupPanel<MatchSegmentSetup>("MatchSetup", cardSelect,
            new[] { Filter.MATCH, F, W, F, W, F }, new[] { "", "", "Team1", "Team1", "Team2", "Team2" });
        uiManager.TagMatchSetupScreen = SetupPanel<TagMatchSegmentSetup>("TagSetup", cardSelect,
            new[] { Filter.MATCH, F, W, W, F, W, W, F }, new[] { "", "", "Team1", "Team1", "Team1", "Team2", "Team2", "Team2" });
        // new string[7] holds only nulls. Adding null to a string adds nothing, so these selectors
        // are named plainly, such as "MicSetupSelector3".
        uiManager.MicSpotSetupScreen = SetupPanel<MicSpotSegmentSetup>("MicSetup", cardSelect,
            new[] { Filter.MIC_SPOT, W, W, W, W, W, F }, new string[7]);
        uiManager.SkitSetupScreen = SetupPanel<SkitSegmentSetup>("SkitSetup", cardSelect,
            new[] { Filter.SKIT, W, W, W, W, W, F }, new string[7]);
    }

    //a setup screen: for each slot a node with its option button, its logo and its selector
    static Animator SetupPanel<T>(string name, CardSelectScreenScript cardSelect, Filter[] slots, string[] sides) where T : SegmentSetup
    {
        Animator panel = Panel(name + "Panel");
        T setup = panel.gameObject.AddComponent<T>();
        int count = slots.Length;
        setup.numberOfOptions = count;
        setup.optionButtons = new GameObject[count];
        setup.logoImages = new Graphic[count];
        setup.selectors = new CardSelector[count];
        setup.optionScroll = Add<ScrollRect>(panel.gameObject, name + "Scroll");
        for (int i = 0; i < count; i++)
        {
            GameObject slot = Obj(name + "Slot" + i, setup.optionScroll.gameObject);
            // Passing null leaves the option button with no listener here.
            setup.optionButtons[i] = Press(slot, name + "Option" + i, null).gameObject;
            setup.logoImages[i] = Picture(slot, name + "Logo" + i);
            setup.logoImages[i].gameObject.AddComponent<Button>();
            CardSelector selector = Add<CardSelector>(slot, name + "Selector" + i + sides[i]);
            selector.optionIndex = i;
            selector.filterType = slots[i];
            selector.hideTypes = HiddenTypes(slots[i]);
            setup.selectors[i] = selector;
        }
        setup.bookItButton = Press(panel.gameObject, name + "BookIt", setup.BookSegment);
        // Reset gets a second listener, so the segment is reset first and then the screen returns
        // to the show.
        Press(panel.gameObject, name + "Reset", setup.ResetSegment).onClick.AddListener(setup.ReturnToShow);
        Press(panel.gameObject, name + "Back", setup.ReturnToShow);
        setup.cardViewer = cardSelect;
        return panel;
    }

    //every card type that a slot of this kind does not take
    static List<CardType> HiddenTypes(Filter filter)
    {
        // WRESTLER, MATCH, MIC_SPOT and SKIT each show only their own type. FLAVOR and any other
        // filter fall to the default case, which shows manager, tag team, feud and sponsor cards.
        CardType[] shown;
        switch (filter)
        {
            case Filter.WRESTLER: shown = new[] { CardType.WRESTLER }; break;
            case Filter.MATCH: shown = new[] { CardType.MATCH }; break;
            case Filter.MIC_SPOT: shown = new[] { CardType.MIC_SPOT }; break;
            case Filter.SKIT: shown = new[] { CardType.SKIT }; break;
            default: shown = new[] { CardType.MANAGER, CardType.TAG_TEAM, CardType.FEUD, CardType.SPONSOR }; break;
        }
        // The list is built from every CardType value. A type named in no case, such as VENUE, is
        // hidden from every slot.
        return System.Enum.GetValues(typeof(CardType)).Cast<CardType>().Where(t => !shown.Contains(t)).ToList();
    }
}
