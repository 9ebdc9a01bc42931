/*
 * Runs a save-pack dialog and a restart button. saveDialog and closeDialog show or hide the panel.
 * okDialog collects the forSave code from each of the eight player card objects, checks the typed
 * pack name, and stores the pack with the current score text in savedPacks.db. It reports the
 * outcome through a windowShow toast. NewGame loads the scene named by startagain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadSceneBtn : MonoBehaviour
{
    public string startagain;
    public GameObject panel;
    public Text packName;
    public Text currentScore;

    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject player5;
    public GameObject player6;
    public GameObject player7;
    public GameObject player8;

    string selectedPlayer1;
    string selectedPlayer2;
    string selectedPlayer3;
    string selectedPlayer4;
    string selectedPlayer5;
    string selectedPlayer6;
    string selectedPlayer7;
    string selectedPlayer8;

    int successTest;

    // Use this for initialization
    void Start()
    {

    }

	public void NewGame() {
		SceneManager.LoadScene (startagain);
	}

	/// <summary>
	/// Returns true for an empty string or one made only of space characters; a tab or any other
	/// character counts as content, so "\t" returns false.
	/// </summary>
	public bool ConsistsOfWhiteSpace(string s) {
		foreach (char c in s) {
			if (c != ' ')
				return false;
		}

		return true;
	}

    public void saveDialog() {
        panel.SetActive(true);
    }

    public void closeDialog() {
        panel.SetActive(false);
    }

    public void okDialog() {
        windowShow ws = GetComponent<windowShow>();
        // Each player object must carry a loadPlayerImageFull component, whose forSave code is
        // filled in during that component's Start.
        selectedPlayer1 = player1.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer2 = player2.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer3 = player3.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer4 = player4.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer5 = player5.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer6 = player6.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer7 = player7.GetComponent<loadPlayerImageFull>().forSave;
        selectedPlayer8 = player8.GetComponent<loadPlayerImageFull>().forSave;

        dbAccess db = GetComponent<dbAccess>();
        // The database is opened before the name check, so the single CloseDB below runs after
        // both the rejected path and the insert path.
        db.OpenStaticDB("savedPacks.db");
		if (packName.text == string.Empty || ConsistsOfWhiteSpace(packName.text)) {
			ws.showToastOnUiThread ("FAILED: Invalid name!");
		} else {
			successTest = db.InsertIntoPackSave (packName.text, selectedPlayer1, selectedPlayer2,
				selectedPlayer3, selectedPlayer4, selectedPlayer5, selectedPlayer6, selectedPlayer7, selectedPlayer8, currentScore.text);
			// A return of 1 means the row was inserted; any other value is reported to the user as
			// a duplicate pack name.
			if (successTest == 1) {
				ws.showToastOnUiThread ("Pack saved!");
			} else {
				ws.showToastOnUiThread ("FAILED: There is pack with same name!");
			}
		}
        db.CloseDB();
        panel.SetActive(false);
    }
}
