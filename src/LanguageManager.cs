/*
 * Loads Config/lang_<language> from Resources as XML and stores each child of the root element in
 * a static dictionary that getText reads by key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class LanguageManager : MonoBehaviour {

	private const string LANG_FILE_NAME = "lang_";

	private DataBank _dataBank;

	private XmlDocument xmldoc = new XmlDocument();
	private XmlNode xmlNode;
	private static Dictionary<string, string> _langDict;

	// Use this for initialization
	void Start () 
	{
		_langDict = new Dictionary<string, string> ();
		_dataBank = GetComponent<DataBank> ();

		loadLanguageFile (_dataBank.userModel.language);
	}

	public void loadLanguageFile(string language) {

		xmldoc = new XmlDocument ();
		xmldoc.XmlResolver = null;
		string path = "Config/" + LANG_FILE_NAME + language;
		try {
			Debug.Log("PATH: " + path);
			TextAsset file = (TextAsset)Resources.Load (path);
			xmldoc.LoadXml(file.text); 
		} catch(System.NullReferenceException) {
			Debug.Log ("No language file found! (" + language + ")");	
		}
		
		xmlNode = xmldoc.FirstChild;
		if (xmlNode == null) {
			return;
		}
		
		for(int i=0; i<xmlNode.ChildNodes.Count; ++i) {
			// The key comes from each child's first attribute; a repeated key keeps the later
			// text.
			_langDict[xmlNode.ChildNodes[i].Attributes[0].Value] = xmlNode.ChildNodes[i].InnerText;
		}

	}

	public static string getText(string key) {
		try {
			return _langDict[key];
		} catch(KeyNotFoundException) {
			return "NoText";
		}
	}
}
