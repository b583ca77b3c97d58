using UnityEngine;

//the store's swipe area: while it is enabled, a swipe turns the store's card; the store turns it off while a purchase is being confirmed
public class SwipeInteraction : MonoBehaviour {

	public StoreScreenScript storeCardScreen;

	public void UserSwipeLeft(){
		if (enabled){
			storeCardScreen.UserSwipeLeft();
		}
	}

	public void UserSwipeRight(){
		if (enabled){
			storeCardScreen.UserSwipeRight();
		}
	}
}
