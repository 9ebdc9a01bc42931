/*
 * Rebuilds one card of a saved pack for display. On Start the object takes its slot index from the
 * last character of its name and the pack name from the "choosenPack" preference. loadPack then
 * reads that pack's row from savedPacks.db, splits the stored card code into category, rating and
 * name, and looks the player up in players.db in a table chosen by category. setPlayer fills and
 * tints the text, starts a delayed fade and fetches three images, while Start keeps the card
 * hidden until the fade begins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.SqliteClient;
using System.Data;

public class loadSelectedPack : MonoBehaviour {

	string playerImageUrl;
	string playerNationUrl;
	string playerClubUrl;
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
	string Player;
	string Score;
	string Name;
	string Rating;
	string Position;
	string Pace;
	string Shoot;
	string Passing;
	string Dribbling;
	string Defending;
	string Physical;
	string Nation;
	string Club;
	string Face;
	/// <summary>
	/// Slot index from the trailing name digit; it selects pack column thisObject + 1, so slot 0
	/// reads column 1.
	/// </summary>
	int thisObject;
	int cardScore;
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
	public Text score;
	public Text highScore;
	public Sprite goldRare;
	public Sprite goldNonRare;
	public Sprite informCard;
	public Sprite totgsCard;
    public Sprite totyCard;
    public Sprite totscCard;
    public Sprite legendCard;

	public static string connection;
	public static SqliteConnection dbcon;
	public IDbCommand dbcmd;
	public IDataReader reader;
	dbAccess db;
	/// <summary>
	/// Holds each query's rows; every element is a string array indexed by column.
	/// </summary>
	ArrayList result;
	string list;
	string category;

	string selectedPackToLoad;


	void Start() {
		thisObject = int.Parse (name.Substring (name.Length - 1));
		selectedPackToLoad = PlayerPrefs.GetString ("choosenPack");
		loadPack ();
		setPlayer ();
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
	}

	void loadPack() {
		//row[1] = player1
		//row[2] = player2
		//row[3] = player3
		//row[4] = player4
		//row[5] = player5
		//row[6] = player6
		//row[7] = player7
		//row[8] = player8
		//row[9] = totalScore
		dbAccess db1 = GetComponent<dbAccess>();
		db1.OpenStaticDB ("savedPacks.db");
		// Single quotes in the pack name are doubled so the value stays inside the quoted SQL
		// literal formed by the "= '" operand and the closing quote.
		result = db1.SingleSelectWhere ("savedPacks", "*", "packName", "= '", selectedPackToLoad.Replace ("'", "''") + "'");
		if (result.Count > 0) {
			Player = ((string[])result [0])[thisObject + 1];
			// Only slot 0 copies the pack's total score from column 9 into the score label.
			if (thisObject == 0) {
				Score = ((string[])result[0])[9];
				score.text = Score;
			}
		}
		db1.CloseDB ();
		string rating;
		string name;
		// Reverses the forSave layout from loadPlayerImageFull: one category letter, two rating
		// characters, then the name. For example, "r85Xyz" gives "r", "85" and "Xyz", so the
		// rating must be exactly two characters.
		category = Player.Substring (0, 1);
		rating = Player.Substring (1, 2);
		name = Player.Substring (3, Player.Length - 3);
		// Each category letter picks both the card sprite and the players.db table to search. "c"
		// and "p" share a sprite but use different tables, and any unknown letter falls back to
		// commonplayer.
		if (category == "r") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = goldRare;
			list = "rareplayer";
		} else if (category == "i") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = informCard;
			list = "informplayer";
		} else if (category == "l") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = legendCard;
			list = "legendplayer";
		} else if (category == "t") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = totgsCard;
			list = "totgs";
		} else if (category == "y") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = totyCard;
			list = "toty";
		} else if (category == "c" || category == "p") {
			thisCard.GetComponent <SpriteRenderer> ().sprite = totscCard;
			list = category == "p" ? "totspl" : "totsc";
		} else {
			thisCard.GetComponent <SpriteRenderer> ().sprite = goldNonRare;
			list = "commonplayer";
		}
		dbAccess db2 = GetComponent<dbAccess>();
		db2.OpenDB ("players.db");
		// Matches on both name and rating, doubling double quotes so the name stays inside its
		// quoted literal, with the rating added unquoted. Only the first matching row is read, and
		// its columns 1 to 12 run from name to face.
		result = db2.SingleSelectWhere (list, "*", "name", "=", "\"" + name.Replace ("\"", "\"\"") + "\" AND RATING=" + rating);
		if (result.Count > 0) {
			Name = ((string[])result [0]) [1];
			Rating = ((string[])result [0]) [2];
			Position = ((string[])result[0])[3];
			Pace = ((string[])result[0])[4];
			Shoot = ((string[])result[0])[5];
			Passing = ((string[])result[0])[6];
			Dribbling = ((string[])result[0])[7];
			Defending = ((string[])result[0])[8];
			Physical = ((string[])result[0])[9];
			Nation = ((string[])result[0])[10];
			Club = ((string[])result[0])[11];
			Face = ((string[])result[0])[12];
		}
		db2.CloseDB ();

		playerName = Name.ToUpper ();
		playerRating = Rating;
		playerPosition = Position;
		// Goalkeepers get their own six attribute suffixes on the same columns, as in
		// loadPlayerImageFull.
		if (playerPosition != "GK") {
			playerPace = Pace + " PAC";
			playerShoot = Shoot + " SHO";
			playerPassing = Passing + " PAS";
			playerDribbling = Dribbling + " DRI";
			playerDefensive = Defending + " DEF";
			playerPhysical = Physical + " PHY";
		} else {
			playerPace = Pace + " DIV";
			playerShoot = Shoot + " HAN";
			playerPassing = Passing + " KIC";
			playerDribbling = Dribbling + " REF";
			playerDefensive = Defending + " SPE";
			playerPhysical = Physical + " POS";
		}

		// Club and nation images come from fixed remote paths ending in the looked-up id plus
		// ".png".
		playerClubUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/items/images/clubbadges/web/normal/" + Club + ".png";
		playerNationUrl = "https://futhead.cursecdn.com/static/img/15/nations/" + Nation + ".png";
		// The face path depends on the category and the first character of Face. "y" always uses
		// the player-head path; "i", "t", "c" and "p" use it only when Face starts with "p"; every
		// other case uses the item-image path.
		if ((category == "i" && Face.Substring(0,1) == "p") || (category == "t" && Face.Substring(0,1) == "p") || 
			(category == "y") || (category == "c" && Face.Substring(0,1) == "p") || (category == "p" && Face.Substring(0,1) == "p")) {
			playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/playerheads/html5/single/120x120/" + Face + ".png";
		} else {
			playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/items/images/players/html5/120x120/" + Face + ".png";
		}
	}


	void setPlayer() {
		// The delay follows the trailing name digit as in loadPlayerImageFull, so slot 2 waits 2/2
		// + 0.2 = 1.2 s.
		StartCoroutine (FadeTo (1.0f, float.Parse (name.Substring (name.Length - 1))));

		// Same tint rules as loadPlayerImageFull. "i", "y", "c" and "p" get pale yellow, with the
		// name tinted only for "i" and "y" and rating and position only for "y", "c" and "p". "t"
		// gets a white name and dark stats.
		if (category == "i" || category == "y" || category == "c" || category == "p") {
			Color changeColor = new Color (1f, 1f, 0.5f);
			if (category != "c" && category != "p") {
				playerNameObject.GetComponent<Text> ().color = changeColor;
			}
			
			playerPaceObject.GetComponent<Text> ().color = changeColor;
			playerShootObject.GetComponent<Text> ().color = changeColor;
			playerPassingObject.GetComponent<Text> ().color = changeColor;
			playerDribblingObject.GetComponent<Text> ().color = changeColor;
			playerDefensiveObject.GetComponent<Text> ().color = changeColor;
			playerPhysicalObject.GetComponent<Text> ().color = changeColor;
			if (category == "y" || category == "c" || category == "p") {
				playerRatingObject.GetComponent<Text> ().color = changeColor;
				playerPositionObject.GetComponent<Text> ().color = changeColor;
			}
		} else if (category == "t") {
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
		// loadPack already uppercased playerName, so this ToUpper leaves it unchanged.
		playerNameObject.GetComponent<Text> ().text = playerName.ToUpper ();
		playerRatingObject.GetComponent<Text> ().text = playerRating;
		playerPositionObject.GetComponent<Text> ().text = playerPosition;
		playerPaceObject.GetComponent<Text> ().text = playerPace;
		playerShootObject.GetComponent<Text> ().text = playerShoot;
		playerPassingObject.GetComponent<Text> ().text = playerPassing;
		playerDribblingObject.GetComponent<Text> ().text = playerDribbling;
		playerDefensiveObject.GetComponent<Text> ().text = playerDefensive;
		playerPhysicalObject.GetComponent<Text> ().text = playerPhysical;

		// Downloads start after the text is filled, and each one replaces its renderer's sprite
		// only when the request returns without error.
		StartCoroutine(LoadPlayerImage ());
		StartCoroutine(LoadNationImage ());
		StartCoroutine(LoadClubImage());
	}


	IEnumerator LoadPlayerImage() {
		WWW imgLink = new WWW (playerImageUrl);
		yield return imgLink;
		if (string.IsNullOrEmpty (imgLink.error)) {
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(.5f,.5f));
			playerImageObject.GetComponent<SpriteRenderer> ().sprite = sprite;
		}
	}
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
	/// Waits offset/2 + 0.2 s (0.2 s for slot 0), reactivates every child, then raises the alpha
	/// from 0 toward 1 over about one second of frames. Unlike the pack-opening version, it moves
	/// no button and checks no high score.
	/// </summary>
	IEnumerator FadeTo(float aTime, float offset) {
		if (offset > 0) {
			yield return new WaitForSeconds (offset/2 + 0.2f);
		} else {
			yield return new WaitForSeconds (0.2f);
		}
		foreach (Transform child in transform) {
			child.gameObject.SetActive(true);
		}
		//showing the cards
		for (float t = 0f; t < 1; t += Time.deltaTime)
		{
			GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, t);
			yield return null;
		}
	}

}
