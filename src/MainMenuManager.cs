/*
 * Fills the level-selection popup from bundled XML assets and from levels downloaded earlier, and
 * asks LoadLevelFromServer for a refresh when none have been downloaded. It also wires the back
 * button to the home scene. UpdateLevelList replaces both the popup items and
 * GameConst.downloadLevels with the given names.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {
	public Object[] levelListXML;
	public UIButton LoadLevels;
	public GameObject backButton;
	public UIPopupList levelList;
	
	// Use this for initialization
	void Start () {
		levelList.items.Clear();
		if(levelListXML.Length > 0) {
			foreach(Object xml in levelListXML){
				levelList.items.Add(xml.name);
			}
			// Selects the first bundled level. This is skipped when there are none, because
			// items[0] would be out of range.
			levelList.value = levelList.items[0];
		}
		//add downloaded levels
		if(GameConst.downloadLevels != null && GameConst.downloadLevels.Count > 0) {
			foreach(string level in GameConst.downloadLevels) {
				levelList.items.Add(level);
			}
		}
		//if levels were not downloaded yet, refresh it
		if(GameConst.downloadLevels.Count <= 0) {
			LoadLevels.GetComponent<LoadLevelFromServer>().RefreshLevels();
		}
		UIEventListener.Get(backButton).onClick += this.onBackClicked;
	}
	
	private void onBackClicked(GameObject button) {
		Application.LoadLevel(GameConst.SCENE_HOME);
	}

	/// <summary>
	/// Clears the bundled entries too, so afterwards the popup shows only the given levels. The
	/// levels array must not be empty, or items[0] throws.
	/// </summary>
	public void UpdateLevelList(string[] levels) {
		levelList.items.Clear();
		GameConst.downloadLevels.Clear();
		foreach(string level in levels) {
			levelList.items.Add(level);
			GameConst.downloadLevels.Add(level);
		}
		//update list
		levelList.value = levelList.items[0];
	}
}
