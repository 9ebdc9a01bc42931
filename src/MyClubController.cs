using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MyClubController : MonoBehaviour
{
    //This script will update the clubname in myclub scene
    public Text clubNameInput;
    public Text clubName;
    public GameObject NamePanel;
    public GameObject DeletePanel;
    public GameObject toHide1;

    // Start is called before the first frame update
    void Start()
    {
        updateClubName(); //updates the club name from Playerpref
    }

    /// <summary>
    /// Only the space character counts as blank here, so a name made only of tabs passes. An empty
    /// string returns true.
    /// </summary>
    public bool ConsistsOfWhiteSpace(string s)
    {
        foreach (char c in s)
        {
            if (c != ' ')
            {
                return false;
            }
        }
        return true;
    }

    public void changeDialog() //called from Ok! button
    {      
        windowShow loadObj = this.GetComponent<windowShow>();

        //validate for empty strings    
        if (clubNameInput.text == string.Empty || ConsistsOfWhiteSpace(clubNameInput.text))
        {
            loadObj.showToastOnUiThread("FAILED: Invalid name!");
        }
        else
        {
            //set the playerpref with the input club name
            PlayerPrefs.SetString("clubName", clubNameInput.text);
            updateClubName();
        }
        // The panel closes whether the name was saved or rejected, so a rejected name must be
        // typed again after reopening.
        NamePanel.SetActive(false);

        //only in myclub scene
        if (toHide1)
        {
            toHide1.SetActive(true);
        }
    }

    //close the change name dialog box
    public void noDialog()
    {
        updateClubName();
        NamePanel.SetActive(false);

        //only in myclub scene
        if (toHide1)
        {
            toHide1.SetActive(true);
        }
    }

    //close the delete club dialog box
    public void noDialogDelete()
    {
        updateClubName();
        DeletePanel.SetActive(false);

        //only in myclub scene
        if (toHide1)
        {
            toHide1.SetActive(true);
        }
    }

    //start the startscene
    public void goBackDialog()
    {
        SceneManager.LoadScene("StartScene");
    }

    //load the myplayers scene
    public void myPlayersDialog()
    {
        SceneManager.LoadScene("myPlayers");
    }

    //show the change name panel dialog
    public void showChangeNameDialog()
    {
        NamePanel.SetActive(true);
        //only in myclub scene
        if (toHide1)
        {
            toHide1.SetActive(false);
        }
    }

    //show the delete club panel dialog
    public void showDeleteClubDialog()
    {
        DeletePanel.SetActive(true);
        //only in myclub scene
        if (toHide1)
        {
            toHide1.SetActive(false);
        }
    }

    //deletes the clubs data such as packs and players then load startscene
    public void OkDeleteClub()
    {
        //open the savedplayers.db and delete all rows
        dbAccess db = this.GetComponent<dbAccess>();
        // Both databases go through the same dbAccess component, so each delete acts on whichever
        // file was opened last before it.
        db.OpenStaticDB("savedPlayers.db");
        db.DeleteSavedPlayers();

        //open the savedpacks.db and delete all rows
        db.OpenStaticDB("savedPacks.db");
        // "all" is passed here, while deletePack in ShowOrDelete passes a single pack name to the
        // same method.
        db.DeleteRowSavedPack("all");
        db.CloseDB();

        //set highscore to 0
        PlayerPrefs.SetInt("HighScore", 0);

        //show toast notification
        windowShow loadObj = this.GetComponent<windowShow>();
        // The club name must be reset before noDialogDelete runs, because that call refreshes the
        // label through updateClubName.
        loadObj.showToastOnUiThread("Club reseted!");

        //set the club name to My Club FC
        PlayerPrefs.SetString("clubName", "My Club FC");

        //close the dialog
        noDialogDelete();
    }

    //called from start
    public void updateClubName()
    {
        // The default matches the name OkDeleteClub writes, so a fresh install and a reset club
        // show the same label.
        clubName.text = PlayerPrefs.GetString("clubName", "My Club FC");
    }
}
