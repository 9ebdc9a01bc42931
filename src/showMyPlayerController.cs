using UnityEngine;
using UnityEngine.SceneManagement;
//this script is attached the the button object stored under
// canvas - center panel- in myplayers scene - namePlate - buttons -attached script
public class showMyPlayerController : MonoBehaviour
{
    public void UpdateNewLocation()
    {
        //if next is selected load next 10 player
        // Each press advances the page by 10. ShowOrDelete.onClick sets the starting value to 10.
        PlayerPrefs.SetInt("maxPack", PlayerPrefs.GetInt("maxPack")+10);
        SceneManager.LoadScene("ShowMyPlayers");
    }

    public void goBack()
    {
        //go back to the myplayers scene
        SceneManager.LoadScene("MyPlayers");
    }

}
