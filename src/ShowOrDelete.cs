using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//this script is attached the the button object stored under
// canvas - namePlateSavedPackBg - buttons  - attached script
public class ShowOrDelete : MonoBehaviour
{
    //This script controls the dialog box for a saved pack
    public string packOpenScene;
    public string homeScene;
    public GameObject myGameObject;
    public GameObject toHide;
    public GameObject Canvas;
    public string selectedPackObject;


    //shows the pack open dialog box
    public void showPanel()
    {
        myGameObject.SetActive(true);
        toHide.SetActive(false);
        // The selection is stored on the Canvas's ShowOrDelete, so showPack and deletePack must be
        // wired to that instance to read it.
        Canvas.GetComponent<ShowOrDelete>().selectedPackObject = GetComponentInChildren<Text>().text;
    }

    //load saved pack
    public void showPack()
    {
        windowShow loadObj = this.GetComponent<windowShow>();

        //set playerpref and load pack
        PlayerPrefs.SetString("choosenPack" , selectedPackObject);

        loadObj.showToastOnUiThread("Pack Loaded!");
        SceneManager.LoadScene("LoadSavedPack");

    }

    //deletes the pack
    public void deletePack()
    {
        windowShow loadObj = this.GetComponent<windowShow>();

        //go to save packs db
        //delete the packs row and load showpack scene
        dbAccess db = this.GetComponent<dbAccess>();
        db.OpenStaticDB("savedPacks.db");
        db.DeleteRowSavedPack(selectedPackObject);
        db.CloseDB();

        loadObj.showToastOnUiThread("Pack Deleted!");
        SceneManager.LoadScene("ShowPacks");
    }

    //removes the dialog box
    public void closePanel()
    {
        myGameObject.SetActive(false);
        toHide.SetActive(true);
    }

    //goes back to Home
    public void backButton()
    {
        SceneManager.LoadScene(homeScene);
    }

    //this is not the same as in the other onClick this is in showpack
    public void onClick()
    {
        PlayerPrefs.SetString("mySelectedPlayers", this.name);
        // Child 1 must carry a Text, and its text is saved as the selected percentage.
        PlayerPrefs.SetString("mySelectedPercent", (transform.GetChild(1).GetComponent<Text>().text));
        // Restarts paging at the first 10 players. showMyPlayerController adds 10 for each next
        // press.
        PlayerPrefs.SetInt("maxPack" , 10);

        //load the new scene
        SceneManager.LoadScene("ShowMyPlayers");
    }
}
