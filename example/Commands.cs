// The engine's input side: taps, the finger held down, trigger contacts, animation events and app events,
// delivered to the running scenes one command at a time. Each command returns its answer as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Commands
{
	public const string Help = "commands: tap NAME | hold | release | hit NAME [OBJECT] | send NAME MESSAGE | type NAME TEXT | pick NAME ITEM | wait SECONDS | show [NAME] | background | quit";

	// Set once `quit` has run.
	public bool Quit { get; private set; }

	// Runs one command line and returns its answer ("" for a blank line).
	public string Run(string line)
	{
		line = line == null ? "" : line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return "";
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words[0].ToLowerInvariant();
		string arg = words.Length > 1 ? words[1] : null;
		try
		{
			switch (command)
			{
				case "tap": return arg == null ? "usage: tap NAME" : Tap(arg);
				case "hold": return Finger(true);
				case "release": return Finger(false);
				case "hit": return arg == null ? "usage: hit NAME [OBJECT]" : Hit(arg, words.Length > 2 ? words[2] : "part");
				case "send": return words.Length < 3 ? "usage: send NAME MESSAGE" : Send(arg, words[2]);
				case "type": return words.Length < 3 ? "usage: type NAME TEXT" : TypeText(arg, string.Join(" ", words, 2, words.Length - 2));
				case "pick": return words.Length < 3 ? "usage: pick NAME ITEM" : Pick(arg, words[2]);
				case "wait": return arg == null ? "usage: wait SECONDS" : Wait(arg);
				case "show": return Show(arg);
				case "background": return Background();
				case "quit": return DoQuit();
				default: return "unknown command '" + words[0] + "'; " + Help;
			}
		}
		catch (Exception e)
		{
			return "error: " + e.GetType().Name + ": " + e.Message;
		}
	}

	// ---------------------------------------------------------------- the commands

	// NGUI's touch on a UI object: press, release, click. An object in the world (one with a 3D collider on it or
	// below it, such as an enemy and its "Enemy" child) is touched on the screen instead: the finger goes down and up
	// where the collider shows.
	string Tap(string name)
	{
		GameObject target = FindActive(name);
		if (target == null) return NotFound(name);
		string path = Build.PathOf(target.transform);
		Collider body = target.GetComponent<Collider>();
		if (body == null && !Listens(target)) body = target.GetComponentInChildren<Collider>();
		if (body != null && body.enabled && Camera.main != null)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(body.transform.position);
			Host.SetMouse(true, screen.x, screen.y);
			Host.Frame();
			Host.SetMouse(false, screen.x, screen.y);
			Host.Frame();
			return "touched " + path + " on the screen at (" + F(screen.x) + ", " + F(screen.y) + ")";
		}
		bool listens = Listens(target);
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Frame();
		return listens ? "tapped " + path : "tapped " + path + " (nothing on it takes taps)";
	}

	// The finger goes down or up at the centre of the screen.
	string Finger(bool down)
	{
		Host.SetMouse(down, Screen.width * 0.5f, Screen.height * 0.5f);
		Host.Frame();
		return down ? "finger down" : "finger up";
	}

	// The engine's trigger: OBJECT (the heroine "part" unless named) flies into NAME. Both get OnTriggerEnter2D with
	// the other's 2D collider, as the engine does; with either collider off there is no contact. Of several objects
	// named NAME, the one nearest to OBJECT with its collider on.
	string Hit(string name, string by)
	{
		GameObject mover = FindActive(by);
		if (mover == null) return "no contact: no active object '" + by + "'";
		Collider2D moverCollider = EnabledCollider(mover);
		if (moverCollider == null) return "no contact: the collider of '" + by + "' is off";
		List<GameObject> found = FindAllActive(name);
		if (found.Count == 0) return "no contact: no active object '" + name + "'";

		Collider2D best = null;
		float bestDistance = float.MaxValue;
		foreach (GameObject go in found)
		{
			Collider2D c = EnabledCollider(go);
			if (c == null || go == mover) continue;
			float d = Mathf.Abs(go.transform.position.x - mover.transform.position.x);
			if (d < bestDistance) { bestDistance = d; best = c; }
		}
		if (best == null) return "no contact: the collider of '" + name + "' is off";

		string path = Build.PathOf(best.transform);
		string moverPath = Build.PathOf(mover.transform);
		Vector3 p = best.transform.position;
		mover.SendMessage("OnTriggerEnter2D", best, SendMessageOptions.DontRequireReceiver);
		if (best.gameObject.activeInHierarchy)
			best.gameObject.SendMessage("OnTriggerEnter2D", moverCollider, SendMessageOptions.DontRequireReceiver);
		Host.Frame();
		return "hit " + path + " at (" + F(p.x) + ", " + F(p.y) + ")" + (by == "part" ? "" : " with " + moverPath);
	}

	static Collider2D EnabledCollider(GameObject go)
	{
		foreach (Collider2D c in go.GetComponents<Collider2D>())
			if (c.enabled) return c;
		return null;
	}

	// A message with no argument, as an animation event sends it.
	string Send(string name, string message)
	{
		GameObject target = FindActive(name);
		if (target == null) return NotFound(name);
		target.SendMessage(message);
		Host.Frame();
		return "sent " + message + " to " + Build.PathOf(target.transform);
	}

	// The person types into an input field: NGUI keeps the text in the input's label.
	string TypeText(string name, string text)
	{
		GameObject target = FindActive(name);
		if (target == null) return NotFound(name);
		UILabel label = target.GetComponent<UIInput>() == null ? null : target.GetComponentInChildren<UILabel>();
		if (label == null) return Build.PathOf(target.transform) + " is not an input";
		label.text = text;
		Host.Frame();
		return "typed \"" + text + "\" into " + Build.PathOf(target.transform);
	}

	// The person chooses an item of a popup list.
	string Pick(string name, string item)
	{
		GameObject target = FindActive(name);
		if (target == null) return NotFound(name);
		UIPopupList list = target.GetComponent<UIPopupList>();
		string path = Build.PathOf(target.transform);
		if (list == null) return path + " is not a list";
		if (!list.items.Contains(item)) return "'" + item + "' is not in " + path + " [" + string.Join(", ", list.items) + "]; nothing changed";
		list.value = item;
		Host.Frame();
		return "picked " + item + " in " + path;
	}

	string Wait(string text)
	{
		float seconds;
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
			return "usage: wait SECONDS (a number)";
		Host.Run(seconds);
		return "waited " + F(seconds) + " s";
	}

	// An object's active children, with each label's text and each sprite's name; no NAME lists the scene roots.
	string Show(string name)
	{
		StringBuilder text = new StringBuilder();
		if (name == null)
		{
			foreach (GameObject root in Roots()) text.Append(root.name).Append('\n');
			return text.ToString().TrimEnd('\n');
		}
		GameObject target = FindActive(name);
		if (target == null) return NotFound(name);
		Vector3 p = target.transform.position;
		Describe(target, Build.PathOf(target.transform) + " at (" + F(p.x) + ", " + F(p.y) + ")", 0, text);
		return text.ToString().TrimEnd('\n');
	}

	string Background()
	{
		Host.ApplicationPause(true);
		Host.Frame();
		Host.ApplicationPause(false);
		Host.Frame();
		return "app went to the background and back";
	}

	string DoQuit()
	{
		Host.ApplicationQuit();
		Quit = true;
		return "quit";
	}

	// ---------------------------------------------------------------- finding objects

	// Active objects named by the last part of name; "A/B" also needs an ancestor A (any level up).
	// Of several, the last made: popups come after the screens under them.
	static GameObject FindActive(string name)
	{
		List<GameObject> found = FindAllActive(name);
		return found.Count == 0 ? null : found[found.Count - 1];
	}

	static List<GameObject> FindAllActive(string name)
	{
		string[] parts = name.Split('/');
		List<GameObject> found = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (!Named(t, parts[parts.Length - 1])) continue;
			int next = parts.Length - 2;
			for (Transform p = t.parent; p != null && next >= 0; p = p.parent)
				if (Named(p, parts[next])) next--;
			if (next < 0 && !found.Contains(t.gameObject)) found.Add(t.gameObject);
		}
		return found;
	}

	// An instantiated prefab keeps its "(Clone)" suffix; NAME matches it without.
	static bool Named(Transform t, string name)
	{
		return t.name == name || t.name == name + "(Clone)";
	}

	static List<GameObject> Roots()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null && !roots.Contains(t.gameObject)) roots.Add(t.gameObject);
		return roots;
	}

	static string NotFound(string name)
	{
		return "no active object '" + name + "'";
	}

	// Whether something on the object reacts to NGUI's press or click.
	static bool Listens(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			UIEventListener listener = c as UIEventListener;
			if (listener != null) { if (listener.onClick != null || listener.onPress != null) return true; continue; }
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (string m in new[] { "OnClick", "OnPress" })
					if (t.GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null)
						return true;
		}
		return false;
	}

	static void Describe(GameObject go, string title, int depth, StringBuilder text)
	{
		text.Append(' ', depth * 2).Append(title);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) text.Append("  \"").Append(label.text).Append('"');
		UIPopupList list = go.GetComponent<UIPopupList>();
		if (list != null) text.Append("  \"").Append(list.value).Append("\" of [").Append(string.Join(", ", list.items)).Append(']');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) text.Append("  [").Append(sprite.spriteName).Append(']');
		text.Append('\n');
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) Describe(child.gameObject, child.name, depth + 1, text);
	}

	static string F(float v)
	{
		return v.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
