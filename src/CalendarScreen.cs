/*
 * Shows a calendar of the current month's weeks and colors and enables each week's button
 * according to which shows in the session are finished. It also keeps the shop button and the cash
 * and token HUD in step with the shared GamePlaySession every frame. When the calendar opens, it
 * turns the HUD on, refreshes the date panel and the week buttons, and opens this panel through
 * ScreenHandler. It then shows at most one tutorial pop-up, chosen from tutorial flags that it
 * sets in the session itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarScreen : MonoBehaviour
{

    /// <summary>
    /// Display i is filled from GetWeekInCurrentMonth(i), so the length of this array sets how many
    /// weeks are checked.
    /// </summary>
    public WeekDisplay[] weekDisplays;
    public DatePanel datePanel;

    public Animator shopScreen;

    /// <summary>
    /// Complete means the week's own show is finished, next means the week is clickable but its
    /// show is not finished yet, and locked means the button is disabled.
    /// </summary>
    public Color completeShowColor, nextShowColor, lockedShowColor;
    /// <summary>
    /// These are 1-based: week N is read from myShows[N-1] and only once myShows holds at least N
    /// entries.
    /// </summary>
    public int flavorTutorialWeek, resultTutorialWeek, storeTutorialWeek;

    public PopUpMessage flavorTutorialMessage;
    public PopUpMessage resultTutorialMessage;
    public PopUpMessage continueShopTutorialMessage;

    public Button shopButton;
    /// <summary>
    /// All gift messages go to the pop-up window together as one sequence. If the array is empty,
    /// no pop-up opens, but the purchase tutorial is still marked as cleared.
    /// </summary>
    public PopUpMessage[] giftMessages;

    public PopUpMessage initialPopUp;

    public GameObject UIManager;
    public GameObject playerHUD;

    /// <summary>
    /// These hold the values last pushed to the HUD. Both start at 0, so a session that begins with
    /// 0 cash and 0 tokens gets no HUD refresh until one of them changes.
    /// </summary>
    private int lastCash = 0;
    private int lastTokens = 0;

    void Update()
    {
        if (GamePlaySession.instance == null) { return; }

        if (shopButton != null)
        {
            // The shop stays locked until the store purchase tutorial has run, unless this is a
            // new game plus.
            if (GamePlaySession.instance.storePurchaseTutorialClear || GamePlaySession.instance.newGamePlus)
            {
                shopButton.interactable = true;
            }
            else
            {
                shopButton.interactable = false;
            }
        }

        // The cache is not updated while the HUD is hidden, so a change made while it was off is
        // picked up on the first frame the HUD is active again.
        if (playerHUD != null && playerHUD.activeInHierarchy)
        {
            if (GamePlaySession.instance.myCash != lastCash || GamePlaySession.instance.myTokens != lastTokens)
            {
                UIManager.GetComponent<UIManagerScript>().UpdateHUD();

                lastCash = GamePlaySession.instance.myCash;
                lastTokens = GamePlaySession.instance.myTokens;
            }
        }
    }

    /// <summary>
    /// The flavor, result and store checks run in that order, and each one that fires returns at
    /// once, so each call shows at most one tutorial. Nothing runs outside tutorial mode.
    /// </summary>
    private void CheckTutorialPopups()
    {
        if (!GamePlaySession.instance.inTutorialMode) { return; }

        // Example: with flavorTutorialWeek 3, this needs at least 3 shows and then checks
        // myShows[2].
        if (GamePlaySession.instance.myShows.Count >= flavorTutorialWeek)
        {
            if (GamePlaySession.instance.myShows[flavorTutorialWeek - 1].showFinished)
            {
                // && binds tighter than ||, so this fires when neither the flavor flag nor new
                // game plus is set, or whenever CheckCard(199) returns null, whatever the flags
                // are.
                if (!GamePlaySession.instance.flavorTutorialClear && !GamePlaySession.instance.newGamePlus || GamePlaySession.instance.CheckCard(199) == null)
                {
                    if (flavorTutorialMessage != null && !string.IsNullOrEmpty(flavorTutorialMessage.message))
                    {
                        PopUpWindow popUpWindow = UIManager.GetComponent<UIManagerScript>().popUpWindow;
                        if (popUpWindow != null)
                        {
                            popUpWindow.OpenPopUpWindow(new PopUpMessage[] { flavorTutorialMessage }, null, false);
                        }
                    }
                    // The flag is set even when no pop-up was shown because the message was empty
                    // or the window was missing.
                    GamePlaySession.instance.flavorTutorialClear = true;
                    return;
                }
            }
        }

        if (GamePlaySession.instance.myShows.Count >= resultTutorialWeek)
        {
            if (GamePlaySession.instance.myShows[resultTutorialWeek - 1].showFinished)
            {
                if (!GamePlaySession.instance.resultTutorialClear && !GamePlaySession.instance.newGamePlus)
                {
                    if (resultTutorialMessage != null && !string.IsNullOrEmpty(resultTutorialMessage.message))
                    {
                        PopUpWindow popUpWindow = UIManager.GetComponent<UIManagerScript>().popUpWindow;
                        // This opening needs shopScreen to be assigned, even though the animator
                        // passed on is the parent's.
                        if (popUpWindow != null && shopScreen != null)
                        {
                            popUpWindow.OpenPopUpWindow(new PopUpMessage[] { resultTutorialMessage }, GetComponentInParent<Animator>(), false);
                        }
                    }
                    GamePlaySession.instance.resultTutorialClear = true;
                    return;
                }
            }
        }

        if (GamePlaySession.instance.myShows.Count >= storeTutorialWeek)
        {
            // New game plus skips both store tutorial branches.
            if (GamePlaySession.instance.myShows[storeTutorialWeek - 1].showFinished && !GamePlaySession.instance.newGamePlus)
            {
                if (!GamePlaySession.instance.storePurchaseTutorialClear)
                {
                    if (playerHUD != null)
                    {
                        playerHUD.SetActive(false);
                    }
                    if (giftMessages.Length > 0)
                    {
                        PopUpWindow popUpWindow = UIManager.GetComponent<UIManagerScript>().popUpWindow;
                        if (popUpWindow != null && shopScreen != null)
                        {
                            popUpWindow.OpenPopUpWindow(giftMessages, shopScreen, false);
                        }
                    }
                    GamePlaySession.instance.storePurchaseTutorialClear = true;
                    return;
                }
                else if (GamePlaySession.instance.storePurchaseTutorialClear && !GamePlaySession.instance.storeTutorialClear)
                {
                    if (playerHUD != null)
                    {
                        playerHUD.SetActive(false);
                    }
                    PopUpWindow popUpWindow = UIManager.GetComponent<UIManagerScript>().popUpWindow;
                    if (popUpWindow != null && shopScreen != null)
                    {
                        popUpWindow.OpenPopUpWindow(new PopUpMessage[] { continueShopTutorialMessage }, shopScreen, false);
                    }
                }
            }
        }
    }

    public void OpenCalendar()
    {
        if (playerHUD != null)
        {
            // This turns the HUD back on each time the calendar opens. The store tutorial checks
            // run afterwards and can hide it again.
            playerHUD.SetActive(true);
        }

        UpdateDatePanel();
        CheckWeekButtons();
        if (ScreenHandler.current != null)
        {
            ScreenHandler.current.OpenPanel(this.gameObject.GetComponent<Animator>());
        }

        CheckTutorialPopups();
    }

    public void UpdateDatePanel()
    {
        if (datePanel == null) { return; }
        datePanel.UpdateDateDisplay();
    }

    /// <summary>
    /// For each displayed week, showID indexes myShows. Show 0 is always clickable, and any later
    /// show is clickable only when the show before it exists and is finished. Example with two
    /// shows where show 0 is finished and show 1 is not: showID 1 is clickable in the next color,
    /// showID 2 is locked because show 1 is unfinished, and showID 3 is locked because index 2 is
    /// past the list.
    /// </summary>
    public void CheckWeekButtons()
    {
        for (int i = 0; i < weekDisplays.Length; i++)
        {
            WeekItem weekItem = GamePlaySession.instance.GetWeekInCurrentMonth(i);
            // When a week is null, its display keeps whatever it showed before.
            if (weekItem != null)
            {
                weekDisplays[i].week = weekItem;

                int thisShow = weekItem.showID;
                ShowObject simShow = null;

                // simShow stays null when the show has no entry yet, and a null show counts as
                // unfinished.
                if (GamePlaySession.instance.myShows.Count > thisShow)
                {
                    simShow = GamePlaySession.instance.myShows[thisShow];
                }

                Image weekBackground = weekDisplays[i].gameObject.GetComponent<Image>();
                Image showIconBackground = weekDisplays[i].showIcon;
                if (thisShow == 0)
                {
                    weekDisplays[i].weekButton.interactable = true; //can be clicked

                    if (simShow != null && simShow.showFinished)
                    {
                        weekBackground.color = completeShowColor;
                        showIconBackground.color = completeShowColor;
                    }
                    else
                    {
                        weekBackground.color = nextShowColor;
                        showIconBackground.color = nextShowColor;
                    }
                }
                else
                {
                    int prevShow = thisShow - 1;
                    if (prevShow >= GamePlaySession.instance.myShows.Count)   //not enough shows in the myShow list, so there can be no result.
                    {
                        weekDisplays[i].weekButton.interactable = false; //unable to be clicked
                        weekBackground.color = lockedShowColor;
                        showIconBackground.color = lockedShowColor;
                    }
                    else
                    {
                        ShowObject prevSimShow = GamePlaySession.instance.myShows[prevShow];    //prevshow shows the most recent show
                        if (prevSimShow.showFinished)  //result is there
                        {
                            weekDisplays[i].weekButton.interactable = true; //can be clicked
                            if (simShow != null && simShow.showFinished)
                            {
                                weekBackground.color = completeShowColor;
                                showIconBackground.color = completeShowColor;
                            }
                            else
                            {
                                weekBackground.color = nextShowColor;
                                showIconBackground.color = nextShowColor;
                            }
                        }
                        else  //no result
                        {
                            weekDisplays[i].weekButton.interactable = false; //unable to be clicked
                            weekBackground.color = lockedShowColor;
                            showIconBackground.color = lockedShowColor;
                        }
                    }
                }
                weekDisplays[i].UpdateShowDisplay();
            }
        }
    }
}
