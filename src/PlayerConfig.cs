/*
 * On start, reads the ExperiencedPlayer preference with a default of 0.
 */
using UnityEngine;

public class PlayerConfig : MonoBehaviour {

    void Start()
    {
        PlayerPrefs.GetInt("ExperiencedPlayer", 0);
    }
}
