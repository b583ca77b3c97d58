/*
 * Each InfoCash writes one number into its own Text, chosen by myType: an item's cash or token
 * cost passed in, or the session's cash or tokens read from GamePlaySession. Callers can call
 * every method, but only the one matching myType changes anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoCash : MonoBehaviour {

    public InfoType myType;
    public Color positiveCashColor = Color.green;
    public Color negativeCashColor = Color.red;
	// Use this for initialization

	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void ItemCost(int cost) {
        if (myType == InfoType.CASH_COST) {
            GetComponent<Text>().text = cost.ToString();
        }
    }
    public void ItemTokenCost(int cost) {
        if (myType == InfoType.TOKENS_COST) {
            GetComponent<Text>().text = cost.ToString();
        }
    }

    public void ShowMyCash() {
        if (myType == InfoType.MY_CASH) {
            Text myText = GetComponent<Text>();
            myText.text = GamePlaySession.instance.myCash.ToString();
            // Every Text under the parent, this one included, takes the negative color when cash
            // is below zero and the positive color at zero or above.
            Text[] texts = myText.gameObject.transform.parent.gameObject.GetComponentsInChildren<Text>();
            foreach (Text t in texts) {
                if (GamePlaySession.instance.myCash < 0) {
                    t.color = negativeCashColor;
                } else {
                    t.color = positiveCashColor;
                }
            }
        }
    }
    public void ShowMyTokens() {
        if (myType == InfoType.MY_TOKENS) {
            GetComponent<Text>().text = GamePlaySession.instance.myTokens.ToString();
        }
    }
}
