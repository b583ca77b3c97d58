using UnityEngine;

//the store's swipe area; the store turns it off while a purchase is being confirmed
public class SwipeInteraction : MonoBehaviour {
}
