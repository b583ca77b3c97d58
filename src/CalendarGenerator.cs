using UnityEngine;

/// <summary>
/// The calendar's settings, on the "UIManager" object: how many years, and the show types of
/// each week (indices into GameSetupItems.ShowTypes).
/// </summary>
public class CalendarGenerator : MonoBehaviour {

    public int numberOfYears;
    public int nowYouKnowShowType;

    public int tutorialWeek1ShowType;
    public int tutorialWeek2ShowType;
    public int tutorialWeek3ShowType;
    public int tutorialWeek4ShowType;

    public int[] week1ShowTypes;
    public int[] week2ShowTypes;
    public int[] week3ShowTypes;
    public int[] week4ShowTypes;
}
