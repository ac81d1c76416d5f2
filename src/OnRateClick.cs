/*
 * Button handler that opens the game's store page so the player can rate it.
 */
using UnityEngine;

public class OnRateClick : MonoBehaviour {

    public void OnRateButtonClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldeno.thesnake");
    }
}
