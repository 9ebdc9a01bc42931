/*
 * Calls dbAccess directly on the save files and players.db to check inserting, refusing
 * duplicates, deleting, sorting and counting. Each test opens its own connection and closes it at
 * the end.
 */
using System.Collections;
using Xunit;

public class DbAccessTests
{
	public DbAccessTests() { Game.Home(); }

	[Fact]
	public void DeleteRowSavedPackRemovesThatPackOrAllWithAll()
	{
		dbAccess db = Game.Db("savedPacks.db");
		// The three packs differ only by name.
		foreach (string name in new[] { "a", "b", "c" }) db.InsertIntoPackSave(name, "r80X", "", "", "", "", "", "", "", "1");
		db.DeleteRowSavedPack("b");
		// Every row whose packName is not null is selected; b is gone and the others keep their
		// insertion order.
		Assert.Equal(new ArrayList { "a", "c" }, db.MultipleSelectWhere("savedPacks", "packName", "packName ", "NOT ", "NULL"));
		// The name "all" empties the table instead of matching a pack.
		db.DeleteRowSavedPack("all");
		Assert.Empty(db.MultipleSelectWhere("savedPacks", "packName", "packName ", "NOT ", "NULL"));
		db.CloseDB();
	}

	[Fact]
	public void SecondPackOrPlayerOfTheSameNameIsRefused()
	{
		dbAccess db = Game.Db("savedPacks.db");
		Assert.Equal(1, db.InsertIntoPackSave("mine", "", "", "", "", "", "", "", "", "1"));
		// Returns 1 when a row is added and 0 when the name is already taken, even if the score
		// differs.
		Assert.Equal(0, db.InsertIntoPackSave("mine", "", "", "", "", "", "", "", "", "2"));
		db.CloseDB();
		db = Game.Db("savedPlayers.db");
		Assert.Equal(1, db.InsertIntoPlayerSave("r85Someone"));
		Assert.Equal(0, db.InsertIntoPlayerSave("r85Someone"));
		Assert.Equal(1, db.getPlayerCounts()[0]);
		db.CloseDB();
	}

	[Fact]
	public void SavedPlayersAreSortedAndCountedByCategoryLetter()
	{
		dbAccess db = Game.Db("savedPlayers.db");
		foreach (string key in new[] { "r80A", "n70B", "r91C", "i85D", "t88E", "y95F", "l90G", "c89H", "p91I", "p86J", "r85K" })
			db.InsertIntoPlayerSave(key);
		// Only category r is returned, best rating first: 91, 85, 80.
		Assert.Equal(new ArrayList { "r91C", "r85K", "r80A" }, db.SelectMyPlayersSort("savedPlayers", "*", "playerName ", "NOT ", "NULL", "r"));
		// Index 0 is the total of 11, index 1 the three r cards, the last index the two p cards,
		// and each other letter has one card.
		Assert.Equal(new[] { 11, 3, 1, 1, 1, 1, 1, 1, 2 }, db.getPlayerCounts());
		db.CloseDB();
	}

	[Fact]
	public void SingleSelectWhereFindsAPlayerByQuotedNameAndRating()
	{
		dbAccess db = Game.Db("players.db");
		string[] row = (string[])db.SingleSelectWhere("totspl", "*", "id", "=", "5")[0];
		// The value carries the quoted name plus an extra RATING condition, and exactly the
		// original row must come back.
		ArrayList found = db.SingleSelectWhere("totspl", "*", "name", "=", "\"" + row[1] + "\" AND RATING=" + row[2]);
		Assert.Equal(row, (string[])Assert.Single(found));
		db.CloseDB();
	}
}
