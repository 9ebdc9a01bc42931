/*
 * Loads the scene named by packOpenScene when StartOpening is called, unless canSwitch is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadStartScene : MonoBehaviour
{
	public string packOpenScene;
	public bool canSwitch;

    // Use this for initialization
    void Start()
    {
		canSwitch = true;
    }

	public void StartOpening() {
		if(canSwitch) {
			SceneManager.LoadScene(packOpenScene);
        }
    }
}
