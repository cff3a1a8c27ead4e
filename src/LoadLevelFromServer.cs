using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Debug menu: downloads the levels of a level server. The list at url holds one level name per
/// line; each level is the file &lt;name&gt;.xml next to the list. Levels are saved under
/// persistentDataPath, where LevelLoader reads a level that Resources lacks.
/// </summary>
public class LoadLevelFromServer : MonoBehaviour {
	// Address of the level list, set on the component in the scene.
	public string url;

	private bool _isLoading;

	// NGUI sends OnClick when the button is tapped.
	void OnClick () {
		RefreshLevels ();
	}

	public void RefreshLevels () {
		if (_isLoading) {
			return;
		}
		_isLoading = true;
		StartCoroutine (downloadLevels ());
	}

	IEnumerator downloadLevels () {
		WWW listRequest = new WWW (url);
		yield return listRequest;
		if (!string.IsNullOrEmpty (listRequest.error)) {
			Debug.Log ("Level list not loaded: " + listRequest.error);
			_isLoading = false;
			yield break;
		}

		string baseUrl = url.Substring (0, url.LastIndexOf ('/') + 1);
		List<string> savedLevels = new List<string> ();
		foreach (string line in listRequest.text.Split (new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)) {
			string levelName = line.Trim ();
			if (levelName.Length == 0) {
				continue;
			}

			WWW levelRequest = new WWW (baseUrl + levelName + ".xml");
			yield return levelRequest;
			if (!string.IsNullOrEmpty (levelRequest.error)) {
				Debug.Log ("Level " + levelName + " not loaded: " + levelRequest.error);
				continue;
			}
			// The same path as LevelLoader.GetAssetPath.
			File.WriteAllText (Application.persistentDataPath + "/" + levelName + ".xml", levelRequest.text);
			savedLevels.Add (levelName);
		}
		_isLoading = false;

		// UpdateLevelList also puts the names into GameConst.downloadLevels; it needs at least one.
		if (savedLevels.Count > 0) {
			MainMenuManager mainMenu = (MainMenuManager)FindObjectOfType (typeof(MainMenuManager));
			mainMenu.UpdateLevelList (savedLevels.ToArray ());
		}
	}
}
