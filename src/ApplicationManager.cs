using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the game from the Bootstrap scene: keeps -GameController and SoundManager alive across
/// scenes, picks the graphics pack, loads progress and config, then goes to the home scene.
/// </summary>
public class ApplicationManager : MonoBehaviour {

	// Awake, so the config is in the DataBank before any Start (LanguageManager reads the language
	// in its Start).
	void Awake () {
		DontDestroyOnLoad (gameObject);
		DontDestroyOnLoad (GameObject.Find ("SoundManager"));

		// Art packs of Avatars/25, /50 and /100, smallest first; the smallest asks nothing of the
		// hardware, so some pack always fits. AddResolution throws on a name added twice.
		DeviceSupportInfo deviceInfo = GetComponent<DeviceSupportInfo> ();
		deviceInfo.AddResolution (512, 384, GameConst.LOW_GRAPHICS, 0, 0);
		deviceInfo.AddResolution (1024, 768, GameConst.MED_GRAPHICS, 1024, 512);
		deviceInfo.AddResolution (2048, 1536, GameConst.HIGH_GRAPHICS, 2048, 1024);
		deviceInfo.Check ();

		initControllers (true);
	}

	/// <summary>
	/// With true, loads progress and config first. With false (after ResetGamePopup reset the
	/// config) only goes home again, so every screen starts from the reset data.
	/// </summary>
	public void initControllers (bool loadConfig) {
		if (loadConfig) {
			TaskManager taskManager = GetComponent<TaskManager> ();
			taskManager.AddTask (GetComponent<ConfigManager> (), 0);
			taskManager.StartTasks ();
		}
		StartCoroutine (goHome ());
	}

	// Waits a frame: called from Awake, SceneManager may not have run its own Awake yet, which
	// would clear the scene the swap asked for.
	IEnumerator goHome () {
		yield return null;
		GetComponent<SceneChangeManager> ().SwapScene (GameConst.SCENE_HOME);
	}
}
