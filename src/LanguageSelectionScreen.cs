/*
 * Lists language buttons whose GameObject names are language codes. A tap on a known code applies
 * it, stores it on the user model, loads its language file, saves the game and reloads HomeScene,
 * so the home root starts with the new language.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageSelectionScreen : MonoBehaviour {

    public List<GameObject> languageButtons;
    public HomeScreen homeScreen;

	// Use this for initialization
	void Start () {
        foreach (GameObject go in languageButtons) {
            UIEventListener.Get(go).onClick += onLanguageButtonClickedHandler;
        }
    }

    private void onLanguageButtonClickedHandler(GameObject button) {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.TAP_FLAG);
        // A button whose name is not in Localization.knownLanguages only plays the tap sound.
        if (System.Array.IndexOf(Localization.knownLanguages, button.name) != -1) {
            Localization.language = button.name;
            DataBank dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
            dataBank.userModel.language = button.name;
            dataBank.GetComponent<LanguageManager>().loadLanguageFile(button.name);
            gameObject.SetActive(false);
            homeScreen.gameObject.SetActive(true);
            homeScreen.updateLanguageIcon();

            ConfigManager configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();
            configManager.saveGame(false);
            Application.LoadLevel("HomeScene");
        }
    }

}
