using UnityEngine;

public class LabelTextTranslation : MonoBehaviour {

	/// <summary>
	/// Lookup key for LanguageManager; "noKey" marks an unset label.
	/// </summary>
	public string KEY = "noKey";
	// Use this for initialization
	void Start () 
	{
		GetComponent<UILabel>().text = LanguageManager.getText(KEY);
	}
}
