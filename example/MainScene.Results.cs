/*
 * Builds the show results panel: a ShowResults component linked to a show name, earnings, a star
 * rating and one mic spot result row, plus a done button that returns to the calendar. MicResult
 * builds that row with an icon box and five wrestler boxes, each holding a headshot and a gain
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The results screen with its mic spot rows.</summary>
public static partial class MainScene
{
    static void BuildResults()
    {
        Animator panel = Panel("ShowResultsPanel");
        uiManager.ShowResultsScreen = panel;
        ShowResults results = panel.gameObject.AddComponent<ShowResults>();
        results.showName = Label(panel.gameObject, "ResultsShowName");
        results.showEarnings = Label(panel.gameObject, "ResultsEarnings");
        results.showRating = Picture(panel.gameObject, "ResultsRating", "stars");
        // Only one mic spot row exists, named MicResult1.
        results.micSpotResults = new[] { MicResult(panel, "MicResult1") };
        Press(panel.gameObject, "ResultsDone", uiManager.GoToCalendar);
    }

    //a mic spot row: the card's icon in a box, and for each wrestler a box with headshot and gain
    static MicSpotResultDisplay MicResult(Animator panel, string name)
    {
        // The row starts inactive. The LayoutElement added next lets a layout size it.
        GameObject row = Obj(name, panel.gameObject, false);
        row.AddComponent<LayoutElement>();
        MicSpotResultDisplay display = row.AddComponent<MicSpotResultDisplay>();
        display.segmentTitle = Label(row, name + "Title");
        GameObject iconBox = Obj(name + "IconBox", row);
        iconBox.AddComponent<Image>();
        display.segmentIcon = Picture(iconBox, name + "Icon");
        display.wrestlerHeadshots = new Image[5];
        display.wrestlerSkills = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // Each wrestler box, for example "MicResult1Wrestler2", has its own Image and holds
            // that wrestler's headshot and gain label.
            GameObject box = Obj(name + "Wrestler" + (i + 1), row);
            box.AddComponent<Image>();
            display.wrestlerHeadshots[i] = Picture(box, name + "Headshot" + (i + 1));
            display.wrestlerSkills[i] = Label(box, name + "Gain" + (i + 1));
        }
        display.segmentRating = Picture(row, name + "Rating", "stars");
        display.segmentText = Label(row, name + "Text");
        return display;
    }
}
