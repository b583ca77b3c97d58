/*
 * Holds the icon sprite for one show type.
 */
using UnityEngine;

[System.Serializable]
public class ShowIconset {

	public Sprite showIcon;
}
