/*
 * Builds a horizontal row of player cards from the saved-player records of one category, then
 * shows how much of that category the user owns. Start asks the tagged ad object for a banner,
 * fills the row, and turns the one-letter category stored in PlayerPrefs into a heading.
 * UpdatePlayerScroll reads the saved records from savedPlayers.db and looks up each one's stats in
 * players.db. It also hands image addresses to each card's LoadMyPlayerImages, which fetches them
 * when the card starts. The "maxPack" preference caps how many cards are built, and
 * UpdateNewLocation raises that cap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.SqliteClient;
using System;
using System.Data;
using System.Text;


public class FillPlayerScroll : MonoBehaviour {

	/// <summary>
	/// Holds the card being filled; when the cap is reached it ends up holding the load-more button
	/// instead.
	/// </summary>
	private GameObject newPrefab;
	public GameObject prefab;
	/// <summary>
	/// Name of the players.db table to search, chosen from the saved record's category letter.
	/// </summary>
	private string list;
	public GameObject loadMoreButton;

	/// <summary>
	/// Card backgrounds per category; both "c" and "p" records use totscCard.
	/// </summary>
	public Sprite goldRare;
	public Sprite goldNonRare;
	public Sprite informCard;
	public Sprite totgsCard;
	public Sprite totyCard;
	public Sprite totscCard;
	public Sprite legendCard;

	private int selectedPlayer;
	private string playerName;
	private string playerRating;
	private string playerPosition;
	private string playerPace;
	private string playerShoot;
	private string playerPassing;
	private string playerDribbling;
	private string playerDefensive;
	private string playerPhysical;
	private string Player;
	private string Score;

	/// <summary>
	/// Copied from columns 1 to 12 of the matching players.db row for the card being built.
	/// </summary>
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
	/// <summary>
	/// Preformatted text from the "mySelectedPercent" preference, shown as-is.
	/// </summary>
	private string percent;

	private string selectedCategory;

	public GameObject UnityAdManager; 

	/// <summary>
	/// Text children of the current card, reassigned for each card.
	/// </summary>
	private GameObject playerNameObject;
	private GameObject playerRatingObject;
	private GameObject playerPositionObject;
	private GameObject playerPaceObject;
	private GameObject playerShootObject;
	private GameObject playerPassingObject;
	private GameObject playerDribblingObject;
	private GameObject playerDefensiveObject;
	private GameObject playerPhysicalObject;

	public Text youHave;

	// Use this for initialization
	void Start () {
		UnityAdManager = GameObject.FindGameObjectWithTag("adObject");
		UnityAdManager.GetComponent<unityAdManager> ().RequestBanner ();
		UpdatePlayerScroll ();

		// This is the same letter that begins each saved record. Any value other than the seven
		// listed, including an empty one, falls through to "COMMON PLAYERS".
		selectedCategory = PlayerPrefs.GetString ("mySelectedPlayers");
		percent = PlayerPrefs.GetString ("mySelectedPercent");
		if(selectedCategory=="r"){
			selectedCategory = "RARE PLAYERS";
		}else if(selectedCategory=="l"){
			selectedCategory = "LEGENDS";
		}else if(selectedCategory=="i"){
			selectedCategory = "INFORM PLAYERS";
		}else if(selectedCategory=="t"){
			selectedCategory = "TOTGS PLAYERS";
		}else if(selectedCategory=="y"){
			selectedCategory = "TOTY PLAYERS";
		}else if(selectedCategory=="c"){
			selectedCategory = "TOTS-COMMUNITY PLAYERS";
		}else if(selectedCategory=="p"){
			selectedCategory = "TOTS-PREMIER LEAGUE";
		}else{
			selectedCategory = "COMMON PLAYERS";
		}

		// Example: percent "40%" with letter "l" gives "You currently have 40% of LEGENDS." with
		// both values wrapped in yellow rich-text tags.
		youHave.text = "You currently have <color=yellow>"+percent+"</color> of <color=yellow>"+selectedCategory+"</color>.";
	}

	/// <summary>
	/// Stores the cap raised by 10 and reloads the scene, so Start rebuilds the row from the first
	/// record under the new cap; a cap of 10 becomes 20. GetInt yields 0 when the key was never
	/// set.
	/// </summary>
	public void UpdateNewLocation(){
		int maxCells = PlayerPrefs.GetInt("maxPack");
		PlayerPrefs.SetInt ("maxPack", maxCells+10);
		SceneManager.LoadScene ("ShowMyPlayers");
	}

	/// <summary>
	/// Builds cards for at most "maxPack" records of the selected category; with no records it
	/// shows a toast instead.
	/// </summary>
	public void UpdatePlayerScroll(){
		dbAccess db = GetComponent<dbAccess>();
		db.OpenStaticDB ("savedPlayers.db");
		// The pieces join into "playerName NOT NULL". The helper keeps only records whose first
		// character equals the selected letter and returns them sorted descending, so higher
		// two-digit ratings come first.
		ArrayList itemList = db.SelectMyPlayersSort ("savedPlayers", "*", "playerName ", "NOT ", "NULL", PlayerPrefs.GetString ("mySelectedPlayers"));
		// The connection is closed before the loop because the same dbAccess component opens
		// players.db for every card and holds one connection at a time.
		db.CloseDB();

		if (itemList.Count > 0) {

			int maxCells = PlayerPrefs.GetInt("maxPack");
			// Pages of 10 rows: the scene is reloaded for each page, so with maxPack 20 this
			// builds cells 0 to 19 again.
			int i = 0;

			while( i < itemList.Count){

				// With worldPositionStays false, the position given here becomes the local offset
				// under this object, 1.5 units per index.
				newPrefab = Instantiate (prefab, new Vector3(i*1.5f,0,0), Quaternion.identity) as GameObject;
				newPrefab.transform.SetParent (transform, false);
				newPrefab.name = i.ToString();

				string player = itemList[i].ToString();

				// Saved records are one category letter, two rating characters, then the name;
				// "r85Name" gives category "r", rating "85" and name "Name".
				string category = player.Substring(0, 1);
				string rating = player.Substring(1, 2);
				string savedName = player.Substring (3, player.Length-3);
				
				//LOAD THE PLAYER IMAGE
				newPrefab.GetComponent<LoadMyPlayerImages>().playerImageObject = newPrefab.gameObject.transform.GetChild(0).GetChild(0).gameObject;
				// Children 0 to 2 under the card's first child are the sprite holders
				// LoadMyPlayerImages fills, and 3 to 11 are the text fields; the prefab's
				// hierarchy must keep this order.
				newPrefab.GetComponent<LoadMyPlayerImages>().playerNationObject = newPrefab.gameObject.transform.GetChild(0).GetChild(1).gameObject;
				newPrefab.GetComponent<LoadMyPlayerImages>().playerClubObject = newPrefab.gameObject.transform.GetChild(0).GetChild(2).gameObject;
				playerNameObject = newPrefab.gameObject.transform.GetChild(0).GetChild(3).gameObject;
				playerRatingObject = newPrefab.gameObject.transform.GetChild(0).GetChild(4).gameObject;
				playerPositionObject = newPrefab.gameObject.transform.GetChild(0).GetChild(5).gameObject;
				playerPaceObject = newPrefab.gameObject.transform.GetChild(0).GetChild(6).gameObject;
				playerShootObject = newPrefab.gameObject.transform.GetChild(0).GetChild(7).gameObject;
				playerPassingObject = newPrefab.gameObject.transform.GetChild(0).GetChild(8).gameObject;
				playerDribblingObject = newPrefab.gameObject.transform.GetChild(0).GetChild(9).gameObject;
				playerDefensiveObject = newPrefab.gameObject.transform.GetChild(0).GetChild(10).gameObject;
				playerPhysicalObject = newPrefab.gameObject.transform.GetChild(0).GetChild(11).gameObject;

				// The letter picks both the card sprite and the players.db table searched below.
				if(category=="r"){
					newPrefab.GetComponent<SpriteRenderer>().sprite = goldRare;
					list = "rareplayer";
				}else if(category=="i"){
					newPrefab.GetComponent<SpriteRenderer>().sprite = informCard;
					list = "informplayer";
				}else if(category=="l"){
					newPrefab.GetComponent<SpriteRenderer>().sprite = legendCard;
					list = "legendplayer";
				}else if(category=="t"){
					newPrefab.GetComponent<SpriteRenderer>().sprite = totgsCard;
					list = "totgs";
				}else if(category=="y"){
					newPrefab.GetComponent<SpriteRenderer>().sprite = totyCard;
					list = "toty";
				}else if(category=="c"){
					newPrefab.GetComponent<SpriteRenderer>().sprite = totscCard;
					list = "totsc";
				}else if(category=="p"){
					// "p" shares the sprite of "c" but reads its own table.
					newPrefab.GetComponent<SpriteRenderer>().sprite = totscCard;
					list = "totspl";
				}else{
					newPrefab.GetComponent<SpriteRenderer>().sprite = goldNonRare;
					list = "commonplayer";
				}

				//DATABASE VALUES FOR PLAYER
				db = GetComponent<dbAccess>();
				// Unlike OpenStaticDB, OpenDB copies players.db out of the package again on every
				// call on Android, and this runs once per card.
				db.OpenDB ("players.db");
				// The WHERE clause is built by concatenation: name "Name" with rating "85" gives
				// name="Name" AND RATING=85.
				ArrayList thePlayer = db.SingleSelectWhere (list, "*", "name", "=", "\""+savedName+"\" AND RATING="+rating);
				// Only the first matching row is read; column 0 is skipped and columns 1 to 12 are
				// used.
				if(thePlayer.Count > 0){
					
					Name = ((string[])thePlayer [0])[1];
					Rating = ((string[])thePlayer [0])[2];
					Position = ((string[])thePlayer [0])[3];
					Pace = ((string[])thePlayer [0])[4];
					Shoot = ((string[])thePlayer [0])[5];
					Passing = ((string[])thePlayer [0])[6];
					Dribbling = ((string[])thePlayer [0])[7];
					Defending = ((string[])thePlayer [0])[8];
					Physical = ((string[])thePlayer [0])[9];
					Nation = ((string[])thePlayer [0])[10];
					Club = ((string[])thePlayer [0])[11];
					Face = ((string[])thePlayer [0])[12];
				}
				
				db.CloseDB();
				//DATABASE VALUES FOR PLAYER END

					
				playerName = Name.ToUpper();
				playerRating = Rating;
				playerPosition = Position;
					
				// Goalkeepers show the same six columns under goalkeeper labels, so a Pace of 85
				// reads "85 DIV" for "GK" and "85 PAC" for anyone else.
				if(playerPosition!="GK"){
					playerPace = Pace+" PAC";
					playerShoot = Shoot+" SHO";
					playerPassing = Passing+" PAS";
					playerDribbling = Dribbling+" DRI";
					playerDefensive = Defending+" DEF";
					playerPhysical = Physical+" PHY";
				} else {
					playerPace = Pace+" DIV";
					playerShoot = Shoot+" HAN";
					playerPassing = Passing+" KIC";
					playerDribbling = Dribbling+" REF";
					playerDefensive = Defending+" SPE";
					playerPhysical = Physical+" POS";
				}

				//LOADING IMAGES
				newPrefab.GetComponent<LoadMyPlayerImages>().playerClubUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/items/images/clubbadges/web/normal/"+Club+".png";
				newPrefab.GetComponent<LoadMyPlayerImages>().playerNationUrl = "https://futhead.cursecdn.com/static/img/15/nations/"+Nation+".png";
				// Faces beginning with "p" in categories i, t, c and p, and every "y" face, use
				// the player-heads path; all other faces use the items path.
				if((category=="i" && Face.Substring(0,1)=="p") || (category=="t" && Face.Substring(0,1)=="p") || (category=="y") || (category=="c" && Face.Substring(0,1)=="p") || (category=="p" && Face.Substring(0,1)=="p")){
					newPrefab.GetComponent<LoadMyPlayerImages>().playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/playerheads/html5/single/120x120/"+Face+".png";
				}else{
					newPrefab.GetComponent<LoadMyPlayerImages>().playerImageUrl = "https://fifa17.content.easports.com/fifa/fltOnlineAssets/CC8267B6-0817-4842-BB6A-A20F88B05418/2017/fut/items/images/players/html5/120x120/"+Face+".png";
				}

				// Categories i, y, c and p get light-yellow stat text. Category i also colours the
				// name, y colours the name, rating and position, and c and p colour rating and
				// position but keep the prefab's name colour.
				if(category=="i" || category=="y" || category=="c" || category =="p"){
					Color goldText = new Color(1, 1, 0.5f);
					if(category!="c" && category!="p"){
						playerNameObject.GetComponent<Text>().color = goldText;
					}
					playerPaceObject.GetComponent<Text>().color = goldText;
					playerShootObject.GetComponent<Text>().color = goldText;
					playerPassingObject.GetComponent<Text>().color = goldText;
					playerDribblingObject.GetComponent<Text>().color = goldText;
					playerDefensiveObject.GetComponent<Text>().color = goldText;
					playerPhysicalObject.GetComponent<Text>().color = goldText;

					if(category=="y" || category=="c" || category=="p"){
						playerRatingObject.GetComponent<Text>().color = goldText;
						playerPositionObject.GetComponent<Text>().color = goldText;
					}

				} else if(category=="t"){
					Color whiteText = new Color(1f, 1f, 1f);
					Color purpleText = new Color(0.026f, 0.06f, 0.156f);
					playerNameObject.GetComponent<Text>().color = whiteText;
					playerPaceObject.GetComponent<Text>().color = purpleText;
					playerShootObject.GetComponent<Text>().color = purpleText;
					playerPassingObject.GetComponent<Text>().color = purpleText;
					playerDribblingObject.GetComponent<Text>().color = purpleText;
					playerDefensiveObject.GetComponent<Text>().color = purpleText;
					playerPhysicalObject.GetComponent<Text>().color = purpleText;
				}
					
				playerNameObject.GetComponent<Text>().text = playerName.ToUpper();
				playerRatingObject.GetComponent<Text>().text = playerRating;
				playerPositionObject.GetComponent<Text>().text = playerPosition;
				playerPaceObject.GetComponent<Text>().text = playerPace;
				playerShootObject.GetComponent<Text>().text = playerShoot;
				playerPassingObject.GetComponent<Text>().text = playerPassing;
				playerDribblingObject.GetComponent<Text>().text = playerDribbling;
				playerDefensiveObject.GetComponent<Text>().text = playerDefensive;
				playerPhysicalObject.GetComponent<Text>().text = playerPhysical;

				i++;
				// The cap is checked after counting the card just built. With maxPack 10 and 25
				// records, cards 0 to 9 are built, the button goes at offset 15 and the loop
				// stops. With exactly 10 records no button is added. With maxPack unset (0), one
				// card is built and then the button.
				if (i >= maxCells && i != itemList.Count) {
					newPrefab = Instantiate (loadMoreButton, new Vector3(i*1.5f,0,0), Quaternion.identity) as GameObject;
					newPrefab.transform.SetParent (transform, false);
					newPrefab.name = "LoadMorePlayers";
					break;
				}

			}
		} else {
			// Reached when the selected category has no saved records.
			windowShow wind = GetComponent<windowShow>();
			wind.showToastOnUiThread ("No saved players here, yet!");
		}
	}
}
