/*
 * Fills the back of a mic spot card with its title, images, the two type bonuses, the minimum and
 * maximum number of wrestlers, and its flavor text. The card must be a MicSpotCardObject, and
 * every field must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardViewBackMicSpot : CardViewBack
{
    public Text cardTitle;
    public Image logoSprite, headshotSprite;
    public Text alignmentText;

    public Text minWrestlerText;
    public Text maxWrestlerText;
    public Text flavorText;

    public override void UpdateBackInfo(CardObject card)
    {
        Image thisImage = transform.parent.gameObject.GetComponent<Image>();
        thisImage.sprite = regCardBackSprite;

        cardTitle.text = card.name;

        logoSprite.sprite = card.logoImage;
        headshotSprite.sprite = card.headshotImage;

        MicSpotCardObject micSpot = (MicSpotCardObject)card;

        // The two type bonuses are shown joined, as "A & B".
        alignmentText.text = micSpot.bonuses.TypeBonusA + " & " + micSpot.bonuses.TypeBonusB;

        minWrestlerText.text = micSpot.wrestlerMin.ToString();
        maxWrestlerText.text = micSpot.wrestlerMax.ToString();
        flavorText.text = micSpot.flavorText;
    }
}
