using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's static state and the save files, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player does; what the game prints is read back.</summary>
public static class Game
{
	private static readonly StringWriter console = new StringWriter();
	private static readonly float frame = Time.deltaTime;

	/// <summary>Back at StartScene with empty save files.</summary>
	public static void Home()
	{
		if (Console.Out != console) Console.SetOut(console);
		Time.deltaTime = frame;
		Host.Boot();
		Host.Load("StartScene");
		dbAccess db = Db("savedPacks.db");
		db.DeleteRowSavedPack("all");
		db.CloseDB();
		db = Db("savedPlayers.db");
		db.DeleteSavedPlayers();
		db.CloseDB();
	}

	/// <summary>Runs the commands; answers what was printed meanwhile and the screen after.</summary>
	public static string Run(params string[] commands)
	{
		int start = console.GetStringBuilder().Length;
		foreach (string command in commands) Host.Run(command);
		return console.ToString().Substring(start) + Host.Screen();
	}

	public static dbAccess Db(string file)
	{
		dbAccess db = new GameObject("db").AddComponent<dbAccess>();
		db.OpenStaticDB(file);
		return db;
	}

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
}
