// Stand-in for NGUI: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

// Texts from Resources/Config/lang_<code>.* : a root element with one child per text,
// whose first attribute is the key and whose inner text is the text.
public static class Localization
{
	private const string Prefix = "lang_";
	private static string current;
	private static Dictionary<string, string> texts = new Dictionary<string, string>();

	private static Dictionary<string, string> LanguageFiles()
	{
		Dictionary<string, string> files = new Dictionary<string, string>();
		// Reads lang_<code> files straight from disk under Host.resourcesPath, unlike NGUI, which
		// loads its language data as Unity TextAssets through Resources.
		string folder = Host.resourcesPath == null ? null : Path.Combine(Host.resourcesPath, "Config");
		if (folder == null || !Directory.Exists(folder)) return files;
		foreach (string file in Directory.GetFiles(folder, Prefix + "*"))
		{
			string name = Path.GetFileName(file);
			int dot = name.IndexOf('.');
			if (dot >= 0 && name.Substring(dot) != Path.GetExtension(name)) continue; // e.g. lang_en.xml.meta
			string code = Path.GetFileNameWithoutExtension(name).Substring(Prefix.Length);
			if (code.Length > 0 && !files.ContainsKey(code)) files[code] = file;
		}
		return files;
	}

	public static string[] knownLanguages
	{
		get
		{
			List<string> codes = new List<string>(LanguageFiles().Keys);
			codes.Sort(System.StringComparer.Ordinal);
			return codes.ToArray();
		}
	}

	public static string language
	{
		get { return current; }
		set
		{
			current = value;
			texts = new Dictionary<string, string>();
			string file;
			if (value == null || !LanguageFiles().TryGetValue(value, out file)) return;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(File.ReadAllText(file));
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				if (node.NodeType == XmlNodeType.Element && node.Attributes.Count > 0)
					texts[node.Attributes[0].Value] = node.InnerText;
		}
	}

	public static string Get(string key)
	{
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : key;
	}
}
