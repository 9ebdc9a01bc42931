/*
 * Runs the main menu. It resets the "timesPlayed" preference to 0 once before the first scene
 * loads and again on each Start, and requests a banner from the tagged ad object. Its button
 * handlers load scenes named in its public fields, hide the panel, or open outside pages in the
 * browser.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.SqliteClient;
using UnityEngine.SceneManagement;

public class loadPackOpenScene : MonoBehaviour {
	
	public string packOpenScene;
	public string showPackScene;	
	public string myClub;

	public GameObject panel;
	public GameObject UnityAdManager; 

	void Start()
	{
		PlayerPrefs.SetInt ("timesPlayed", 0);
		UnityAdManager = GameObject.FindGameObjectWithTag("adObject");
		UnityAdManager.GetComponent<unityAdManager> ().RequestBanner ();
	}

	/// <summary>
	/// Unity calls this once at launch before the first scene loads, whether or not this component
	/// is in that scene.
	/// </summary>
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void OnBeforeSceneLoadRuntimeMethod () {
		Debug.Log ("Before scene loaded");
		PlayerPrefs.SetInt ("timesPlayed", 0);
	}

	public void StartOpening() {
		SceneManager.LoadScene (packOpenScene);
	}

	public void ShowSavedPacks() {
		SceneManager.LoadScene (showPackScene);
	}

	public void MyClub() {
		SceneManager.LoadScene (myClub);
	}

	public void closePanel() {
		panel.SetActive (false);
	}

	public void downloadNew() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ralneza.packopener19");
		panel.SetActive (false);
	}

	public void privacy() {
		Application.OpenURL ("https://ralneza.com/privacy-policy.html");
	}
}
