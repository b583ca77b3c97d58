/*
 * Fills the back of a wrestler card with its foil or regular back sprite, images, status, style,
 * alignment, current stats and profile text. If the session has a GamePlaySession, it also checks
 * whether this wrestler holds the world, title or tag belt, by comparing card numbers. It then
 * sizes and shows the belt row to match. SetAverageImage is a separate helper that sets an image's
 * fill fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardViewBackWrestler : CardViewBack
{
    // template values
    // back card specific
    public Image logoSprite, headshotSprite;

    public Text statSkill, statPush, statMic, statPop, statusData, styleData, fanData, otherStatsData, cardDescription;

    public LayoutElement beltImages;
    public Image worldBeltImage, titleBeltImage, tagBeltImage;
    public Sprite worldChampionSprite, titleChampionSprite, tagChampionSprite;

    private GameSetupItems items;

    public override void UpdateBackInfo(CardObject card)
    {
        WrestlerCardObject wCard = (WrestlerCardObject)card;
        Image thisImage = transform.parent.gameObject.GetComponent<Image>();

        // Only a cardVersion of exactly "FOIL" gets the foil back, and every other value gets the
        // regular back.
        if (wCard.cardVersion == "FOIL")
        {
            thisImage.sprite = foilCardBackSprite;
        }
        else
        {
            thisImage.sprite = regCardBackSprite;
        }

        logoSprite.sprite = wCard.logoImage;
        headshotSprite.sprite = wCard.headshotImage;

        statusData.text = wCard.characterStatus;
        styleData.text = wCard.wrestlerType;
        fanData.text = wCard.cardAlignment;

        // This is an exact, case-sensitive match with "Good". Any other alignment is shown in
        // badColor.
        if (wCard.cardAlignment == "Good")
        {
            fanData.color = goodColor;
        }
        else
        {
            fanData.color = badColor;
        }

        // The current stat values are shown, not any base values.
        statSkill.text = wCard.skillCurrent.ToString();
        statMic.text = wCard.micCurrent.ToString();
        statPop.text = wCard.popCurrent.ToString();
        statPush.text = wCard.pushCurrent.ToString();
        otherStatsData.text = wCard.characterHeight + " " + wCard.characterWeight + " " + wCard.characterHometown;
        cardDescription.text = wCard.flavorText;

        if (beltImages != null)
        {
            bool isWorldChamp = false;
            bool isTitleChamp = false;
            bool isTagChamp = false;

            // Without a session, the belt row and the status text are left as an earlier call set
            // them.
            if (GamePlaySession.instance != null)
            {
                if (GamePlaySession.instance.worldChampion != null)
                {
                    if (GamePlaySession.instance.worldChampion.CardNumber == wCard.CardNumber)
                    {
                        isWorldChamp = true;
                    }
                }
                if (GamePlaySession.instance.titleChampion != null)
                {
                    if (GamePlaySession.instance.titleChampion.CardNumber == wCard.CardNumber)
                    {
                        isTitleChamp = true;
                    }
                }
                if (GamePlaySession.instance.tagChampions != null)
                {
                    // The whole tag team list is scanned, and null entries are skipped, so any one
                    // matching card number marks this wrestler as a tag champion.
                    foreach (WrestlerCardObject targetCard in GamePlaySession.instance.tagChampions)
                    {
                        if (targetCard != null)
                        {
                            if (targetCard.CardNumber == wCard.CardNumber)
                            {
                                isTagChamp = true;
                            }
                        }
                    }
                }

                // Holding any belt replaces the status with "CHAMP". The row starts at a height of
                // 40 and grows by 20 for each belt held, so a wrestler with the world and tag
                // belts gets a row of 80 showing two belt images.
                if (isWorldChamp || isTitleChamp || isTagChamp)
                {
                    beltImages.preferredHeight = 40.0f;
                    statusData.text = "CHAMP";
                    if (isWorldChamp)
                    {
                        beltImages.preferredHeight += 20.0f;
                        worldBeltImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        worldBeltImage.gameObject.SetActive(false);
                    }

                    if (isTitleChamp)
                    {
                        beltImages.preferredHeight += 20.0f;
                        titleBeltImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        titleBeltImage.gameObject.SetActive(false);
                    }

                    if (isTagChamp)
                    {
                        beltImages.preferredHeight += 20.0f;
                        tagBeltImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        tagBeltImage.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // A wrestler with no belt gets a row of height 0 with all three belts hidden.
                    // This also clears the belts left over from a champion this view showed
                    // before.
                    beltImages.preferredHeight = 0;
                    worldBeltImage.gameObject.SetActive(false);
                    titleBeltImage.gameObject.SetActive(false);
                    tagBeltImage.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// fillAmount is the fraction of the image that is drawn, so avg is read as a fraction and 0.5
    /// draws half. It only changes what is drawn when the Image uses a filled type.
    /// </summary>
    public void SetAverageImage(Image img, float avg)
    {
        img.fillAmount = avg;
    }
}
