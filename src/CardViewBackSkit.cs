/*
 * Fills the back of a skit card with its title, images, wrestler type, the minimum and maximum
 * number of wrestlers, and its flavor text. The card must be a SkitCardObject, and every UI field
 * must be assigned, since none is checked for null.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardViewBackSkit : CardViewBack
{
    public Text cardTitle;
    public Image logoSprite, headshotSprite;
    public Text wrestlerTypeText;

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

        SkitCardObject skit = (SkitCardObject)card;

        wrestlerTypeText.text = skit.wrestlerType;

        minWrestlerText.text = skit.wrestlerMin.ToString();
        maxWrestlerText.text = skit.wrestlerMax.ToString();
        flavorText.text = skit.flavorText;
    }
}
