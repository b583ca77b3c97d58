using UnityEngine;

//the calendar's show icons, on the "UIManager" object; showIconsets is indexed by show type
public class ShowIcons : MonoBehaviour {

	public Sprite defaultIcon;
	public Sprite p4vIcon;
	public ShowIconset[] showIconsets;
}
