using UnityEngine;

/// <summary>
/// One show: a template in GameSetupItems.ShowTypes, or the player's copy in myShows once its
/// week is opened.
/// </summary>
[System.Serializable]
public class ShowObject {

    public string showName;
    public string displayTitle;
    public bool isP4V;
    public PopUpMessage showPopUp;
    public bool popUpClear;

    public SegmentObject[] segments;

    public bool showFinished;
    public bool showResults;
    public int showEarnings;
    //the venue card whose attendance pays the show
    public int venueID;

    //a deep copy through bytes, so the template stays as it was
    public ShowObject Clone() {
        return (ShowObject)CardObject.ByteArrayToObject(CardObject.ObjectToByteArray(this));
    }

    //the mean of the segments' star ratings, 0 with none
    public float GetStarRating() {
        if (segments == null || segments.Length == 0) {
            return 0f;
        }
        float total = 0f;
        foreach (SegmentObject segment in segments) {
            total += segment.GetStarRating();
        }
        return total / segments.Length;
    }
}
