/*
 * Fills the back of a venue card with its title, headshot, cost, capacity, flavor text, and which
 * kind of show it can be used for. The card must be a VenueCardObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardViewBackVenue : CardViewBack
{
    public Text cardTitle;
    public Image headshotSprite;

    public Text flavorText, costText, capacityText, usageType;

    public override void UpdateBackInfo(CardObject card)
    {
        Image thisImage = transform.parent.gameObject.GetComponent<Image>();
        thisImage.sprite = regCardBackSprite;

        cardTitle.text = card.name;
        headshotSprite.sprite = card.headshotImage;


        VenueCardObject venueCard = (VenueCardObject)card;

        // A cost of 0 shows "FREE", and any other cost shows with a dollar sign, so 500 shows
        // "$500".
        if (venueCard.costToPlay == 0)
        {
            costText.text = "FREE";
        }
        else
        {
            costText.text = "$" + venueCard.costToPlay;
        }
        // Joining with "" turns the capacity number into text.
        capacityText.text = "" + venueCard.capacity;
        flavorText.text = venueCard.flavorText;

        // "REG" shows "Non-P4Vs", "P4V" shows "P4V"; any other value falls through to "All".
        if (venueCard.venueLimit == "REG")
        {
            usageType.text = "Non-P4Vs";
        }
        else if (venueCard.venueLimit == "P4V")
        {
            usageType.text = "P4V";
        }
        else
        {
            usageType.text = "All";
        }

    }
}
