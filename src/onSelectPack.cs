/*
 * Turns a tap on one of two pack sprites into the PackOpener scene. Start takes the pack number
 * from the object's name and hides the banner. OnMouseDown saves that number for packScript and
 * starts coroutines that fade the other pack and the three texts while centering, growing and
 * turning the chosen one. The rotation coroutine ends by loading PackOpener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//this script is attached the the pack object stored under
// canvas - packs - pack1 - attached script
public class onSelectPack : MonoBehaviour
{
    //This script controls the user input for selecting a pack
    public GameObject pack1;
    public GameObject pack2;
    public GameObject canvas;
    public GameObject UnityAdManager;
    public Text t1;
    public Text t2;
    public Text t3;

    /// <summary>
    /// Only cleared in this class, so it must start true for a tap to register; clearing it stops a
    /// second tap from restarting the animations.
    /// </summary>
    public bool enabledClick;
    private string packname;
    void Start()
    {
        // Last character of the name: "pack1" gives "1", and any other ending counts as the second
        // pack.
        packname = this.name.Substring(this.name.Length - 1);
        UnityAdManager = GameObject.FindGameObjectWithTag("adObject");
        // hideBanner also clears adLoaded, so a later RequestBanner builds a fresh banner.
        UnityAdManager.GetComponent<unityAdManager>().hideBanner();
    }

    void OnMouseDown()
    {
        if (enabledClick)
        {
            enabledClick = false;
            canvas.GetComponent<loadStartScene>().canSwitch = false;
            // packScript reads this key in PackOpener and shows the pack1 sprite only for "1".
            PlayerPrefs.SetString("mySelectedPack", packname);
            if (packname == "1")
            {
                // Offset 0 starts the fades after 0.1 s; offset 1 delays the chosen pack's moves
                // by 1/2 + 0.2 = 0.7 s.
                StartCoroutine(FadeTo(pack2, null, 0.0f, 0.0f));
                StartCoroutine(CenterGameObjectAnim(pack1, 1f));
                StartCoroutine(ScaleGameObjectAnim(pack1, 1f));
                StartCoroutine(RotateGameObjectAnim(pack1, 1f));
            }
            else
            {
                StartCoroutine(FadeTo(pack1, null, 0.0f, 0.0f));
                StartCoroutine(CenterGameObjectAnim(pack2, 1f));
                StartCoroutine(ScaleGameObjectAnim(pack2, 1f));
                StartCoroutine(RotateGameObjectAnim(pack2, 1f));
            }
            StartCoroutine(FadeTo(null, t1, 0.0f, 0.0f));
            StartCoroutine(FadeTo(null, t2, 0.0f, 0.0f));
            StartCoroutine(FadeTo(null, t3, 0.0f, 0.0f));

        }
    }

    IEnumerator FadeTo(GameObject myObj, Text myText,float aTime, float offset)
    {

        if (offset > 0)
        {
            yield return new WaitForSeconds(offset/2.0f+0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }
        
        // A GameObject wins when both are given. Alpha drops by the frame time, so a fade lasts
        // about one second, and a faded pack waits about another second before it is destroyed.
        if (myObj)
        {
            for (float i = 1f; i > 0f; i -= Time.deltaTime)
            {
                myObj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i);
                yield return null;
            }
            for (float i = 1f; i > 0f; i -= Time.deltaTime)
            {
                yield return null;
            }
            Destroy(myObj.gameObject);
        }
        else if (myText)
        {
            for (float i = 1f; i > 0f; i -= Time.deltaTime)
            {
                // Copies the colour so only alpha changes, keeping the text's RGB.
                Color temp = myText.GetComponent<Text>().color;
                temp.a = i;
                myText.GetComponent<Text>().color = temp;
                yield return null;
            }
            Destroy(myText.gameObject);
        }
    }

    IEnumerator ScaleGameObjectAnim(GameObject myObj, float offset)
    {
        if (offset > 0)
        {
            yield return new WaitForSeconds(offset / 2.0f + 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
        }
        // i is divided by 1.12 before each step, so 0.8 becomes about 0.714 and adds 0.00714 to x
        // and y. It then settles near deltaTime/0.12, about 0.14 at 60 fps, so the loop normally
        // ends through the lossyScale check.
        for (float i = 0.8f; i < 1f; i += Time.deltaTime)
        {
            i = i / 1.12f;
            if (myObj.transform.lossyScale.y < 1.0f)
            {
                if (myObj.transform.lossyScale.y < 1.0f)
                {
                    myObj.transform.localScale += new Vector3(i / 100, i / 100, 0);
                    yield return null;
                }
            }
            else
            {
                yield return null;
                break;
            }
        }
    }

    IEnumerator CenterGameObjectAnim(GameObject myObj, float offset)
    {
        if (offset > 0)
        {
            yield return new WaitForSeconds(offset / 2.0f + 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
        }
        
        // Moves x toward 0 at 2 units per second and sets y and z to 0; from x = 1.5 that takes
        // about 0.75 s, and the last step can stop just short of 0.
        if (myObj.transform.position.x > 0)
        {
            for (float i = myObj.transform.position.x; i > 0f; i -= Time.deltaTime * 2f)
            {
                if (myObj.transform.position.x > 0f)
                {
                    myObj.transform.position = new Vector3(i,0f,0f);
                    yield return null;
                }
                else
                {
                    yield return null;
                    break;
                }
            }
        }
        else
        {
            for (float i = myObj.transform.position.x; i < 0f; i += Time.deltaTime * 2f)
            {
                if (myObj.transform.position.x < 0f)
                {
                    myObj.transform.position = new Vector3(i, 0f, 0f);
                    yield return null;
                }
                else
                {
                    yield return null;
                    break;
                }
            }
        }
    }

    IEnumerator RotateGameObjectAnim(GameObject myObj, float offset)
    {
        if (offset > 0)
        {
            yield return new WaitForSeconds(offset / 2.0f + 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
        }

        // rotation.z is a quaternion component, not an angle. i*100 is used as degrees, so 0.05
        // becomes 5° and runs to 0 at 1/12 per second, about 0.6 s.
        if (myObj.transform.rotation.z > 0)
        {
            for (float i = myObj.transform.rotation.z; i > 0f; i -= Time.deltaTime / 12)
            {
                if (myObj.transform.rotation.z > 0f)
                {
                    Vector3 tempRot = new Vector3(0f, 0f, 0f);
                    tempRot.z = i * 100;
                    // The angle goes to this script's own object while the checks read myObj.
                    this.gameObject.transform.rotation = Quaternion.Euler(tempRot);
                    yield return null;
                }
                else
                {
                    yield return null;
                    break;
                }
            }
        }
        else
        {
            for (float i = myObj.transform.rotation.z; i < 0f; i += Time.deltaTime / 12)
            {
                if (myObj.transform.rotation.z < 0f)
                {
                    Vector3 tempRot = new Vector3(0f, 0f, 0f);
                    tempRot.z = i * 100;
                    this.gameObject.transform.rotation = Quaternion.Euler(tempRot);
                    yield return null;
                }
                else
                {
                    yield return null;
                    break;
                }
            }
        }
        // The only scene switch: with a z component of exactly 0 neither loop runs, and PackOpener
        // loads 0.8 s after the tap.
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("PackOpener");
    }
}
