/*
 * Fills the back of a match card with its logo, headshot, four stat bonuses, cost, wrestler type
 * and flavor text. Every field is used without a null check, so all of them must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardViewBackMatch : CardViewBack
{
    public Image cardLogo;
    public Image headshotSprite;

    public Text skillValue;
    public Text popValue;
    public Text pushValue;
    public Text micValue;
    public Text costToPlayValue;
    public Text wrestlerType;
    public Text flavorText;

    public override void UpdateBackInfo(CardObject card)
    {
        // The card is cloned first, and every value shown is read from the clone.
        card = card.Clone();
        Image thisImage = transform.parent.gameObject.GetComponent<Image>();
        thisImage.sprite = regCardBackSprite;

        cardLogo.sprite = card.logoImage;
        headshotSprite.sprite = card.headshotImage;
        MatchCardObject match = (MatchCardObject)card;

        skillValue.text = "+" + match.bonuses.Skill;

        popValue.text = "+" + match.bonuses.Pop;

        pushValue.text = "+" + match.bonuses.Push;

        micValue.text = "+" + match.bonuses.Mic;

        // A cost of 0 shows "FREE", and any other cost shows with a dollar sign, so 250 shows
        // "$250".
        if (match.costToPlay == 0)
        {
            costToPlayValue.text = "FREE";
        }
        else
        {
            costToPlayValue.text = "$" + match.costToPlay;
        }
        // Joining with "" turns wrestlerType into text whatever its type is.
        wrestlerType.text = "" + match.wrestlerType;

        flavorText.text = match.flavorText;
    }
}
