/*
 * Opens the given link through Unity, so UI events can call Open with it.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour 
{
	public void Open(string url)
	{
		Application.OpenURL(url);
	}
}
