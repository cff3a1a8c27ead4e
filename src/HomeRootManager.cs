/*
 * Sets up the home scene when it loads: starts the home music, stops the wing sound, and chooses
 * between the language picker and the home screen. It then hides every object in deactivateList.
 * If the previous scene left a NextSceneParams destination on the DataBank, it opens the level
 * selector or the boost area for the stored level instead of the home screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeRootManager : MonoBehaviour {

    public GameObject languageSelection;
    public GameObject levelSelect;
    public BoostAreaManager boostArea;

    public HomeScreen home;

    public List<GameObject> deactivateList;

	// Use this for initialization
	void Start () {

        DataBank dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playMusic(SoundNameConst.HOME_MUSIC);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().stopSfx(GameConst.SOUND_WINGS);

        // A missing stored language, or one shorter than two characters, sends the player to
        // language selection first.
        if (dataBank.userModel.language == null || dataBank.userModel.language.Length < 2) {
            languageSelection.SetActive(true);
            home.gameObject.SetActive(false);
        } else {
            Localization.language = dataBank.userModel.language;
            languageSelection.SetActive(false);
            home.gameObject.SetActive(true);
            home.updateLanguageIcon();
        }

        foreach (GameObject go in deactivateList) {
            go.SetActive(false);
        }

        if (dataBank.nextSceneParam != null) {
            if (dataBank.nextSceneParam.nextSceneDestination == GameConst.NEXT_SCENE_PARAM_LEVEL_SELECT) {
                home.gameObject.SetActive(false);
                levelSelect.SetActive(true);
            } else if (dataBank.nextSceneParam.nextSceneDestination == GameConst.NEXT_SCENE_PARAM_BOOST_AREA) {
                home.gameObject.SetActive(false);
                boostArea.showBoostArea(dataBank.nextSceneParam.nextSceneLevel);
            }
        }
        // Replaces the used parameters, so a later return to this scene opens the default screen
        // unless a new destination is set.
        dataBank.nextSceneParam = new NextSceneParams();

        // Frees assets left unused after the scene change.
        Resources.UnloadUnusedAssets();

	}
}
