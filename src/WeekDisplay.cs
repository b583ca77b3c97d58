/*
 * Shows one calendar week's show in the UI and opens the matching screen when the week is chosen.
 * Both methods get the show through WeekItem.GetShow and find the UIManager object by name on each
 * call. OpenShowSetup picks the Now You Know panel, the results panel for a finished show, or the
 * setup panel, and can then show the show's pop-up once. UpdateShowDisplay sets the icon, title,
 * earnings, rating and lock label from the show's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeekDisplay : MonoBehaviour {

    /// <summary>
    /// GetShow returns the session's stored show for week.showID, or builds a fresh one from
    /// week.showTypeID.
    /// </summary>
    public WeekItem week;

    public Image showIcon;
    public Text weekName;
    public Text showName;
    public Text showLockStatus;
    public Text showEarnings;
    public Image showRating;

    public Button weekButton;

    GameObject UIManager;
    GameObject playerHUD;

    public void OpenShowSetup()
    {
        UIManager = GameObject.Find("UIManager");
        playerHUD = UIManager.GetComponent<UIManagerScript>().PlayerHUD;
        ShowObject show = week.GetShow();
        Animator openMenu = null;
        // The name check comes first, so a Now You Know show opens its own panel even when it is
        // finished.
        if (show.showName == "Now You Know")
        {
            Animator NYKPanel = UIManager.GetComponent<UIManagerScript>().NowYouKnowScreen;
            // An early return here also skips the pop-up step, because no panel was opened.
            if (NYKPanel == null)
            {
                return;
            }
            NowYouKnow NYKScreen = NYKPanel.GetComponent<NowYouKnow>();
            NYKScreen.OpenNowYouKnowPanel(week);
            openMenu = NYKPanel;
        }
        else if(show.showFinished)
        {
            Animator showResultsPanel = UIManager.GetComponent <UIManagerScript>().ShowResultsScreen;
            if (showResultsPanel == null) {
                return;
            }
            ShowResults showResultsScript = showResultsPanel.gameObject.GetComponent<ShowResults>();
            showResultsScript.SetResultsData(week);
            showResultsScript.oldResult = true;
            // The HUD is hidden only on the results path; the other two panels leave it as it is.
            if (playerHUD != null) {
                playerHUD.SetActive(false);
            }
            if (ScreenHandler.current != null && showResultsPanel != null) {
                ScreenHandler.current.OpenPanel(showResultsPanel);
            }
            openMenu = showResultsPanel; 
        }else
        {
            Animator showSetupPanel = UIManager.GetComponent<UIManagerScript>().ShowSetupScreen;
            if (showSetupPanel == null)
            {
                return;
            }
            ShowSetup showSetupScreen = showSetupPanel.GetComponent<ShowSetup>();
            showSetupScreen.OpenShowSetupPanel(week);
            // The setup panel stores the show, so its pop-up is cleared on the stored copy.
            show = week.GetShow();
            openMenu = showSetupPanel; 
        }if(!show.showFinished && show.showPopUp != null && !string.IsNullOrEmpty(show.showPopUp.message) && !show.popUpClear && !GamePlaySession.instance.newGamePlus)
        {
            // Reached after any of the three branches when the show is unfinished, has a non-empty
            // pop-up message, has not shown it yet and the session is not new game plus; the
            // pop-up opens over openMenu.
            PopUpWindow popUpScreen = UIManager.GetComponent<UIManagerScript>().popUpWindow;
            if (popUpScreen != null)
            {
                popUpScreen.OpenPopUpWindow(new PopUpMessage[] { show.showPopUp }, openMenu, false);
            }
            // Set even when no pop-up window exists, so the message is offered at most once per
            // show object.
            show.popUpClear = true;
        }
    }

    public void UpdateShowDisplay()
    {
        // Looked up again here because UpdateShowDisplay can run before OpenShowSetup has set the
        // field.
        UIManager = GameObject.Find("UIManager");
        ShowObject show = week.GetShow();
        if (show != null)
        {
            if (weekName != null)
            {
                if (show.showName == "Now You Know")
                {
                    weekName.text = "Now You Know!";
                }
                else
                {
                    weekName.text = week.weekName;
                }
            }
            if (showIcon != null)
            {
                ShowIcons icons = UIManager.GetComponent<ShowIcons>();
                if (icons != null) {
                    // The P4V or default icon is only a fallback; a per-type iconset that has a
                    // sprite replaces it.
                    if (show.isP4V)
                    {
                        showIcon.sprite = icons.p4vIcon;
                    }
                    else
                    {
                        showIcon.sprite = icons.defaultIcon;
                    }
                    // Bounds check on the icon list: with four iconsets, a showTypeID of 4 or more
                    // keeps the fallback icon.
                    if(icons.showIconsets.Length > week.showTypeID)
                    {
                        ShowIconset iconset = icons.showIconsets[week.showTypeID];
                        if(iconset.showIcon != null)
                        {
                            showIcon.sprite = iconset.showIcon;
                        }
                    }
                }
            }
            if (showName != null)
            {
                // An empty displayTitle hides the name text instead of showing a blank label.
                if (!string.IsNullOrEmpty(show.displayTitle))
                {
                    showName.text = show.displayTitle;
                    showName.gameObject.SetActive(true);
                }
                else
                {
                    showName.gameObject.SetActive(false);
                }
            }
            // Earnings and rating appear only when the show both has results and is finished;
            // otherwise both are hidden.
            if (show.showResults && show.showFinished)
            {
                if (showEarnings != null)
                {
                    showEarnings.gameObject.SetActive(true);
                    showEarnings.text = "Earned $" + show.showEarnings;
                }
                if (showRating != null)
                {
                    // The parent is toggled, so the rating image's container shows and hides along
                    // with it.
                    showRating.transform.parent.gameObject.SetActive(true);
                    showRating.fillAmount = show.GetStarRating();
                }
            }
            else
            {
                if (showEarnings != null)
                {
                    showEarnings.gameObject.SetActive(false);
                }
                if (showRating != null)
                {
                    showRating.transform.parent.gameObject.SetActive(false);
                }
            }
            if (showLockStatus != null)
            {
                // Finished takes priority; an unfinished week reads Up Next! only while its button
                // is interactable.
                if (show.showFinished)
                {
                    showLockStatus.text = "In The Books!";
                }else if (weekButton.interactable)
                {
                    showLockStatus.text = "Up Next!";
                }
                else
                {
                    showLockStatus.text = "Locked!";
                }
            }
        }
    }
}
