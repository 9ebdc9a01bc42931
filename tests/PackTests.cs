/*
 * Plays the pack flow from StartScene: choosing a pack, opening it, showing the cards, saving the
 * pack and counting openings for the ad. The checks read the game's static results on
 * loadPlayerImage, named scene objects through Game.Get and Host.Find, PlayerPrefs and the save
 * files. The private banner of the unityAdManager singleton is read by reflection to see whether
 * it is replaced when a pack is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PackTests
{
	public PackTests() { Game.Home(); }

	private static BannerView Banner()
	{
		// bannerView is private, so it is read by reflection from the single instance.
		return (BannerView)typeof(unityAdManager).GetField("bannerView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(unityAdManager.Instance);
	}

	[Fact]
	public void HomeKeepsTheAdObjectOpensItsAddressesAndClosesThePanel()
	{
		unityAdManager ads = unityAdManager.Instance;
		Assert.Contains("== StartScene ==", Game.Run("click OpenPack", "click Back"));
		// The ad manager object survives going to another scene and back, and is still the
		// instance found by its tag.
		Assert.Same(ads, GameObject.FindGameObjectWithTag("adObject").GetComponent<unityAdManager>());
		Assert.Contains("Open URL: https://", Game.Run("click Privacy"));
		Assert.Contains("[Close]", Game.Run("click Privacy"));
		// Download opens its address and closes the panel, so Close is no longer offered.
		string download = Game.Run("click Download");
		Assert.Contains("Open URL: https://", download);
		Assert.DoesNotContain("[Close]", download);
		Game.Home();
		Assert.DoesNotContain("[Download]", Game.Run("click Close"));
	}

	[Fact]
	public void ChoosingAndOpeningAPackShowsItsEightCardsAndSavesThem()
	{
		// With the high score at 0, this pack's final score must become the high score.
		PlayerPrefs.SetInt("HighScore", 0);
		BannerView banner = Banner();
		Assert.Contains("== PackOpener ==", Game.Run("click OpenPack", "tap pack1"));
		// The banner held before choosing is destroyed and a new one takes its place.
		Assert.True(banner.destroyed);
		Assert.False(Banner().destroyed);
		Assert.Equal("1", PlayerPrefs.GetString("mySelectedPack"));
		// Row i of selectedPlayers holds the card's name in column 0 and its rating in column 1.
		string[] names = Enumerable.Range(0, 8).Select(i => loadPlayerImage.selectedPlayers[i, 0]).ToArray();
		int best = Enumerable.Range(0, 8).Max(i => int.Parse(loadPlayerImage.selectedPlayers[i, 1]));
		Assert.Equal(8, names.Distinct().Count());
		Assert.Equal(best.ToString(), Game.Get<loadPlayerImage>("BestCard").playerRatingObject.GetComponent<Text>().text);
		Assert.Equal("Club", Game.Get<loadPlayerImage>("BestCard").playerClubObject.GetComponent<SpriteRenderer>().sprite.name);

		Animator animator = Game.Get<Animator>("Pack");
		Game.Run("tap Pack");
		Assert.Equal("open", animator.trigger);
		// Confetti appears only when the best rating is above 87.
		Assert.Equal(best > 87, Host.Find("Confetti1") != null);
		// A longer frame time lets timed steps finish in fewer frames; Game.Home puts the default
		// back for the next test.
		Time.deltaTime = 0.4f;
		string screen = Game.Run("tap BestCard");
		Assert.Contains("== ShowPlayers ==", screen);
		Assert.Contains("Canvas/New: [New]", screen);
		int[] scores = loadPlayerImage.cardScoreArray;
		// The scores must rise strictly from card to card, and the last one is the final score
		// shown.
		Assert.True(scores.Zip(scores.Skip(1), (a, b) => a < b).All(up => up));
		Assert.Contains("Score: Score: " + scores[7], screen);
		Assert.Contains("High Score: " + scores[7], screen);
		foreach (string name in names) Assert.Contains(name.ToUpper(), screen);
		dbAccess db = Game.Db("savedPlayers.db");
		Assert.Equal(8, db.getPlayerCounts()[0]);
		db.CloseDB();
	}

	[Fact]
	public void BackLeavesThePackChoiceOnlyBeforeAPackIsChosen()
	{
		Assert.Contains("== StartScene ==", Game.Run("click OpenPack", "click Back"));
		Game.Run("click OpenPack");
		// OnMouseDown is called directly to choose pack2, after which Back no longer leads to
		// StartScene.
		typeof(onSelectPack).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game.Get<onSelectPack>("pack2"), null);
		Assert.Contains("== PackOpener ==", Game.Run("click Back"));
		Assert.Equal("2", PlayerPrefs.GetString("mySelectedPack"));
	}

	[Fact]
	public void FifthOpeningWithoutGoingHomeAsksForTheAdAndCountsAgain()
	{
		Game.Run("click OpenPack");
		// Each round chooses, opens and shows a pack, then starts a new one without going home.
		for (int i = 0; i < 4; i++) Game.Run("tap pack1", "tap Pack", "tap BestCard", "click New");
		Assert.Equal(4, PlayerPrefs.GetInt("timesPlayed"));
		Game.Run("tap pack1");
		Assert.Equal(1, PlayerPrefs.GetInt("timesPlayed"));
	}

	[Fact]
	public void SaveDialogRefusesABlankOrTakenNameAndSavesANewOne()
	{
		Game.Run("click OpenPack", "tap pack2");
		Animator animator = Game.Get<Animator>("Pack");
		Game.Run("tap Pack", "tap BestCard", "click Save", "type PackName    ");
		// Pack 2 plays a different opening trigger from pack 1.
		Assert.Equal("opentots", animator.trigger);
		string blank = Game.Run("click Ok");
		Assert.Contains("FAILED: Invalid name!", blank);
		Assert.DoesNotContain("Exception", blank);
		// The refused save closes the dialog without throwing.
		Assert.Null(Host.Find("SaveDialog"));
		Assert.Contains("Pack saved!", Game.Run("click Save", "type PackName mine", "click Ok"));
		Assert.Contains("FAILED: There is pack with same name!", Game.Run("click Save", "type PackName mine", "click Ok"));
		dbAccess db = Game.Db("savedPacks.db");
		string[] row = (string[])Assert.Single(db.SingleSelectWhere("savedPacks", "*", "packName ", "NOT ", "NULL"));
		// Column 0 is the pack name, columns 1 to 8 the eight card keys and column 9 the score
		// text, so column 4 holds the fourth card, Card3.
		Assert.Equal(Host.Find("Score").GetComponent<Text>().text, row[9]);
		Assert.Equal(Game.Get<loadPlayerImageFull>("Card3").forSave, row[4]);
		db.CloseDB();
	}
}
