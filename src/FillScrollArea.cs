/*
 * Lists every saved pack name from savedPacks.db as an item in this object's scroll content, or
 * shows a toast when there are none. Each item's ShowOrDelete is given the panel, the object to
 * hide and the canvas that it works with.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.SqliteClient;

public class FillScrollArea : MonoBehaviour {
	
	public GameObject prefab;
	public GameObject panel;
	public GameObject toHide;
	public GameObject myCanvas;
	private GameObject newPrefab;
	// Use this for initialization
	void Start () {
		dbAccess db = GetComponent<dbAccess>();
		db.OpenStaticDB("savedPacks.db");
		// The pieces join into "packName NOT NULL"; this helper returns only the first column of
		// each row, as a string.
		ArrayList itemList = db.MultipleSelectWhere ("savedPacks", "*", "packName ", "NOT ", "NULL");
		db.CloseDB();

		if (itemList.Count > 0) {
			for (int i =0; i < itemList.Count; i++) {
				newPrefab = Instantiate (prefab, new Vector3(i*1.5f,0,0), Quaternion.identity) as GameObject;
				// The item's first Text child is labelled with the first column of the row.
				newPrefab.GetComponentInChildren<Text> ().text = (string)itemList[i];
				newPrefab.transform.SetParent (transform, false);
				newPrefab.GetComponent<ShowOrDelete> ().myGameObject = panel;
				newPrefab.GetComponent<ShowOrDelete> ().toHide = toHide;
				newPrefab.GetComponent<ShowOrDelete> ().Canvas = myCanvas;
			}
		} else {
			windowShow wind = GetComponent<windowShow>();
			wind.showToastOnUiThread ("No saved packs!");
		}
	}
}
