/*
 * Holds a list of Text objects and a size modifier defaulting to 6.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardTextSizeCheck : MonoBehaviour {

    public List<Text> textObjects = new List<Text>();
    public int sizeModifier = 6;
}
