// The scenes, built in code as the engine would load them: each object the scripts look up or have
// wired, with the inspector values they need. Art is blank placeholder sprites named after their fields.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>A UI button: pressing it calls a public method of a script on its own object or the nearest parent holding one.</summary>
public class Button : MonoBehaviour
{
	/// <summary>
	/// The component type Press looks for, on this object or up its parents.
	/// </summary>
	public Type script;
	/// <summary>
	/// Name of a public instance method of script. It is invoked with no arguments.
	/// </summary>
	public string method;

	public void Press()
	{
		object component = null;
		// Walks up the parents until one holds the script. If none up to the root does, on becomes
		// null and the next lookup throws, which Host.Run prints as an exception.
		for (Transform on = transform; component == null; on = on.parent)
			component = typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(script).Invoke(on.gameObject, null);
		// GetMethod finds only public methods. A missing name gives null here, and the call then
		// throws.
		script.GetMethod(method).Invoke(component, null);
	}
}

public static class Scenes
{
	/// <summary>
	/// The order matters. The first three become sprite children and the rest labels, and Wire
	/// finds a part by its index in this array, which equals its child index under Info.
	/// </summary>
	private static readonly string[] cardParts = { "Image", "Nation", "Club", "Name", "Rating", "Position", "Pace", "Shoot", "Passing", "Dribbling", "Defensive", "Physical" };

	public static void Register()
	{
		// These names are what SceneManager.LoadScene looks up, without regard to case. A name
		// missing here makes the load throw in SceneManager.EndOfFrame.
		Add("StartScene", StartScene);
		Add("SelectPack", SelectPack);
		Add("PackOpener", PackOpener);
		Add("ShowPlayers", ShowPlayers);
		Add("ShowPacks", ShowPacks);
		Add("LoadSavedPack", LoadSavedPack);
		Add("MyClub", MyClub);
		Add("MyPlayers", MyPlayers);
		Add("ShowMyPlayers", ShowMyPlayers);
	}

	private static void Add(string name, Action build)
	{
		// Runs after Engine.DropAll has destroyed every object not kept on load. RemoveAll drops
		// those destroyed roots, using the implicit bool, while kept roots stay; the new scene's
		// roots are then added after them.
		SceneManager.builders[name] = () => { Host.roots.RemoveAll(go => !go); Host.scene = name; build(); };
	}

	/// <summary>A new object: a root of the scene when it has no parent, or a prefab (kept inactive, off screen).</summary>
	private static GameObject Obj(string name, GameObject parent = null, bool prefab = false)
	{
		GameObject go = new GameObject(name);
		// A prefab is inactive, has no parent and is not a root, so Host neither prints nor finds
		// it. Any parent passed with a prefab is ignored.
		if (prefab) go.SetActive(false);
		else if (parent) go.transform.SetParent(parent.transform, false);
		else Host.roots.Add(go);
		return go;
	}

	private static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	private static GameObject Btn<T>(string name, GameObject parent, string method, bool prefab = false)
	{
		GameObject go = Obj(name, parent, prefab);
		// The Button's Press will look for a T on this object or its parents and call method on
		// it.
		Button b = go.AddComponent<Button>();
		b.script = typeof(T);
		b.method = method;
		return go;
	}

	private static Sprite Art(string name)
	{
		// Sprite.Create names the sprite after the texture, so Screen prints "sprite NAME".
		return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}

	/// <summary>A card: its template sprite, and under Info the image, nation and club sprites and the nine labels.</summary>
	private static GameObject Card(string name, GameObject parent, bool prefab = false)
	{
		GameObject card = Obj(name, parent, prefab);
		// The card's own template renderer has no sprite, so Screen shows "sprite none" until a
		// script sets one.
		card.AddComponent<SpriteRenderer>();
		// Info must be the card's first child, because Wire reaches the parts through GetChild(0).
		GameObject info = Obj("Info", card);
		for (int i = 0; i < cardParts.Length; i++)
		{
			// Indices 0 to 2 (Image, Nation, Club) get sprite renderers with placeholders of the
			// same names; the other nine get empty labels.
			if (i < 3) Obj(cardParts[i], info).AddComponent<SpriteRenderer>().sprite = Art(cardParts[i]);
			else Label(cardParts[i], info);
		}
		return card;
	}

	/// <summary>Sets a script's Sprite fields to placeholders named after them, thisCard and the card's parts.</summary>
	private static T Wire<T>(T script, GameObject card) where T : Component
	{
		// A field such as playerRatingObject loses its first six and last six letters to give
		// "Rating", index 4 in cardParts, so it gets Info's child 4. A name not in cardParts gives
		// -1, and GetChild throws. When card is null, only Sprite and thisCard fields can be set.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Each public Sprite field gets its own placeholder named after the field, so the
			// printout shows which field a script used.
			if (f.FieldType == typeof(Sprite)) f.SetValue(script, Art(f.Name));
			else if (f.Name == "thisCard") f.SetValue(script, card);
			else if (f.Name.StartsWith("player") && f.Name.EndsWith("Object"))
				f.SetValue(script, card.transform.GetChild(0).GetChild(Array.IndexOf(cardParts, f.Name.Substring(6, f.Name.Length - 12))).gameObject);
		}
		return script;
	}

	private static void StartScene()
	{
		// Made with new GameObject rather than Obj, so it is not a root. Host never prints or
		// finds it, but GameObject.FindGameObjectWithTag("adObject") does.
		GameObject ad = new GameObject("AdObject") { tag = "adObject" };
		ad.AddComponent<unityAdManager>();
		GameObject canvas = Obj("Canvas");
		GameObject panel = Obj("Panel", canvas);
		// The buttons on Canvas find this script on Canvas itself; Download and Close, under
		// Panel, reach it by walking up one parent.
		loadPackOpenScene home = canvas.AddComponent<loadPackOpenScene>();
		home.packOpenScene = "SelectPack";
		home.showPackScene = "ShowPacks";
		home.myClub = "MyClub";
		home.panel = panel;
		// "click OpenPack" makes Press find loadPackOpenScene on Canvas and call StartOpening.
		Btn<loadPackOpenScene>("OpenPack", canvas, "StartOpening");
		Btn<loadPackOpenScene>("SavedPacks", canvas, "ShowSavedPacks");
		Btn<loadPackOpenScene>("MyClub", canvas, "MyClub");
		Btn<loadPackOpenScene>("Privacy", canvas, "privacy");
		Btn<loadPackOpenScene>("Download", panel, "downloadNew");
		Btn<loadPackOpenScene>("Close", panel, "closePanel");
	}

	private static void SelectPack()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<loadStartScene>().packOpenScene = "StartScene";
		Btn<loadStartScene>("Back", canvas, "StartOpening");
		Text t1 = Label("Title", canvas, "CHOOSE YOUR PACK");
		Text t2 = Label("Pack1Title", canvas, "GOLD PACK");
		Text t3 = Label("Pack2Title", canvas, "TOTS PACK");
		// Two separate roots, each with its own onSelectPack holding both packs and all three
		// titles. "tap pack1" calls OnMouseDown on it, unless a script has disabled its
		// BoxCollider.
		GameObject pack1 = Obj("pack1"), pack2 = Obj("pack2");
		foreach (GameObject pack in new[] { pack1, pack2 })
		{
			bool first = pack == pack1;
			pack.AddComponent<SpriteRenderer>().sprite = Art(pack.name);
			pack.AddComponent<BoxCollider>();
			pack.transform.position = new Vector3(first ? -1.5f : 1.5f, 0f, 0f);
			pack.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, first ? 10f : -10f));
			pack.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			onSelectPack select = pack.AddComponent<onSelectPack>();
			select.pack1 = pack1;
			select.pack2 = pack2;
			select.canvas = canvas;
			select.t1 = t1;
			select.t2 = t2;
			select.t3 = t3;
			select.enabledClick = true;
		}
	}

	private static void PackOpener()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<loadStartScene>().packOpenScene = "StartScene";
		GameObject back = Btn<loadStartScene>("Back", canvas, "StartOpening");
		// Created as a root with no parent, so it is printed after Canvas.
		GameObject card = Card("BestCard", null);
		// The disabled collider makes Host.Tap ignore "tap BestCard" until a script enables it.
		card.AddComponent<BoxCollider>().enabled = false;
		card.AddComponent<dbAccess>();
		// Wire gives loadPlayerImage placeholder sprites and points its player…Object fields at
		// BestCard's Info children.
		Wire(card.AddComponent<loadPlayerImage>(), card);
		GameObject pack = Obj("Pack");
		pack.AddComponent<SpriteRenderer>();
		// With the Animator present, Screen appends "playing" and the trigger while it is enabled.
		// The pack renderer shows "sprite none" until a sprite is set.
		pack.AddComponent<Animator>();
		pack.AddComponent<BoxCollider>();
		// Passing null as the card leaves only Sprite fields and thisCard for Wire to set, and
		// thisCard becomes null.
		packScript script = Wire(pack.AddComponent<packScript>(), null);
		script.selectedBestPlayer = card;
		script.buttonBack = back;
		script.confetti1 = Obj("Confetti1");
		script.confetti2 = Obj("Confetti2");
		foreach (GameObject confetti in new[] { script.confetti1, script.confetti2 })
		{
			confetti.AddComponent<SpriteRenderer>().sprite = Art("confetti");
			// Inactive confetti is hidden from the printout until a script activates it.
			confetti.SetActive(false);
		}
	}

	private static void ShowPlayers()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<windowShow>();
		canvas.AddComponent<dbAccess>();
		LoadSceneBtn buttons = canvas.AddComponent<LoadSceneBtn>();
		buttons.startagain = "SelectPack";
		buttons.currentScore = Label("Score", canvas);
		Text highScore = Label("HighScore", canvas);
		GameObject save = Btn<LoadSceneBtn>("Save", canvas, "saveDialog");
		GameObject newPack = Btn<LoadSceneBtn>("New", canvas, "NewGame");
		// Save and New start hidden. Only Card7's script receives them, as button1 and button2.
		save.SetActive(false);
		newPack.SetActive(false);
		buttons.panel = Obj("SaveDialog", canvas);
		buttons.packName = Label("PackName", buttons.panel);
		Btn<LoadSceneBtn>("Ok", buttons.panel, "okDialog");
		Btn<LoadSceneBtn>("Cancel", buttons.panel, "closeDialog");
		// The dialog starts hidden. Its Ok and Cancel reach LoadSceneBtn by walking up to Canvas.
		buttons.panel.SetActive(false);
		// Eight card roots. Card0 goes into LoadSceneBtn.player1, and so on up to Card7 into
		// player8.
		for (int i = 0; i < 8; i++)
		{
			GameObject card = Card("Card" + i, null);
			card.AddComponent<dbAccess>();
			loadPlayerImageFull full = Wire(card.AddComponent<loadPlayerImageFull>(), card);
			full.score = buttons.currentScore;
			full.highScore = highScore;
			if (i == 7)
			{
				full.button1 = save;
				full.button2 = newPack;
			}
			// A missing playerN field gives null from GetField, and SetValue then throws.
			typeof(LoadSceneBtn).GetField("player" + (i + 1)).SetValue(buttons, card);
		}
	}

	private static void ShowPacks()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<windowShow>();
		canvas.AddComponent<dbAccess>();
		ShowOrDelete dialog = canvas.AddComponent<ShowOrDelete>();
		dialog.homeScene = "StartScene";
		dialog.Canvas = canvas;
		Btn<ShowOrDelete>("Back", canvas, "backButton");
		GameObject list = Obj("SavedPacks", canvas);
		dialog.toHide = list;
		dialog.myGameObject = Obj("Dialog", canvas);
		Btn<ShowOrDelete>("Show", dialog.myGameObject, "showPack");
		Btn<ShowOrDelete>("Delete", dialog.myGameObject, "deletePack");
		Btn<ShowOrDelete>("Close", dialog.myGameObject, "closePanel");
		dialog.myGameObject.SetActive(false);
		list.AddComponent<windowShow>();
		list.AddComponent<dbAccess>();
		FillScrollArea fill = list.AddComponent<FillScrollArea>();
		fill.panel = dialog.myGameObject;
		fill.toHide = list;
		fill.myCanvas = canvas;
		// The PackButton prefab holds its own ShowOrDelete, so a clone's Press uses the clone's
		// script rather than Canvas's. Its Label child lets "click" match the text a script writes
		// there.
		fill.prefab = Btn<ShowOrDelete>("PackButton", null, "showPanel", true);
		fill.prefab.AddComponent<ShowOrDelete>();
		Label("Label", fill.prefab);
	}

	private static void LoadSavedPack()
	{
		GameObject canvas = Obj("Canvas");
		// Back here returns to ShowPacks rather than StartScene.
		canvas.AddComponent<ShowOrDelete>().homeScene = "ShowPacks";
		Btn<ShowOrDelete>("Back", canvas, "backButton");
		Text score = Label("Score", canvas);
		for (int i = 0; i < 8; i++)
		{
			GameObject card = Card("Card" + i, null);
			card.AddComponent<dbAccess>();
			// All eight cards share one Score label.
			Wire(card.AddComponent<loadSelectedPack>(), card).score = score;
		}
	}

	private static void MyClub()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<windowShow>();
		canvas.AddComponent<dbAccess>();
		MyClubController club = canvas.AddComponent<MyClubController>();
		club.clubName = Label("ClubName", canvas);
		club.toHide1 = Obj("Menu", canvas);
		Btn<MyClubController>("ChangeName", club.toHide1, "showChangeNameDialog");
		Btn<MyClubController>("ResetClub", club.toHide1, "showDeleteClubDialog");
		Btn<MyClubController>("MyPlayers", club.toHide1, "myPlayersDialog");
		Btn<MyClubController>("Back", club.toHide1, "goBackDialog");
		club.NamePanel = Obj("NamePanel", canvas);
		club.clubNameInput = Label("NameInput", club.NamePanel);
		Btn<MyClubController>("Ok", club.NamePanel, "changeDialog");
		Btn<MyClubController>("Cancel", club.NamePanel, "noDialog");
		club.NamePanel.SetActive(false);
		club.DeletePanel = Obj("DeletePanel", canvas);
		Label("Question", club.DeletePanel, "Reset club?");
		Btn<MyClubController>("Yes", club.DeletePanel, "OkDeleteClub");
		Btn<MyClubController>("No", club.DeletePanel, "noDialogDelete");
		club.DeletePanel.SetActive(false);
	}

	private static void MyPlayers()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<dbAccess>();
		MyPlayerController players = canvas.AddComponent<MyPlayerController>();
		Btn<MyPlayerController>("Back", canvas, "goBackDialog");
		string[] fields = { "Rare", "Common", "Informs", "TOTGS", "TOTY", "TOTSC", "TOTSPL", "Legends" };
		string[] labels = { "RARE", "COMMON", "INFORMS", "TOTGS", "TOTY", "TOTS-COMMUNITY", "TOTS-PREMIER LEAGUE", "LEGENDS" };
		for (int i = 0; i < fields.Length; i++)
		{
			// Each category button is named by one character of that string, taken at index i.
			// Because Label finds its first Text, "click RARE" also works.
			GameObject category = Btn<ShowOrDelete>("rnitycpl".Substring(i, 1), canvas, "onClick");
			// The ShowOrDelete must sit on the button itself, since Canvas holds none and Press
			// would otherwise run past the root.
			category.AddComponent<ShowOrDelete>();
			Label("Label", category, labels[i]);
			Label("Percent", category);
			// Sets MyPlayerController's fields Rare through Legends by reflection, each to its
			// category button.
			typeof(MyPlayerController).GetField(fields[i]).SetValue(players, category);
		}
	}

	private static void ShowMyPlayers()
	{
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<showMyPlayerController>();
		Btn<showMyPlayerController>("Back", canvas, "goBack");
		Text youHave = Label("YouHave", canvas);
		GameObject scroll = Obj("Players", canvas);
		scroll.AddComponent<windowShow>();
		scroll.AddComponent<dbAccess>();
		FillPlayerScroll fill = Wire(scroll.AddComponent<FillPlayerScroll>(), null);
		fill.youHave = youHave;
		// The card prefab is inactive and is not a root.
		fill.prefab = Card("PlayerCard", null, true);
		fill.prefab.AddComponent<LoadMyPlayerImages>();
		// This prefab holds its own showMyPlayerController, so Press on a clone resolves on the
		// clone.
		fill.loadMoreButton = Btn<showMyPlayerController>("LoadMorePlayers", null, "UpdateNewLocation", true);
		fill.loadMoreButton.AddComponent<showMyPlayerController>();
	}
}
