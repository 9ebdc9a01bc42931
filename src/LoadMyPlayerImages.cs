/*
 * Downloads a player, nation and club image from addresses that must be set before Start, and
 * places each on its target object's SpriteRenderer. Start launches three independent coroutines.
 * Each waits for its request and, on success, builds a sprite covering the whole texture with a
 * centred pivot. A failed download leaves the target's sprite unchanged. FillPlayerScroll sets the
 * fields right after Instantiate, before Start runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; // for Unity introduced ui, remove otherwise
using UnityEngine.SceneManagement;


public class LoadMyPlayerImages : MonoBehaviour {

	public GameObject playerImageObject;
	public GameObject playerNationObject;
	public GameObject playerClubObject;
	public string playerImageUrl;
	public string playerNationUrl;
	public string playerClubUrl;

	

	// Use this for initialization
	void Start () {
		
		StartCoroutine(LoadPlayerImage());
		StartCoroutine(LoadNationImage());
		StartCoroutine(LoadClubImage());
	}
	
	/// <summary>
	/// Sprite.Create here uses the default 100 pixels per unit, so a 120x120 texture spans 1.2
	/// units, centred by the (0.5, 0.5) pivot.
	/// </summary>
	IEnumerator LoadPlayerImage() {
		WWW imgLink = new WWW(playerImageUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty(imgLink.error)){
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			playerImageObject.GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}

	IEnumerator LoadNationImage() {
		WWW imgLink = new WWW(playerNationUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty(imgLink.error)){
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			playerNationObject.GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}

	IEnumerator LoadClubImage() {
		WWW imgLink = new WWW(playerClubUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty(imgLink.error)){
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			playerClubObject.GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}
}
