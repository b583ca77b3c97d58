using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's game: cards, cash, shows, calendar and tutorial progress. UIManagerScript makes
/// a new one at the start.
/// </summary>
[System.Serializable]
public class GamePlaySession {

    public static GamePlaySession instance;

    [NonSerialized]
    public GameSetupItems GSI;

    public List<ShowObject> myShows = new List<ShowObject>();
    public List<CardObject> myCards = new List<CardObject>();
    public List<BonusValue> myBonuses = new List<BonusValue>();
    public int myCash;
    public int myTokens;

    //the store: three cards at a time, and which of them are bought
    public List<CardObject> storeCards = new List<CardObject>();
    public bool[] storePurchases = new bool[3];
    public DateTime lastShopRefresh;
    public int storeCardsBought;
    public bool firstShopCards;

    public bool inTutorialMode;
    public bool newGamePlus;
    public bool flavorTutorialClear;
    public bool resultTutorialClear;
    public bool storePurchaseTutorialClear;
    public bool storeRefreshTutorialClear;
    public bool storeTutorialClear;

    public WrestlerCardObject worldChampion;
    public WrestlerCardObject titleChampion;
    public List<WrestlerCardObject> tagChampions = new List<WrestlerCardObject>();

    public CalendarObject myCalendar;
    public int numberOfYears;
    public int currentYear;
    public int currentMonth;

    //the segment that a setup screen is editing
    public SegmentObject currentSegment;

    //the player's card with this number, null when the player lacks it
    public CardObject CheckCard(int id) {
        foreach (CardObject card in myCards) {
            if (card.CardNumber == id) {
                return card;
            }
        }
        return null;
    }

    //the player's card with this number, else a clone of the data's card
    public CardObject GetOwnCardOrClone(int id) {
        CardObject card = CheckCard(id);
        if (card == null) {
            card = GSI.GetCard(id).Clone();
        }
        return card;
    }

    //week i of the current month, null outside the calendar
    public WeekItem GetWeekInCurrentMonth(int i) {
        if (myCalendar == null || myCalendar.years == null || currentYear < 0 || currentYear >= myCalendar.years.Length) {
            return null;
        }
        WeekItem[] weeks = myCalendar.years[currentYear].months[currentMonth].weeks;
        if (i < 0 || i >= weeks.Length) {
            return null;
        }
        return weeks[i];
    }
}
