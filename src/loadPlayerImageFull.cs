/*
 * Shows one revealed player card and records it. On Start the object reads its slot index from the
 * last character of its own name. It copies that slot's stats, image locations and category letter
 * from the static tables on loadPlayerImage, picks the card sprite, builds the forSave code and
 * inserts it into savedPlayers.db. setPlayer then fills and tints the text, starts three image
 * downloads and a delayed fade-in, while Start keeps the card hidden until the fade begins. The
 * card in slot 7 updates the stored high score once its fade has run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class loadPlayerImageFull : MonoBehaviour {

	string playerImageUrl;
	string playerNationUrl;
	string playerClubUrl;
	/// <summary>
	/// Slot index from the final character of the GameObject name, so "Card3" gives 3. It is the
	/// row index into loadPlayerImage.selectedPlayers and cardScoreArray, so the name must end in a
	/// digit.
	/// </summary>
	int selectedPlayer;

	string playerName;
	string playerRating;
	string playerPosition;
	string playerPace;
	string playerShoot;
	string playerPassing;
	string playerDribbling;
	string playerDefensive;
	string playerPhysical;
	int cardScore;
	/// <summary>
	/// FadeTo sets this to 1 near the end of the fade, and the high-score check waits for it.
	/// </summary>
	int loadDone;

	public GameObject playerImageObject;
	public GameObject playerNationObject;
	public GameObject playerClubObject;
	public GameObject playerNameObject;
	public GameObject playerRatingObject;
	public GameObject playerPositionObject;
	public GameObject playerPaceObject;
	public GameObject playerShootObject;
	public GameObject playerPassingObject;
	public GameObject playerDribblingObject;
	public GameObject playerDefensiveObject;
	public GameObject playerPhysicalObject;
	public GameObject thisCard;
	public GameObject button1;
	public GameObject button2;
	/// <summary>
	/// Category letter, rating and name joined with no separator, e.g. "r" + "85" + "Xyz" gives
	/// "r85Xyz". LoadSceneBtn saves it into packs, and loadSelectedPack splits it back by position,
	/// so the rating must stay two characters.
	/// </summary>
	public string forSave;
	public Text score;
	public Text highScore;
	public Sprite goldRare;
	public Sprite goldNonRare;
	public Sprite informCard;
	public Sprite legendCard;
	public Sprite totgsCard;
    public Sprite totyCard;
	public Sprite totscCard;


	void Start() {
		highScore.text = ("High Score: " + PlayerPrefs.GetInt ("HighScore", 0).ToString());
		selectPlayer ();
		setPlayer ();
		// StartCoroutine runs FadeTo only up to its first WaitForSeconds, so this zero alpha and
		// the hidden children apply before FadeTo reactivates them and raises the alpha.
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
	}

	void selectPlayer() {
		selectedPlayer = int.Parse (name.Substring (name.Length - 1));
		cardScore = loadPlayerImage.cardScoreArray [selectedPlayer];
		playerName = loadPlayerImage.selectedPlayers [selectedPlayer, 0];
		playerRating = loadPlayerImage.selectedPlayers [selectedPlayer, 1];
		playerPosition = loadPlayerImage.selectedPlayers [selectedPlayer, 2];
		// Goalkeepers reuse columns 3 to 8 for their own six attributes; only the suffix labels
		// change, not the source columns.
		if (playerPosition != "GK") {
			playerPace = loadPlayerImage.selectedPlayers [selectedPlayer, 3] + " PAC";
			playerShoot = loadPlayerImage.selectedPlayers [selectedPlayer, 4] + " SHO";
			playerPassing = loadPlayerImage.selectedPlayers [selectedPlayer, 5] + " PAS";
			playerDribbling = loadPlayerImage.selectedPlayers [selectedPlayer, 6] + " DRI";
			playerDefensive = loadPlayerImage.selectedPlayers [selectedPlayer, 7] + " DEF";
			playerPhysical = loadPlayerImage.selectedPlayers [selectedPlayer, 8] + " PHY";
		} else {
			playerPace = loadPlayerImage.selectedPlayers [selectedPlayer, 3] + " DIV";
			playerShoot = loadPlayerImage.selectedPlayers [selectedPlayer, 4] + " HAN";
			playerPassing = loadPlayerImage.selectedPlayers [selectedPlayer, 5] + " KIC";
			playerDribbling = loadPlayerImage.selectedPlayers [selectedPlayer, 6] + " REF";
			playerDefensive = loadPlayerImage.selectedPlayers [selectedPlayer, 7] + " SPE";
			playerPhysical = loadPlayerImage.selectedPlayers [selectedPlayer, 8] + " POS";
		}
		// Columns 9 and 10 hold the nation and club image locations that the download coroutines
		// fetch.
		playerNationUrl = loadPlayerImage.selectedPlayers [selectedPlayer, 9];
		playerClubUrl = loadPlayerImage.selectedPlayers [selectedPlayer, 10];
		// Column 11 is the player image location. Column 12, tested below, is the category letter:
		// "c" and "p" share one sprite, and any letter not listed falls back to goldNonRare.
		playerImageUrl = loadPlayerImage.selectedPlayers [selectedPlayer, 11];
		//change template here and in save
		if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "r") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = goldRare;
		} else if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "l") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = legendCard;
		} else if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "i") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = informCard;
		} else if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "t") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = totgsCard;
		} else if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "y") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = totyCard;
		} else if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "c" || loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "p") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = totscCard;
		} else {
			thisCard.GetComponent <SpriteRenderer> ().sprite = goldNonRare;
		}

		//saving
		forSave = loadPlayerImage.selectedPlayers[selectedPlayer, 12] + loadPlayerImage.selectedPlayers[selectedPlayer, 1] + 
			loadPlayerImage.selectedPlayers[selectedPlayer, 0];
		// Each card shown adds its forSave code to savedPlayers.db through the dbAccess component
		// on this same object.
		dbAccess db = GetComponent<dbAccess>();
		db.OpenStaticDB ("savedPlayers.db");
		db.InsertIntoPlayerSave (forSave);
	}

	void setPlayer() {
		// The delay comes from the same trailing name digit, so slot 0 waits 0.2 s and slot 3
		// waits 3/2 + 0.2 = 1.7 s, revealing the cards one after another.
		StartCoroutine (FadeTo (1.0f, float.Parse (name.Substring (name.Length - 1))));

		StartCoroutine(LoadPlayerImage ());
		StartCoroutine(LoadNationImage ());
		StartCoroutine(LoadClubImage());
		// Categories "i", "y", "c" and "p" tint text pale yellow. All four tint the six stats,
		// only "i" and "y" tint the name, and "y", "c" and "p" also tint the rating and position.
		// "t" gets a white name and dark stats, and every other category keeps the prefab colors.
		if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "i" || loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "y" ||
		    loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "c" || loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "p") {
			Color changeColor = new Color (1f, 1f, 0.5f);
			if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] != "c" && loadPlayerImage.selectedPlayers [selectedPlayer, 12] != "p") {
				playerNameObject.GetComponent<Text> ().color = changeColor;
			}
			playerPaceObject.GetComponent<Text> ().color = changeColor;
			playerShootObject.GetComponent<Text> ().color = changeColor;
			playerPassingObject.GetComponent<Text> ().color = changeColor;
			playerDribblingObject.GetComponent<Text> ().color = changeColor;
			playerDefensiveObject.GetComponent<Text> ().color = changeColor;
			playerPhysicalObject.GetComponent<Text> ().color = changeColor;
			if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "y" || loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "c" ||
			    loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "p") {
				playerRatingObject.GetComponent<Text> ().color = changeColor;
				playerPositionObject.GetComponent<Text> ().color = changeColor;
			}
		} else if (loadPlayerImage.selectedPlayers [selectedPlayer, 12] == "t") {
			Color textColor = new Color (1f, 1f, 1f);
			Color statColor = new Color (0.026f, 0.06f, 0.156f);
			playerNameObject.GetComponent<Text> ().color = textColor;
			playerPaceObject.GetComponent<Text> ().color = statColor;
			playerShootObject.GetComponent<Text> ().color = statColor;
			playerPassingObject.GetComponent<Text> ().color = statColor;
			playerDribblingObject.GetComponent<Text> ().color = statColor;
			playerDefensiveObject.GetComponent<Text> ().color = statColor;
			playerPhysicalObject.GetComponent<Text> ().color = statColor;
		}
		playerNameObject.GetComponent<Text> ().text = playerName.ToUpper ();
		playerRatingObject.GetComponent<Text> ().text = playerRating;
		playerPositionObject.GetComponent<Text> ().text = playerPosition;
		playerPaceObject.GetComponent<Text> ().text = playerPace;
		playerShootObject.GetComponent<Text> ().text = playerShoot;
		playerPassingObject.GetComponent<Text> ().text = playerPassing;
		playerDribblingObject.GetComponent<Text> ().text = playerDribbling;
		playerDefensiveObject.GetComponent<Text> ().text = playerDefensive;
		playerPhysicalObject.GetComponent<Text> ().text = playerPhysical;
	}


	/// <summary>
	/// Requests playerImageUrl and resumes once it completes. On any error the renderer keeps its
	/// current sprite; otherwise the new sprite covers the whole texture with a centered pivot.
	/// </summary>
	IEnumerator LoadPlayerImage() {
		WWW imgLink = new WWW (playerImageUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty (imgLink.error)) {
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(.5f,.5f));
			playerImageObject.GetComponent<SpriteRenderer> ().sprite = sprite;
		}
	}
	/// <summary>
	/// Same download-then-sprite steps as LoadPlayerImage, applied to the nation renderer;
	/// LoadClubImage below does the same for the club renderer.
	/// </summary>
	IEnumerator LoadNationImage() {
		WWW imgLink = new WWW (playerNationUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty (imgLink.error)) {
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(.5f,.5f));
			playerNationObject.GetComponent<SpriteRenderer> ().sprite = sprite;
		}
	}
	IEnumerator LoadClubImage() {
		WWW imgLink = new WWW (playerClubUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty (imgLink.error)) {
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(.5f,.5f));
			playerClubObject.GetComponent<SpriteRenderer> ().sprite = sprite;
		}
	}

	/// <summary>
	/// Waits offset/2 + 0.2 seconds (0.2 s when offset is 0), activates every child, shows the
	/// score, then raises the card alpha from 0 toward 1.
	/// </summary>
	IEnumerator FadeTo(float aTime, float offset) {
		if (offset > 0) {
			yield return new WaitForSeconds (offset/2 + 0.2f);
		} else {
			yield return new WaitForSeconds (0.2f);
		}

		//adjusting save button
		foreach (Transform child in transform) {
			// Every child needs at least one child of its own. When that first child is named
			// "Button", it is shifted right based on screen shape: 1920×1080 gives 1.78, so +0.9;
			// 1280×800 gives 1.6, so +0.4. A 4:3 screen (1.33) or a ratio of exactly 1.5 or 1.7
			// leaves it in place.
			if (child.GetChild (0).name == "Button") {
				float aspectRatio = (float)Screen.width / Screen.height;
				if (aspectRatio > 1.5 && aspectRatio < 1.7) {
					Vector3 position = child.GetChild (0).transform.position;
					position.x = position.x + 0.4f;
					child.GetChild (0).transform.position = position;
				} else if (aspectRatio > 1.7) {
					Vector3 position = child.GetChild (0).transform.position;
					position.x = position.x + 0.9f;
					child.GetChild (0).transform.position = position;
				}
			}
			child.gameObject.SetActive(true);
		}
		score.text = ("Score: " + cardScore);

		//showing the cards
		for (float t = 0f; t < 1; t += Time.deltaTime)
		{
			GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, t);
			yield return null;
			// Buttons appear and loadDone is set once the fade is nearly complete, or on its last
			// frame when a long frame skips past 0.9; both buttons must be assigned.
			if (t >= 0.9f || t + Time.deltaTime >= 1) {
				if (button1 && button2) {
					button1.SetActive (true);
					button2.SetActive (true);
				}
				loadDone = 1;
			}
		}
		//check for highscore
		if (name.Substring (name.Length - 1) == "7" && loadDone == 1) {
			checkHighScore ();
		}
	}

	void checkHighScore() {
		// Stores cardScore only when it is strictly greater than the saved value (default 0) and
		// saves PlayerPrefs at once; both branches refresh the label.
		if (cardScore > PlayerPrefs.GetInt ("HighScore", 0)) {
			PlayerPrefs.SetInt ("HighScore", cardScore);
			PlayerPrefs.Save ();
			highScore.text = ("High Score: " + PlayerPrefs.GetInt ("HighScore").ToString ());
		} else {
			highScore.text = ("High Score: " + PlayerPrefs.GetInt ("HighScore", 0).ToString());
		}
	}
}
