using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//this script is attached the the pack object stored under
// canvas - packs - pack1 - copy(2) - attached script
//unless the thing is re-named
public class packScript : MonoBehaviour
{
    //This scripts controls the animation of the pack openning
    private Animator myAnimator;
    public GameObject selectedBestPlayer;
    public GameObject buttonBack;
    bool enabledClick;
    string packNum;
    public Sprite pack1;
    public Sprite pack2;

    public GameObject confetti1 ,confetti2 ;

    void Start()
    {
        // Written by onSelectPack. Any value other than "1" selects the second sprite and the
        // "opentots" trigger.
        packNum = PlayerPrefs.GetString("mySelectedPack");
        myAnimator = GetComponent<Animator>();
        // Kept off until the tap so the pack holds its static sprite. Hit enables it before
        // setting the trigger, which a disabled Animator loses.
        myAnimator.enabled = false;

        //Animation relied heavily on the sprite
        //so bg and fg change accordingly
        if (packNum == "1")
        {
            GetComponent<SpriteRenderer>().sprite = pack1;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = pack2;
        }
        enabledClick = true;
    }

    void OnMouseDown()
    {
        if (enabledClick)
        {
            enabledClick = false;
            //play confetti only when card is above 87
            if (PlayerPrefs.GetInt("bestPlayerRating") > 87)
            {
                confetti1.SetActive(true);
                confetti2.SetActive(true);
            }
            StartCoroutine(Hit());
            StartCoroutine(FadeTo(1.0f, 0.0f));
        }
    }

    IEnumerator Hit()
    {
        //disable user interactions
        selectedBestPlayer.GetComponent<Collider>().enabled = false;
        buttonBack.SetActive(false);

        if (packNum == "1")
        {
            myAnimator.enabled = true;
            myAnimator.SetTrigger("open");
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            myAnimator.enabled = true;
            myAnimator.SetTrigger("opentots");
            yield return new WaitForSeconds(1.1f);
        }

        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// With offset 0 it starts after 0.2s, fades the card in over about a second, then child 0 over
    /// another. The pack is destroyed near 2.2s, after Hit's longest wait of 1.1s.
    /// </summary>
    IEnumerator FadeTo(float aTime, float offset)
    {
        if (offset > 0)
        {
            yield return new WaitForSeconds(offset / 2.0f + 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
        }


        for (float i = 0f; i < 1f; i += Time.deltaTime)
        {
            selectedBestPlayer.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i);
            yield return null;
        }

        selectedBestPlayer.transform.GetChild(0).gameObject.SetActive(true);

        for (float i = 0f; i < 1f; i += Time.deltaTime)
        {
            foreach (Transform child in selectedBestPlayer.transform.GetChild(0))
            {
                if (child.GetComponent<SpriteRenderer>())
                {
                    child.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i);
                }
                else if (child.tag!="particle")
                {
                    Color temp = child.GetComponent<Text>().color;
                    temp.a = i;
                    child.GetComponent<Text>().color = temp;
                }

            }

            yield return null;
        }

        // Hit disabled this through Collider, so it is re-enabled only if that collider is a
        // BoxCollider.
        selectedBestPlayer.GetComponent<BoxCollider>().enabled = true;
        Destroy(this.gameObject);
    }
}
