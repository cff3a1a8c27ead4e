/*
 * Loads the Bootstrap scene on start. The loadLevel coroutine gets the main and patch
 * expansion-file paths for expPath from GooglePlayDownloader. It reads the main file through the
 * WWW cache and loads Bootstrap only when that read has no error.
 */
using UnityEngine;
using System.Collections;

public class DownloadObbExample : MonoBehaviour {

	string expPath;
	bool downloadStarted = false;
	bool loadInProgress = false;
	// Use this for initialization
	void Start () {
		Application.LoadLevel("Bootstrap");
	}

	protected IEnumerator loadLevel() {

		string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
		string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);

		// Cleared again on each exit path below.
		loadInProgress = true;

		if (string.IsNullOrEmpty (mainPath)) {
			Debug.LogError ("Can't download main OBB file. Invalid main path.");
			loadInProgress = false;
			yield break;
		}

		WWW request = WWW.LoadFromCacheOrDownload ("file://" + mainPath,0);
		yield return request;

		if(request.error != null) {
			Debug.LogError ("Downloading main OBB fail with error: " + request.error);
			loadInProgress = false;
			yield break;
		}

		Application.LoadLevel ("Bootstrap");

		loadInProgress = false;
	}
}
