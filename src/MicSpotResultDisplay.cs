/*
 * Renders the outcome of a mic spot segment held in the inherited segment field. It first calls
 * segment.GetResults, then sizes the row and fills up to five wrestler rows with headshots and
 * positive mic skill gains. It sets the star fill and the icon, and builds the body text from the
 * main card's pass or fail line with the wrestlers' names spliced in. Icon and headshot
 * backgrounds are tinted yellow on a pass and white on a fail.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MicSpotResultDisplay : ResultDisplay {

    public Text segmentTitle;

    public Image segmentIcon;
    public Image[] wrestlerHeadshots;

    public Text[] wrestlerSkills;
    public Image segmentRating;

    public Text segmentText;

    public override void UpdateResultData ()
    {
        if (segment != null)
        {
            if (segment.cards != null)
            {
                // GetResults runs before anything is read, so team1, team1SkillChange,
                // segmentPassed and the star rating below reflect its outcome.
                segment.GetResults();
                
                LayoutElement uiLayout = this.gameObject.GetComponent<LayoutElement>();
                if (uiLayout != null)
                {
                    // A lone speaker gets a 300-unit row; two or more get 400.
                    if (segment.team1.Length < 2)
                    {
                        uiLayout.preferredHeight = 300;
                    }
                    else
                    {
                        uiLayout.preferredHeight = 400;
                    }
                }
                
                segmentTitle.text = segment.segmentTitle;

                // Five rows, index 0 to 4, so wrestlerSkills and wrestlerHeadshots need at least
                // five entries. A row's parent is shown only when team1 has a non-null wrestler at
                // that index and hidden otherwise.
                for (int i = 0; i <= 4; i++)
                {
                    if (segment.team1.Length > i)
                    {
                        if (segment.team1[i] != null)
                        {
                            wrestlerSkills[i].transform.parent.gameObject.SetActive(true);
                            wrestlerHeadshots[i].sprite = segment.team1[i].headshotImage;

                            // Only gains are printed: a change of 2 reads "+2 MIC!", while zero or
                            // a loss leaves the line blank.
                            if(segment.team1SkillChange[i] > 0)
                            {
                                wrestlerSkills[i].text = "+" + segment.team1SkillChange[i].ToString() + " MIC!";
                            }
                            else
                            {
                                wrestlerSkills[i].text = string.Empty;
                            }

                        }
                        else
                        {
                            wrestlerSkills[i].transform.parent.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        wrestlerSkills[i].transform.parent.gameObject.SetActive(false);
                    }
                }

                // The rating is used directly as the star image's fill fraction, which Unity reads
                // in the 0 to 1 range.
                segmentRating.fillAmount = segment.GetStarRating();

                // Slot 0 holds the mic spot card, which supplies the icon and both the pass and
                // the fail text.
                MicSpotCardObject mainCard = (MicSpotCardObject)segment.cards[0];
                if (mainCard != null)
                {
                    if (segmentIcon != null)
                    {
                        segmentIcon.sprite = mainCard.headshotImage;

                        Image iconBackground = segmentIcon.transform.parent.gameObject.GetComponent<Image>();
                        if (iconBackground != null)
                        {
                            if (segment.segmentPassed)
                            {
                                iconBackground.color = Color.yellow;
                            }
                            else
                            {
                                iconBackground.color = Color.white;
                            }
                        }
                    }

                    string tempString= string.Empty;

                    if (segment.segmentPassed)
                    {
                        tempString = mainCard.result.Pass;
                    }
                    else
                    {
                        tempString = mainCard.result.Fail;
                    }

                    // Each "(WRESTLER)" token takes the next wrestler's name, and once the tokens
                    // run out the remaining names go after the last inserted one. With "(WRESTLER)
                    // grabs the mic." and the names Ace, Bo and Cy: Ace replaces the token (end
                    // 3), ", Bo" goes in at 3 (end 7), and the last name gets " and ". The result
                    // is "Ace, Bo and Cy grabs the mic."
                    int stringReplaceStart = -1;
                    int stringReplaceEnd = 0;

                    for (int i = 0; i < segment.team1.Length; i++)
                    {
                        stringReplaceStart = tempString.IndexOf("(WRESTLER)");

                        if (stringReplaceStart > -1)
                        {
                            string currentName = segment.team1[i].name.Trim();

                            // 10 is the length of "(WRESTLER)", so exactly the token is removed
                            // before the name is inserted at the same position.
                            tempString = tempString.Remove(stringReplaceStart, 10);
                            tempString = tempString.Insert(stringReplaceStart, currentName);

                            stringReplaceEnd = stringReplaceStart + currentName.Length;
                        }
                        else
                        {
                            string currentName = string.Empty;

                            if (i == segment.team1.Length-1)
                            {
                                currentName = " and " + segment.team1[i].name.Trim();
                            }
                            else
                            {
                                currentName = ", " + segment.team1[i].name.Trim();
                            }

                            tempString = tempString.Insert(stringReplaceEnd, currentName);
                            stringReplaceEnd += currentName.Length;
                        }
                    }

                    segmentText.text = tempString;

                    // Every headshot background, including those in hidden rows, gets the same
                    // pass or fail tint as the icon background.
                    foreach (Image headshot in wrestlerHeadshots)
                    {
                        Image headshotBackground = headshot.transform.parent.gameObject.GetComponent<Image>();
                        if (headshotBackground != null)
                        {
                            if (segment.segmentPassed)
                            {
                                headshotBackground.color = Color.yellow;
                            }
                            else
                            {
                                headshotBackground.color = Color.white;
                            }
                        }
                    }
                }
                else
                {
                    // Without a mic spot card only the body text is cleared; the rows and rating
                    // above are already filled.
                    segmentText.text = string.Empty;
                }
            }
        }
    }
}
