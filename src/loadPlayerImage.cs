/*
 * Opens a pack of eight random players from a local SQLite database, shows the highest-rated one
 * as a styled card and preloads the next scene while the player looks at it. Start counts plays
 * for interstitial ads, then runs choosePlayers, selectPlayer and setPlayer in that order; each
 * step reads what the one before wrote into the static selectedPlayers table. choosePlayers also
 * fills the static cardScoreArray with running score totals, and both statics stay readable after
 * the scene changes. The card's artwork, nation and club images load by coroutine, and a click on
 * the card activates the preloaded scene once it is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadPlayerImage : MonoBehaviour {

	private string playerImageUrl;
	private string playerNationUrl;
	private string playerClubUrl;

	/// <summary>
	/// Holds two things at different times: a random database id while choosePlayers runs, then the
	/// row index of the best player from selectPlayer onward.
	/// </summary>
	private int selectedPlayer;
	private int selectedList;

	private string playerName;
	private string playerRating;
	private string playerPosition;
	private string playerPace;
	private string playerShoot;
	private string playerPassing;
	private string playerDribbling;
	private string playerDefensive;
	private string playerPhysical;
	private string conn;

	private string Name;
	private string Rating;
	private string Position;
	private string Pace;
	private string Shoot;
	private string Passing;
	private string Dribbling;
	private string Defending;
	private string Physical;
	private string Nation;
	private string Club;
	private string Face;

	private string selectedPack;

	/// <summary>
	/// Eight running totals, one per pack slot; each entry is twice the cumulative weighted score
	/// of slots 0 up to that slot.
	/// </summary>
	public static int[] cardScoreArray;
	private int cardScoreCurrent;
	private int prevScoreCurrent;

	public GameObject UnityAdManager;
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
	public Sprite goldRare;
	public Sprite informCard;
	public Sprite legendCard;
	public Sprite totgsCard;
	public Sprite totyCard;
	public Sprite totscCard;
	public Sprite goldNonRare;

	public string nameBestPlayer;

	private string [,] rarePlayers;
	/// <summary>
	/// Row per pack slot. Columns 0-8 are name, rating, position and six stats, 9-11 are image URLs
	/// and 12 is a one-letter card type code (l, i, t, y, c, p, r or n) that drives scoring, sprite
	/// and text colour.
	/// </summary>
	public static string [,] selectedPlayers;
	/// <summary>
	/// Concatenation of every accepted name, used as a substring set for duplicate checks.
	/// </summary>
	private string choosenPlayers;
	private bool samePlayerFlag;
	/// <summary>
	/// Slot counter for choosePlayers; it is read there before Start assigns it, so it starts at
	/// the field default of 0.
	/// </summary>
	int i;

	string list;
	int maxRange;
	int startRange;

	//INITIALISE DB
	public static string connection;
	public static Mono.Data.SqliteClient.SqliteConnection dbcon;
	public System.Data.IDbCommand dbcmd;
	public System.Data.IDataReader reader;

	/// <summary>
	/// Static so the coroutine started on click can reach the load begun in Start.
	/// </summary>
	private static AsyncOperation sceneLoading;

	// Use this for initialization
	void Start () {

		// Needs an object tagged "adObject" carrying unityAdManager; without it the GetComponent
		// calls below throw.
		UnityAdManager = GameObject.FindGameObjectWithTag ("adObject");
		//Show interstitial ad after 3 times played and set played count to 0
		if (PlayerPrefs.GetInt ("timesPlayed", 0) >= 4) {
			UnityAdManager.GetComponent<unityAdManager> ().ShowAd ();
			PlayerPrefs.SetInt ("timesPlayed", 0);
		} 

		UnityAdManager.GetComponent<unityAdManager> ().RequestBanner ();
		// The counter is incremented after any reset, so it reads 1 right after an ad has been
		// shown.
		PlayerPrefs.SetInt ("timesPlayed", PlayerPrefs.GetInt ("timesPlayed", 0) + 1);
		PlayerPrefs.Save ();
		//END
			
		cardScoreArray = new int[8] ;
		// Nine rows and fourteen columns are allocated, but only rows 0-7 and columns 0-12 are
		// filled.
		selectedPlayers = new string[9,14];
		// Order matters: selectPlayer needs all eight rows filled, and setPlayer needs the fields
		// and card type that selectPlayer sets.
		choosePlayers ();
		selectPlayer ();
		setPlayer ();
		i = 0;
		// Alpha 0 and inactive children keep the card hidden after its contents are set up here.
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0);
		// With activation off, the load stops at progress 0.9 until LoadSceneWait lets it finish.
		sceneLoading = SceneManager.LoadSceneAsync ("ShowPlayers");
		sceneLoading.allowSceneActivation = false;
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Fills eight distinct slots by drawing a tier, then a random id in that tier's table, scoring
	/// the row and storing its display data; a rejected draw repeats the same slot.
	/// </summary>
	public void choosePlayers() {
		dbAccess playerData = GetComponent<dbAccess> ();
		playerData.OpenDB ("players.db");
		selectedPack = PlayerPrefs.GetString ("mySelectedPack", "1");
		while (i < 8) {
			// Both draws fall in 0..1499 and the three-way pick between them is uniform either
			// way, so selectedList ends up as one value in 0..1499 that the thresholds below turn
			// into a tier.
			int a = Random.Range (0, 1500);
			int b = Random.Range (0, 1500);
			selectedList = Random.Range (0, 3);

			if (selectedList == 1) {
				selectedList = a;
			} else {
				selectedList = b;
			}

			// Pack "1" and any other pack use different cut-offs. In pack "1", legend covers 0-7,
			// which is 8 of 1500 values; any other pack gives legend 0-5 and widens TOTSC and
			// TOTSPL. For example, 40 under pack "1" picks TOTY with ids 0-10.
			if (selectedPack == "1") {
				if (selectedList <= 7) {
					list = "LEGENDPLAYER";
					maxRange = 76;
					startRange = 0;
					selectedPlayers [i, 12] = "l";
				} else if (selectedList <= 23) {
					list = "INFORMPLAYER";
					maxRange = 160;
					startRange = 0;
					selectedPlayers [i, 12] = "i";
				} else if (selectedList <= 35) {
					list = "TOTGS";
					maxRange = 22;
					startRange = 0;
					selectedPlayers [i, 12] = "t";
				} else if (selectedList <= 45) {
					list = "TOTY";
					maxRange = 11;
					startRange = 0;
					selectedPlayers [i, 12] = "y";
				} else if (selectedList <= 50) {
					list = "TOTSC";
					maxRange = 24;
					startRange = 0;
					selectedPlayers [i, 12] = "c";
				} else if (selectedList <= 58) {
					list = "TOTSPL";
					maxRange = 23;
					startRange = 0;
					selectedPlayers [i, 12] = "p";
				} else if (selectedList <= 880) {
					list = "RAREPLAYER";
					maxRange = 790;
					selectedPlayers [i, 12] = "r";
					// Values 67-99 out of 0-99 (33 in 100) allow every rare id from 0; otherwise
					// ids below 20 are skipped.
					if (Random.Range (0, 100) > 66) {
						startRange = 0;
					} else {
						startRange = 20;
					}
				} else {
					list = "COMMONPLAYER";
					maxRange = 1245;
					startRange = 0;
					selectedPlayers [i, 12] = "n";
				}
			} else {
				if (selectedList <= 5) {
					list = "LEGENDPLAYER";
					maxRange = 76;
					startRange = 0;
					selectedPlayers [i, 12] = "l";
				} else if (selectedList <= 20) {
					list = "INFORMPLAYER";
					maxRange = 160;
					startRange = 0;
					selectedPlayers [i, 12] = "i";
				} else if (selectedList <= 32) {
					list = "TOTGS";
					maxRange = 22;
					startRange = 0;
					selectedPlayers [i, 12] = "t";
				} else if (selectedList <= 42) {
					list = "TOTY";
					maxRange = 11;
					startRange = 0;
					selectedPlayers [i, 12] = "y";
				} else if (selectedList <= 55) {
					list = "TOTSC";
					maxRange = 24;
					startRange = 0;
					selectedPlayers [i, 12] = "c";
				} else if (selectedList <= 70) {
					list = "TOTSPL";
					maxRange = 23;
					startRange = 0;
					selectedPlayers [i, 12] = "p";
				} else if (selectedList <= 880) {
					list = "RAREPLAYER";
					maxRange = 790;
					selectedPlayers [i, 12] = "r";
					if (Random.Range (0, 100) > 66) {
						startRange = 0;
					} else {
						startRange = 20;
					}
				} else {
					list = "COMMONPLAYER";
					maxRange = 1245;
					startRange = 0;
					selectedPlayers [i, 12] = "n";
				}
			}

			// Random.Range with ints excludes maxRange, so for TOTY ids 0-10 can be drawn.
			selectedPlayer = Random.Range(startRange, maxRange);
			ArrayList getPlayer = playerData.SingleSelectWhere(list, "*", "id", "=", selectedPlayer.ToString());

			// On an empty result the fields keep the previous draw's values; for any slot after
			// the first that name is already in choosenPlayers, so the slot is retried.
			if (getPlayer.Count > 0) {
				Name = ((string[])getPlayer[0])[1];
				Rating = ((string[])getPlayer[0])[2];
				Position = ((string[])getPlayer[0])[3];
				Pace = ((string[])getPlayer[0])[4];
				Shoot = ((string[])getPlayer[0])[5];
				Passing = ((string[])getPlayer[0])[6];
				Dribbling = ((string[])getPlayer[0])[7];
				Defending = ((string[])getPlayer[0])[8];
				Physical = ((string[])getPlayer[0])[9];
				Nation = ((string[])getPlayer[0])[10];
				Club = ((string[])getPlayer[0])[11];
				Face = ((string[])getPlayer[0])[12];

				// Score is the sum of rating and six stats, all parsed as integers; a non-numeric
				// column throws here.
				cardScoreCurrent = int.Parse(Rating) + int.Parse(Pace) + int.Parse(Shoot) + int.Parse(Passing) + int.Parse(Dribbling) + int.Parse(Defending) + int.Parse(Physical);
			}

			samePlayerFlag = false;
			if (i > 0) {
				// Substring match on the joined names, so a name that appears inside an earlier,
				// longer name also counts as a duplicate.
				if (choosenPlayers.Contains(Name)) {
					samePlayerFlag = true;
				}
			}
			// Decrementing cancels the i++ below, so the same slot is drawn again.
			if (samePlayerFlag) {
				i--;
			} else {
				// Tier multipliers: rare scales by rating band, legend ×40, TOTY and TOTSC ×26,
				// TOTGS ×24, inform ×20, and every other code, TOTSPL and common included, ×2. For
				// example, a rare rated 84 with a stat sum of 500 scores 500 × 8 = 4000.
				if (selectedPlayers [i, 12] == "r") {
					int cardRating = int.Parse (Rating);
					if (cardRating >= 89) {
						cardScoreCurrent = cardScoreCurrent * 22;
					} else if (cardRating >= 85) {
						cardScoreCurrent = cardScoreCurrent * 24;
					} else if (cardRating > 81) {
						cardScoreCurrent = cardScoreCurrent * 8;
					} else {
						cardScoreCurrent = cardScoreCurrent * 4;
					}
				} else if (selectedPlayers [i, 12] == "l") {
					cardScoreCurrent = cardScoreCurrent * 40;
				} else if (selectedPlayers [i, 12] == "y") {
					cardScoreCurrent = cardScoreCurrent * 26;
				} else if (selectedPlayers [i, 12] == "c") {
					cardScoreCurrent = cardScoreCurrent * 26;
				} else if (selectedPlayers [i, 12] == "t") {
					cardScoreCurrent = cardScoreCurrent * 24;
				} else if (selectedPlayers [i, 12] == "i") {
					cardScoreCurrent = cardScoreCurrent * 20;
				} else {
					cardScoreCurrent = cardScoreCurrent * 2;
				}
				// Accumulates: with 3000 carried from earlier slots, that 4000 becomes 7000, which
				// is carried on to the next slot.
				if (i < 1) {
					prevScoreCurrent = cardScoreCurrent;
				} else {
					cardScoreCurrent = cardScoreCurrent + prevScoreCurrent;
					prevScoreCurrent = cardScoreCurrent;
				}

				// Stored doubled, so the 7000 above is kept as 14000.
				cardScoreArray [i] = cardScoreCurrent*2;

				selectedPlayers[i,0] = Name;
				choosenPlayers = choosenPlayers + Name;
				selectedPlayers[i,1] = Rating;
				selectedPlayers[i,2] = Position;
				selectedPlayers[i,3] = Pace;
				selectedPlayers[i,4] = Shoot;
				selectedPlayers[i,5] = Passing;
				selectedPlayers[i,6] = Dribbling;
				selectedPlayers[i,7] = Defending;
				selectedPlayers[i,8] = Physical;
				// Nation and club images are built from the row's ids and fetched later by the
				// loaders.
				selectedPlayers[i,9] = "https://futhead.cursecdn.com/static/img/15/nations/"+Nation+".png";
				selectedPlayers[i,10] = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/items/images/clubbadges/web/normal/"+Club+".png";
				// Picks one of two head-image folders, based on the card code and on whether Face
				// begins with "p"; every other case uses the second folder.
				if((selectedPlayers[i,12] == "i" && Face.Substring(0,1) == "p") || (selectedPlayers[i,12] == "t" && Face.Substring(0,1) == "p") || (selectedPlayers[i,12] == "y" || selectedPlayers[i,12] == "c" && Face.Substring(0,1) == "p") || (selectedPlayers[i,12] == "p" && Face.Substring(0,1) == "p")){
				selectedPlayers[i,11] = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/playerheads/html5/single/120x120/"+Face+".png";
				} else {
					selectedPlayers[i,11] = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/items/images/players/html5/120x120/"+Face+".png";

				}
			}
			i++;
		}
		playerData.CloseDB();			
	}

	/// <summary>
	/// Copies the best slot's data into display strings and picks the card sprite from its type
	/// code; the rating is also saved to PlayerPrefs as "bestPlayerRating".
	/// </summary>
	void selectPlayer() {
		selectedPlayer = bestPlayer();
		playerName = selectedPlayers[selectedPlayer,0].ToUpper();
		playerRating = selectedPlayers[selectedPlayer,1];
		PlayerPrefs.SetInt ("bestPlayerRating", int.Parse (playerRating));
		playerPosition = selectedPlayers[selectedPlayer,2];

		// Goalkeepers reuse the same six stat columns under keeper labels.
		if (playerPosition != "GK") {
			playerPace = selectedPlayers [selectedPlayer, 3] + " PAC";
			playerShoot = selectedPlayers [selectedPlayer, 4] + " SHO";
			playerPassing = selectedPlayers [selectedPlayer, 5] + " PAS";
			playerDribbling = selectedPlayers [selectedPlayer, 6] + " DRI";
			playerDefensive = selectedPlayers [selectedPlayer, 7] + " DEF";
			playerPhysical = selectedPlayers [selectedPlayer, 8] + " PHY";
		} else {
			playerPace = selectedPlayers [selectedPlayer, 3] + " DIV";
			playerShoot = selectedPlayers [selectedPlayer, 4] + " HAN";
			playerPassing = selectedPlayers [selectedPlayer, 5] + " KIC";
			playerDribbling = selectedPlayers [selectedPlayer, 6] + " REF";
			playerDefensive = selectedPlayers [selectedPlayer, 7] + " SPE";
			playerPhysical = selectedPlayers [selectedPlayer, 8] + " POS";
		}

		playerNationUrl = selectedPlayers [selectedPlayer, 9];
		playerClubUrl = selectedPlayers [selectedPlayer, 10];

		playerImageUrl = selectedPlayers[selectedPlayer,11];
		if (selectedPlayers [selectedPlayer, 12] == "r") {
			thisCard.GetComponent<SpriteRenderer> ().sprite = goldRare;
		} else if (selectedPlayers [selectedPlayer, 12] == "l") {
			thisCard.GetComponent<SpriteRenderer> ().sprite = legendCard;
		} else if (selectedPlayers [selectedPlayer, 12] == "t") {
			thisCard.GetComponent<SpriteRenderer> ().sprite = totgsCard;
		} else if (selectedPlayers [selectedPlayer, 12] == "y") {
			thisCard.GetComponent<SpriteRenderer> ().sprite = totyCard;
		} else if (selectedPlayers [selectedPlayer, 12] == "c" || selectedPlayers [selectedPlayer, 12] == "p") {
			thisCard.GetComponent<SpriteRenderer> ().sprite = totscCard;
		} else if (selectedPlayers [selectedPlayer, 12] == "i") {
			thisCard.GetComponent<SpriteRenderer> ().sprite = informCard;
		} else {
			thisCard.GetComponent<SpriteRenderer> ().sprite = goldNonRare;
		}
	}

	void setPlayer() {
		// Pale yellow text for inform, TOTY, TOTSC and TOTSPL. The name is recoloured only for
		// inform and TOTY, and rating and position only for TOTY, TOTSC and TOTSPL. Other types
		// keep the colours set in the scene.
		if ((selectedPlayers [selectedPlayer, 12] == "i") || (selectedPlayers [selectedPlayer, 12] == "y") || (selectedPlayers [selectedPlayer, 12] == "c") || (selectedPlayers [selectedPlayer, 12] == "p")) {
			Color textColor = new Color (1f, 1f, 0.5f);
			if (selectedPlayers [selectedPlayer, 12] != "c" && selectedPlayers [selectedPlayer, 12] != "p" ) {
				playerNameObject.GetComponent<Text> ().color = textColor;
			}
			playerPaceObject.GetComponent<Text> ().color = textColor;
			playerShootObject.GetComponent<Text> ().color = textColor;
			playerPassingObject.GetComponent<Text> ().color = textColor;
			playerDribblingObject.GetComponent<Text> ().color = textColor;
			playerDefensiveObject.GetComponent<Text> ().color = textColor;
			playerPhysicalObject.GetComponent<Text> ().color = textColor;
			if ((selectedPlayers [selectedPlayer, 12] == "y") || (selectedPlayers [selectedPlayer, 12] == "c") || (selectedPlayers [selectedPlayer, 12] == "p")) {
				playerRatingObject.GetComponent<Text> ().color = textColor;
				playerPositionObject.GetComponent<Text> ().color = textColor;
			}
		} else if (selectedPlayers [selectedPlayer, 12] == "t") {
			// TOTGS gets a white name and dark stat text; its rating and position keep their
			// existing colours.
			Color textColor = new Color (1f, 1f, 1f);
			Color subTextColor = new Color (0.026f, 0.060f, 0.156f);
			playerNameObject.GetComponent<Text> ().color = textColor;
			playerPaceObject.GetComponent<Text> ().color = subTextColor;
			playerShootObject.GetComponent<Text> ().color = subTextColor;
			playerPassingObject.GetComponent<Text> ().color = subTextColor;
			playerDribblingObject.GetComponent<Text> ().color = subTextColor;
			playerDefensiveObject.GetComponent<Text> ().color = subTextColor;
			playerPhysicalObject.GetComponent<Text> ().color = subTextColor;
		}

	playerNameObject.GetComponent<Text>().text = playerName;
		playerRatingObject.GetComponent<Text>().text = playerRating;
		playerPositionObject.GetComponent<Text>().text = playerPosition;
		playerPaceObject.GetComponent<Text>().text =playerPace;
		playerShootObject.GetComponent<Text>().text = playerShoot;
		playerPassingObject.GetComponent<Text>().text = playerPassing;
		playerDribblingObject.GetComponent<Text>().text = playerDribbling;
		playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
		playerPhysicalObject.GetComponent<Text>().text = playerPhysical;

		// The three downloads run in parallel and finish in any order, each updating only its own
		// renderer.
		StartCoroutine (LoadPlayerImage ());
		StartCoroutine (LoadNationImage ());
		StartCoroutine (LoadClubImage ());
	}

	/// <summary>
	/// Returns the first index holding the highest rating in rows 0-7, since later rows must be
	/// strictly greater to replace it; if no rating exceeds 0, it returns 0.
	/// </summary>
	int bestPlayer(){
		int ratingHolder=0;
		int bestPlayer=0;
		for (int i = 0; i < 8; i++) {
			if (int.Parse (selectedPlayers [i, 1]) > ratingHolder) {
				ratingHolder = int.Parse (selectedPlayers [i, 1]);
				bestPlayer = i;
			}
		}
		return bestPlayer;
	}

	/// <summary>
	/// Downloads the card artwork and wraps it in a sprite pivoted at its centre.
	/// </summary>
	IEnumerator LoadPlayerImage()
	{
		WWW imgLink = new WWW (playerImageUrl);
		yield return imgLink;
		
		// On error the sprite already on the renderer is left in place.
		if (string.IsNullOrEmpty (imgLink.error)) {
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			playerImageObject.GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}

	IEnumerator LoadNationImage()
	{
		WWW imgLink = new WWW (playerNationUrl);
		yield return imgLink;

		if (string.IsNullOrEmpty (imgLink.error)) {
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			playerNationObject.GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}

	IEnumerator LoadClubImage()
	{
		WWW imgLink = new WWW (playerClubUrl);
		yield return imgLink;

			// A failed download leaves the sprite as it was, as in the other loaders.
			if (!string.IsNullOrEmpty (imgLink.error)) yield break;
			Texture2D texture = imgLink.texture;
			Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			playerClubObject.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	/// <summary>
	/// Only works after Start has run, since sceneLoading is set there.
	/// </summary>
	void OnMouseDown(){
		StartCoroutine(LoadSceneWait());
	}

	IEnumerator LoadSceneWait(){
		// Checks once a second, so activation can come up to a second after the load reaches 0.9.
		while (sceneLoading.progress < 0.9f)
		{
			yield return new WaitForSeconds(1);
		}
		sceneLoading.allowSceneActivation = true;
	}
}
