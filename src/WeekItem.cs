/*
 * Identifies a week's show by showID and showTypeID. GetShow returns the session's stored show at
 * index showID when there is one, and otherwise clones the ShowTypes template at showTypeID.
 */
using UnityEngine;

[System.Serializable]
public class WeekItem {
    public int weekNum;
    public string weekName;
    public int showID;
    public int showTypeID;

    public ShowObject GenerateShow()
    {
        return GameObject.Find("UIManager").GetComponent<GameSetupItems>().ShowTypes[showTypeID].Clone();
    }

    public ShowObject GetShow()
    {
        ShowObject show;
        if (GamePlaySession.instance != null && showID < GamePlaySession.instance.myShows.Count)
        {
            show = GamePlaySession.instance.myShows[showID];
        }
        else
        {
            show = GenerateShow();
        }
        return show;
    }
}
