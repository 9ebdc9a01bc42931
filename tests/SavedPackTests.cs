/*
 * Seeds savedPacks.db with packs built from real rows of players.db, then checks the saved-pack
 * screens that list, show and delete them. Key turns a row into a saved card key, and Save stores
 * eight such keys with a fixed score text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SavedPackTests
{
	public SavedPackTests() { Game.Home(); }

	// A saved card key: category letter, rating, name, from the row of players.db.
	private static string Key(string table, string letter, int id)
	{
		dbAccess db = Game.Db("players.db");
		// row[1] is the player's name and row[2] the rating.
		string[] row = (string[])db.SingleSelectWhere(table, "*", "id", "=", id.ToString())[0];
		db.CloseDB();
		return letter + row[2] + row[1];
	}

	private static void Save(string name, params string[] keys)
	{
		dbAccess db = Game.Db("savedPacks.db");
		// The score is stored as the full label text, which the show screen must give back as is.
		db.InsertIntoPackSave(name, keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], keys[6], keys[7], "Score: 1234");
		db.CloseDB();
	}

	[Fact]
	public void SavedPacksAreListedOrNoneIsSaid()
	{
		Assert.Contains("No saved packs!", Game.Run("click SavedPacks"));
		string r = Key("rareplayer", "r", 1);
		Save("one", r, r, r, r, r, r, r, r);
		Save("two", r, r, r, r, r, r, r, r);
		string screen = Game.Run("click Back", "click SavedPacks");
		// Each pack in the list ends with a colon, its name and a closing bracket.
		Assert.Contains(": one]", screen);
		Assert.Contains(": two]", screen);
		// Close shuts the selected pack's panel, then Back returns to StartScene.
		Assert.Contains("== StartScene ==", Game.Run("click two", "click Close", "click Back"));
	}

	[Fact]
	public void ShowBringsBackTheEightCardsAndScoreOfAPackWithATotsPremierLeagueCard()
	{
		// One card from each category, with the TOTS Premier League card first.
		string[] keys = { Key("totspl", "p", 22), Key("rareplayer", "r", 789), Key("commonplayer", "n", 1244), Key("informplayer", "i", 159),
			Key("legendplayer", "l", 75), Key("totgs", "t", 21), Key("toty", "y", 10), Key("totsc", "c", 23) };
		// The sprite each card must take on; the p card uses the same template as the c card.
		string[] templates = { "totscCard", "goldRare", "goldNonRare", "informCard", "legendCard", "totgsCard", "totyCard", "totscCard" };
		Save("mine", keys);
		string screen = Game.Run("click SavedPacks", "click mine", "click Show");
		Assert.Contains("Pack Loaded!", screen);
		Assert.Contains("Score: 1234", screen);
		Assert.DoesNotContain("Exception", screen);
		for (int i = 0; i < 8; i++)
		{
			loadSelectedPack card = Game.Get<loadSelectedPack>("Card" + i);
			Assert.Equal(keys[i].Substring(3).ToUpper(), card.playerNameObject.GetComponent<Text>().text);
			Assert.Equal(keys[i].Substring(1, 2), card.playerRatingObject.GetComponent<Text>().text);
			Assert.Equal(templates[i], card.GetComponent<SpriteRenderer>().sprite.name);
		}
		// The TOTS Premier League card colours its rating (1, 1, 0.5) instead of the label's
		// default colour.
		Assert.Equal(new Color(1f, 1f, 0.5f), Game.Get<loadSelectedPack>("Card0").playerRatingObject.GetComponent<Text>().color);
		Assert.Contains("== ShowPacks ==", Game.Run("click Back"));
	}

	[Fact]
	public void DeleteRemovesThatPackOnly()
	{
		string r = Key("rareplayer", "r", 2);
		Save("one", r, r, r, r, r, r, r, r);
		Save("two", r, r, r, r, r, r, r, r);
		string screen = Game.Run("click SavedPacks", "click one", "click Delete");
		Assert.Contains("Pack Deleted!", screen);
		// Only the deleted pack leaves the list.
		Assert.DoesNotContain(": one]", screen);
		Assert.Contains(": two]", screen);
	}
}
