using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Fills in each card type's completion percentage once, when the scene starts. Each of the eight
/// GameObjects needs a Text at child index 1.
/// </summary>
public class MyPlayerController : MonoBehaviour
{
    //This script will be called at the the start of myplayers scene
    //gets the savedplayers.db and updates the text with respective percentage
    public GameObject Rare ,Common ,Informs ,TOTGS ,TOTY ,TOTSC ,TOTSPL ,Legends ;
    int countR,countN,countI,countT,countY,countL,countC,countP;
    //Rare Gold is a misnomer in this script it is the og for all cards not common
    int maxCountR = 790, maxCountN = 1245, maxCountI = 160, maxCountT = 22, maxCountY = 11,maxCountC=24,maxCountP=23,maxCountL=76;
    int[] counts = new int[8];

    void Start()
    {
        //open the db
        dbAccess db = this.GetComponent<dbAccess>();
        db.OpenStaticDB("savedPlayers.db");

        //get the count of each cards
        counts = db.getPlayerCounts();
        db.CloseDB();
        // getPlayerCounts must return at least nine entries. Index 0 is not read, and indices 6, 7
        // and 8 map to Legends, TOTSC and TOTSPL in that order.
        countR = counts[1] ; countN = counts[2] ; countI = counts[3] ; countT = counts[4] ; countY = counts[5] ; 
        countL = counts[6] ;countC = counts[7] ;countP = counts[8] ;

        //update the percentage text
        Rare.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countR * 1.0f / maxCountR) * 100) + "%";
        Common.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countN * 1.0f / maxCountN) * 100) + "%";
        Informs.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countI * 1.0f / maxCountI) * 100) + "%";
        TOTGS.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countT * 1.0f / maxCountT) * 100) + "%";
        TOTY.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countY * 1.0f / maxCountY) * 100) + "%";
        TOTSC.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countC * 1.0f / maxCountC) * 100) + "%";
        TOTSPL.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countP * 1.0f / maxCountP) * 100) + "%";
        Legends.transform.GetChild(1).gameObject.GetComponent<Text>().text = Mathf.Round((countL * 1.0f / maxCountL) * 100) + "%";
    }

    //back to Myclub scene
    public void goBackDialog()
    {
        SceneManager.LoadScene("MyClub");
    }
}
