/*
 * Button handler that opens a store listing page in the device's browser or store app.
 */
using UnityEngine;

public class OnMoreGamesClick : MonoBehaviour {

    public void OnMoreGamesButtonClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=veldeno79");
    }
}
