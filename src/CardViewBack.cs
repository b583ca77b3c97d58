using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for the card-back views; each subclass casts the card to its own type and fills its own
/// fields, and expects its parent object to carry the Image that shows the back sprite.
/// </summary>
public abstract class CardViewBack : MonoBehaviour
{
    // REFERENCES TO THE CARD BACK (REQUIRED)
    public Color goodColor;
    public Color badColor;
    public Sprite regCardBackSprite;
    public Sprite foilCardBackSprite;

    public abstract void UpdateBackInfo(CardObject card);
}
