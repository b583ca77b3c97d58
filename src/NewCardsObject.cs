using UnityEngine;
using System.Collections.Generic;

//cards that the player gets, with the message that shows them
public class NewCardsObject {

	public List<CardObject> cards = new List<CardObject>();
	public PopUpMessage message;
}
