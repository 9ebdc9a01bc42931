/*
 * Wraps one SQLite connection at a time for the scene scripts: open a database by file name, run
 * queries, then call CloseDB. The connection, latest command and latest reader are shared fields,
 * so each query replaces the previous command and reader, and CloseDB closes only the last ones.
 * On Android the database file is first copied from the app package into persistent storage. On
 * other platforms it is opened in place from streaming assets. Select helpers return an ArrayList
 * of strings or string arrays, with every value read through GetString.
 */
using UnityEngine;
using System.Collections;
using Mono.Data.SqliteClient;
using System;
using System.Data;
using System.IO;
using System.Text;
using UnityEngine.UI;

public class dbAccess : MonoBehaviour
{
	private string connection;
	private IDbConnection dbcon;
	private IDbCommand dbcmd;
	private IDataReader reader;
	private StringBuilder builder;
	private string filepath;

	void Start () {
	}

	/// <summary>
	/// Copies on every call on Android, overwriting the persistent copy, so that copy matches the
	/// packaged file each time.
	/// </summary>
	public void OpenDB (string p) {
		if(Application.platform == RuntimePlatform.Android)
		{
			filepath = Application.persistentDataPath+"/"+p;

			WWW r = new WWW("jar:file://" + Application.dataPath + "!/assets/"+p);
			// Packaged assets on Android are read through a jar: URL; the loop waits so the file
			// is written before the connection opens.
			while (!r.isDone){ }
			File.WriteAllBytes (filepath, r.bytes);
		} else{
			filepath = Application.streamingAssetsPath+"/"+p;
		}

		// "URI=file:" followed by the path is the connection string form used with
		// SqliteConnection.
		connection = "URI=file:"+ filepath;

		dbcon = new SqliteConnection(connection);
		dbcon.Open ();
	}

	/// <summary>
	/// Copies only when no persistent copy exists, so rows saved into that copy survive later
	/// opens.
	/// </summary>
	public void OpenStaticDB (string p) {
		if(Application.platform == RuntimePlatform.Android)
		{
			filepath = Application.persistentDataPath+"/"+p;
			
			if(!File.Exists(filepath))
			{
				WWW r = new WWW("jar:file://" + Application.dataPath + "!/assets/"+p);
				while (!r.isDone){ }
				File.WriteAllBytes (filepath, r.bytes);
			}
		} else{
			filepath = Application.streamingAssetsPath+"/"+p;
		}
		
		connection = "URI=file:"+ filepath;
		
		dbcon = new SqliteConnection(connection);
		dbcon.Open ();
	}

	/// <summary>
	/// Closes the last reader and command, then the connection; also closes a connection on which
	/// no command was created since the last open.
	/// </summary>
	public void CloseDB()
	{
		if (reader != null) reader.Close ();
		reader = null;
		if (dbcmd != null) dbcmd.Dispose ();
		dbcmd = null;
		dbcon.Close ();
		dbcon = null;
	}

	private void AddParameter(string name, string value){
		IDbDataParameter param = dbcmd.CreateParameter ();
		param.ParameterName = name;
		// A null value is stored as an empty string.
		param.Value = value ?? "";
		dbcmd.Parameters.Add (param);
	}

	/// <summary>
	/// wCol, wPar and wValue are joined with no added spaces, so callers supply their own:
	/// "playerName " + "NOT " + "NULL". Each row becomes a string array with one entry per column.
	/// </summary>
	public ArrayList SingleSelectWhere(string tableName, string itemToSelect, string wCol, string wPar, string wValue) {

		string query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol + wPar + wValue;
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = query;

		reader = dbcmd.ExecuteReader();
		ArrayList returnArray = new ArrayList();
		while (reader.Read ())
		{
			string[] part = new string[reader.FieldCount];
			for(int i = 0; i < reader.FieldCount; i++)
			{
				part[i] = reader.GetString(i);
			}
			returnArray.Add (part);
		}
		return returnArray;
	}

	public ArrayList MultipleSelectWhere(string tableName, string itemToSelect, string wCol, string wPar, string wValue) {

		string query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol + wPar + wValue;
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = query;
		
		reader = dbcmd.ExecuteReader();
		ArrayList returnArray = new ArrayList();
		while (reader.Read ())
		{
			returnArray.Add (reader.GetString(0));
		}
		return returnArray;
	}

	/// <summary>
	/// Filters in code by the first character of column 0 after the query. It then sorts ascending
	/// and reverses, so "r91A", "r85B" and "r78C" come out in that order.
	/// </summary>
	public ArrayList SelectMyPlayersSort(string tableName, string itemToSelect, string wCol, string wPar, string wValue, string mySort) {
		
		string query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol + wPar + wValue;
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = query;
		
		reader = dbcmd.ExecuteReader();
		ArrayList returnArray = new ArrayList();
		while (reader.Read ())
		{
			string check = reader.GetString(0).Substring(0,1);
			if(check == mySort){returnArray.Add (reader.GetString(0));}
		}
		returnArray.Sort ();
		returnArray.Reverse ();
		return returnArray;
	}

	/// <summary>
	/// "all" deletes every row; any other value deletes only rows whose packName matches, passed as
	/// a parameter.
	/// </summary>
	public void DeleteRowSavedPack(string packName){

		string query = "";

		if(packName!="all"){
			query = "delete from savedPacks where packName = @packName";
		}else{
			query = "delete from savedPacks";
		}


		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = query;
		if(packName!="all"){
			AddParameter ("@packName", packName);
		}
		
		reader = dbcmd.ExecuteReader();
	}

	public void DeleteSavedPlayers(){
		
		string query = "";

		query = "delete from savedPlayers";

		
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = query;
		
		reader = dbcmd.ExecuteReader();
	}

	/// <summary>
	/// Returns 1 after a successful insert; if any exception is thrown, it is logged and 0 is
	/// returned.
	/// </summary>
	public int InsertIntoPackSave(string PackName, string player0, string player1, string player2, string player3, string player4, string player5, string player6, string player7, string score){

		string query = "INSERT INTO savedPacks(packName, player0, player1, player2, player3, player4, player5, player6, player7, score ) VALUES (@packName, @player0, @player1, @player2, @player3, @player4, @player5, @player6, @player7, @score)";

		try{
			dbcmd = dbcon.CreateCommand ();
			dbcmd.CommandText = query;
			AddParameter ("@packName", PackName);
			AddParameter ("@player0", player0);
			AddParameter ("@player1", player1);
			AddParameter ("@player2", player2);
			AddParameter ("@player3", player3);
			AddParameter ("@player4", player4);
			AddParameter ("@player5", player5);
			AddParameter ("@player6", player6);
			AddParameter ("@player7", player7);
			AddParameter ("@score", score);
			
			reader = dbcmd.ExecuteReader();
		}catch (Exception e){
			Debug.Log (e);
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Inserts only when doesPlayerExist returns 1; a duplicate or a failed insert returns 0.
	/// </summary>
	public int InsertIntoPlayerSave(string player){
		int check = doesPlayerExist (player);

		if(check==1){
			string query = "INSERT INTO savedPlayers(playerName ) VALUES (@player)";
			
			try{
				dbcmd = dbcon.CreateCommand ();
				dbcmd.CommandText = query;
				AddParameter ("@player", player);
				
				reader = dbcmd.ExecuteReader();
			}catch (Exception e){
				Debug.Log (e);
				return 0;
			}
			
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Returns 1 when no row has exactly this name, and 0 when one does or when the query throws.
	/// </summary>
	public int doesPlayerExist(string player){

		string query = "SELECT playerName FROM savedPlayers WHERE playerName == @player";

		try{
			dbcmd = dbcon.CreateCommand ();
			dbcmd.CommandText = query;
			AddParameter ("@player", player);
			
			reader = dbcmd.ExecuteReader();
			ArrayList returnArray = new ArrayList();
			string[] part = new string[reader.FieldCount];
			while (reader.Read ())
			{
				for(int i = 0; i < reader.FieldCount; i++)
				{
					part[i] = reader.GetString(i);
				}
				returnArray.Add (part);
			}

			if(returnArray.Count>0){
				return 0;
			}
		}catch (Exception e){
			Debug.Log (e);
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Index 0 counts every saved record, and indexes 1 to 8 count first letters r, n, i, t, y, l,
	/// c and p. Records starting with any other letter add only to index 0, and after an error the
	/// counts gathered so far are returned.
	/// </summary>
	public int[] getPlayerCounts(){
		int[] playerArr = new int[9];
		string query = "SELECT playerName FROM savedPlayers";
		try{
			dbcmd = dbcon.CreateCommand ();
			dbcmd.CommandText = query;
			
			reader = dbcmd.ExecuteReader();
			ArrayList returnArray = new ArrayList();
			string[] part = new string[reader.FieldCount];
			while (reader.Read ())
			{
				for(int i = 0; i < reader.FieldCount; i++)
				{
					string check = reader.GetString(i);
					
					if(check.Substring(0,1)=="r"){
						playerArr[1]++;
					}else if(check.Substring(0,1)=="n"){
						playerArr[2]++;
					}else if(check.Substring(0,1)=="i"){
						playerArr[3]++;
					}else if(check.Substring(0,1)=="t"){
						playerArr[4]++;
					}else if(check.Substring(0,1)=="y"){
						playerArr[5]++;
					}else if(check.Substring(0,1)=="l"){
						playerArr[6]++;
					}else if(check.Substring(0,1)=="c"){
						playerArr[7]++;
					}else if(check.Substring(0,1)=="p"){
						playerArr[8]++;
					}
					playerArr[0]++;
					part[i] = check;
				}
				returnArray.Add (part);
			}
			
			
		}catch (Exception e){
			Debug.Log (e);
		}
		
		return playerArr;
	}
}
