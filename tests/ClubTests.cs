/*
 * Drives the club screens by sending click and type commands through Game.Run and reading back
 * what was printed plus the screen, then checks PlayerPrefs and the save databases directly.
 * Collect seeds savedPlayers.db with card keys, so screens that count or list collected cards have
 * data before they are opened. Each test starts from Game.Home, which empties both save files but
 * leaves PlayerPrefs as they were.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClubTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one.
	/// </summary>
	public ClubTests() { Game.Home(); }

	/// <summary>
	/// Each key is a category letter, a two-digit rating and a name; the connection is closed
	/// before the game opens the same file.
	/// </summary>
	private static void Collect(params string[] keys)
	{
		dbAccess db = Game.Db("savedPlayers.db");
		foreach (string key in keys) db.InsertIntoPlayerSave(key);
		db.CloseDB();
	}

	[Fact]
	public void RenamingRefusesABlankNameAndResetClearsTheClub()
	{
		// Set explicitly because Game.Home does not touch PlayerPrefs, so the starting name is
		// known.
		PlayerPrefs.SetString("clubName", "My Club FC");
		// The text typed after the field name is only spaces, which the game must treat as blank.
		Game.Run("click MyClub", "click ChangeName", "type NameInput    ");
		string blank = Game.Run("click Ok");
		Assert.Contains("FAILED: Invalid name!", blank);
		Assert.Contains("ClubName: My Club FC", blank);
		Assert.Contains("ClubName: Red Lions", Game.Run("click ChangeName", "type NameInput Red Lions", "click Ok"));
		Assert.Equal("Red Lions", PlayerPrefs.GetString("clubName"));
		// Cancel discards the typed name, so the name stays Red Lions.
		Assert.Contains("ClubName: Red Lions", Game.Run("click ChangeName", "type NameInput Blue", "click Cancel"));

		// Seed a saved card, a saved pack and a high score so the reset has something to clear in
		// each store.
		Collect("r80A", "n70B");
		dbAccess packs = Game.Db("savedPacks.db");
		packs.InsertIntoPackSave("mine", "", "", "", "", "", "", "", "", "1");
		packs.CloseDB();
		PlayerPrefs.SetInt("HighScore", 500);
		// Answering No leaves everything as it was.
		Assert.Contains("ClubName: Red Lions", Game.Run("click ResetClub", "click No"));
		string reset = Game.Run("click ResetClub", "click Yes");
		Assert.Contains("Club reseted!", reset);
		Assert.Contains("ClubName: My Club FC", reset);
		Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
		Assert.Contains("No saved packs!", Game.Run("click Back", "click SavedPacks"));
		dbAccess players = Game.Db("savedPlayers.db");
		// Index 0 of getPlayerCounts is the total of all saved cards.
		Assert.Equal(0, players.getPlayerCounts()[0]);
		players.CloseDB();
	}

	[Fact]
	public void MyPlayersShowsTheShareOfEachCategoryCollected()
	{
		// The counts are 79 rare, 16 inform, 11 TOTGS, 11 TOTY, 6 community and 19 legend cards;
		// only names differ within a category, and n and p get none so they must show 0%.
		Collect(Enumerable.Range(0, 79).Select(i => "r80P" + i).Concat(Enumerable.Range(0, 16).Select(i => "i85P" + i))
			.Concat(Enumerable.Range(0, 11).Select(i => "t88P" + i)).Concat(Enumerable.Range(0, 11).Select(i => "y95P" + i))
			.Concat(Enumerable.Range(0, 6).Select(i => "c89P" + i)).Concat(Enumerable.Range(0, 19).Select(i => "l90P" + i)).ToArray());
		string screen = Game.Run("click MyClub", "click MyPlayers");
		foreach (string shown in new[] { "r: RARE 10%", "n: COMMON 0%", "i: INFORMS 10%", "t: TOTGS 50%", "y: TOTY 100%", "c: TOTS-COMMUNITY 25%", "p: TOTS-PREMIER LEAGUE 0%", "l: LEGENDS 25%" })
			Assert.Contains(shown, screen);
		// Back from MyPlayers returns to the MyClub screen.
		Assert.Contains("== MyClub ==", Game.Run("click Back"));
	}

	[Fact]
	public void ACategoryShowsItsCardsBestFirstTenMoreEachPress()
	{
		dbAccess db = Game.Db("players.db");
		// A key is "r" plus row[2] (the rating) plus row[1] (the name) of rare players 100 to 111.
		string[] keys = Enumerable.Range(100, 12).Select(id => (string[])db.SingleSelectWhere("rareplayer", "*", "id", "=", id.ToString())[0])
			.Select(row => "r" + row[2] + row[1]).ToArray();
		// A common card is saved too, to check it never appears in the rare list.
		string common = "n" + ((string[])db.SingleSelectWhere("commonplayer", "*", "id", "=", "7")[0])[2] + ((string[])db.SingleSelectWhere("commonplayer", "*", "id", "=", "7")[0])[1];
		db.CloseDB();
		Collect(keys);
		Collect(common);
		// Because every key is letter, two-digit rating, name, an ordinal descending sort orders
		// by rating and then by name, which is the best-first order the screen must use.
		string[] order = keys.OrderByDescending(k => k, StringComparer.Ordinal).ToArray();

		// The first press shows ten cards, and the LoadMorePlayers button is offered because two
		// remain.
		string first = Game.Run("click MyClub", "click MyPlayers", "click r");
		Assert.Contains("You currently have <color=yellow>2%</color> of <color=yellow>RARE PLAYERS</color>.", first);
		Assert.Contains("[LoadMorePlayers]", first);
		string second = Game.Run("click LoadMorePlayers");
		// After the second press all 12 are listed and the button is gone.
		Assert.DoesNotContain("[LoadMorePlayers]", second);
		for (int i = 0; i < 12; i++)
		{
			// Substring(3) is the name, upper-cased on the card, and Substring(1, 2) is the
			// rating.
			string card = "/" + i + "/Info: Image: sprite Image | Nation: sprite Nation | Club: sprite Club | Name: " + order[i].Substring(3).ToUpper() + " | Rating: " + order[i].Substring(1, 2);
			if (i < 10) Assert.Contains(card, first);
			Assert.Contains(card, second);
		}
		Assert.DoesNotContain(common.Substring(3).ToUpper(), first + second);
		// Category p has no saved cards, so its list shows the empty message.
		Assert.Contains("No saved players here, yet!", Game.Run("click Back", "click p"));
		Assert.Contains("== MyPlayers ==", Game.Run("click Back"));
	}

	[Fact]
	public void CardImagesAreFilledFromTheirAddressAndKeptWhenTheDownloadFails()
	{
		string png = Path.Combine(Path.GetTempPath(), "card-image-test.png");
		File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg=="));
		GameObject card = new GameObject("card");
		LoadMyPlayerImages images = card.AddComponent<LoadMyPlayerImages>();
		images.playerImageObject = images.playerNationObject = images.playerClubObject = card;
		Sprite placeholder = Sprite.Create(new Texture2D(1, 1) { name = "placeholder" }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		card.AddComponent<SpriteRenderer>().sprite = placeholder;
		// A missing file makes WWW report an error and give a blank texture, so the placeholder
		// sprite must stay.
		images.playerImageUrl = images.playerNationUrl = images.playerClubUrl = "file://" + png + ".missing";
		Host.Settle();
		Assert.Same(placeholder, card.GetComponent<SpriteRenderer>().sprite);

		images = new GameObject("card2").AddComponent<LoadMyPlayerImages>();
		// The second component writes to the first card's object, and all three addresses point to
		// the same PNG, so the sprite found there comes from that file.
		images.playerImageObject = images.playerNationObject = images.playerClubObject = card;
		images.playerImageUrl = images.playerNationUrl = images.playerClubUrl = new Uri(png).AbsoluteUri;
		Host.Settle();
		Texture2D texture = card.GetComponent<SpriteRenderer>().sprite.texture;
		Assert.Equal((3, 2), (texture.width, texture.height));
		UnityEngine.Object.Destroy(card);
		UnityEngine.Object.Destroy(images.gameObject);
	}
}
