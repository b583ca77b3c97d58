using UnityEngine;

//shared UI settings, on the "UIManager" object
public class UIHelper : MonoBehaviour {

	public Font gameFont;
}
