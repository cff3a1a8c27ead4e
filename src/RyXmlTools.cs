using UnityEngine;
using System.Xml;

/// <summary>
/// Reads XML text assets so that the root element is the document's FirstChild.
/// </summary>
public class RyXmlTools {

	public static XmlDocument loadXml(TextAsset asset) {
		XmlDocument doc = new XmlDocument();
		// A byte order mark left in the text would make LoadXml fail.
		doc.LoadXml(asset.text.TrimStart('\uFEFF'));

		// The XML declaration, comments and a doctype before the root are dropped, since callers
		// read FirstChild as the root.
		while (doc.FirstChild != null && doc.FirstChild != doc.DocumentElement) {
			doc.RemoveChild(doc.FirstChild);
		}
		return doc;
	}
}
