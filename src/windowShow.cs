using UnityEngine;

/// <summary>
/// Shows the player a short message (a toast). This host has no phone UI, so the message goes out
/// through Debug.Log, the console being its screen.
/// </summary>
public class windowShow : MonoBehaviour
{
	public void showToastOnUiThread(string toastString)
	{
		Debug.Log(toastString);
	}
}
