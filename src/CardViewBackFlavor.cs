/*
 * Fills the back of a flavor card with its title, images, the logos of the two wrestlers it needs,
 * its stat bonuses, its alignment and its text. The card must be a FlavorCardObject, or the cast
 * throws. Each UI field is optional, and a field that is not assigned is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardViewBackFlavor : CardViewBack
{
    // template values
    // back card specific
    public Text cardTitle, flavorCardClass, flavorType, AlignmentValue, SkillValue, MicValue, PopValue, PushValue, MatchValue, CashValue, LimitValue, cardDescription;

    // regular image
    public Image headshotSprite, logoSprite, wrestler1Sprite, wrestler2Sprite;

    public override void UpdateBackInfo(CardObject card)
    {
        // The back sprite is set on the parent's Image, not on this object's own Image.
        Image thisImage = transform.parent.gameObject.GetComponent<Image>();
        thisImage.sprite = regCardBackSprite;

        if (cardTitle)
        {
            cardTitle.text = card.name;
        }

        if (headshotSprite)
        {
            headshotSprite.sprite = card.headshotImage;
        }

        if (logoSprite)
        {
            logoSprite.sprite = card.logoImage;
        }

        FlavorCardObject flavorCard = (FlavorCardObject)card;

        if (wrestler1Sprite)
        {
            GameSetupItems items = GamePlaySession.instance.GSI;
            // CardA is looked up by card number among the wrestlers, so it must be a wrestler's
            // card number.
            WrestlerCardObject wrestler = (WrestlerCardObject)items.wrestlers.cards[flavorCard.unlockRequirements.CardA].Clone();
            wrestler1Sprite.sprite = wrestler.logoImage;
        }

        if (wrestler2Sprite)
        {
            GameSetupItems items = GamePlaySession.instance.GSI;
            // CardB works the same way as CardA: it is looked up among the wrestlers, cloned, and
            // only its logo is used.
            WrestlerCardObject wrestler2 = (WrestlerCardObject)items.wrestlers.cards[flavorCard.unlockRequirements.CardB].Clone();
            wrestler2Sprite.sprite = wrestler2.logoImage;
        }

        if (SkillValue)
        {
            // Bonuses are shown with a plus sign, so a Skill of 2 shows "+2".
            SkillValue.text = "+" + flavorCard.bonuses.Skill;
        }

        if (MicValue)
        {
            MicValue.text = "+" + flavorCard.bonuses.Mic;
        }

        if (PopValue)
        {
            PopValue.text = "+" + flavorCard.bonuses.Pop;
        }

        if (PushValue)
        {
            PushValue.text = "+" + flavorCard.bonuses.Push;
        }

        if (MatchValue)
        {
            MatchValue.text = "+" + flavorCard.bonuses.Match;
        }

        if (CashValue)
        {
            // Cash gets a dollar sign after the plus, so 50 shows "+$50".
            CashValue.text = "+$" + flavorCard.bonuses.Cash;
        }

        if (AlignmentValue)
        {
            AlignmentValue.text = flavorCard.characterAlignment;
            // This is an exact, case-sensitive match: only "GOOD" gets goodColor, and every other
            // value, including null, gets badColor.
            if (flavorCard.characterAlignment == "GOOD")
            {
                AlignmentValue.color = goodColor;
            }
            else
            {
                AlignmentValue.color = badColor;
            }
        }
        if (cardDescription)
        {
            cardDescription.text = flavorCard.flavorText;
        }
    }
}
