// The example's scene-building helpers: what the Unity editor would do when it saves a scene or a prefab
// (objects, parents, tags, components, inspector values). No game logic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Build
{
	// A new object under parent (or at the root), at local position (x, y).
	public static GameObject Go(string name, GameObject parent = null, string tag = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		if (tag != null) go.tag = tag;
		return go;
	}

	// A new child carrying component T.
	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Add<T>(Go(name, parent));
	}

	// AddComponent, plus the renderer Unity keeps beside every particle system and emitter.
	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)Add(go, typeof(T));
	}

	public static Component Add(GameObject go, Type type)
	{
		Component c = go.AddComponent(type);
		if (type == typeof(ParticleSystem) && go.GetComponent<Renderer>() == null) go.AddComponent<ParticleSystemRenderer>();
		if (type == typeof(ParticleEmitter) && go.GetComponent<Renderer>() == null) go.AddComponent<ParticleRenderer>();
		return c;
	}

	public static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A sprite renderer whose sprite has the given size in world units (art is missing; only its size matters).
	public static SpriteRenderer Sprite(GameObject parent, string name, float width = 1f, float height = 1f)
	{
		SpriteRenderer sr = Child<SpriteRenderer>(parent, name);
		sr.sprite = new Sprite();
		sr.sprite.name = name;
		sr.sprite.bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f));
		return sr;
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Child<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	// A label counting with CounterUpdate, which reads and writes the label it sits on.
	public static UILabel Counter(GameObject parent, string name)
	{
		UILabel label = Label(parent, name, "0");
		Add<CounterUpdate>(label.gameObject).currentText = label;
		return label;
	}

	// A button: NGUI sends it OnPress/OnClick; its UIButton has a sprite child.
	public static GameObject Button(GameObject parent, string name)
	{
		GameObject go = Go(name, parent);
		Add<UIButton>(go);
		Child<UISprite>(go, "Background");
		return go;
	}

	// A score text as the game shows it over the heroine or an enemy: a TextMesh with a TextMesh child.
	public static GameObject ScoreText(GameObject parent, string name)
	{
		GameObject go = Off(Go(name, parent));
		Add<TextMesh>(go);
		Child<TextMesh>(go, "Shadow");
		return go;
	}

	public static GameObject Prefab(string path)
	{
		return (GameObject)Resources.Load(path, typeof(GameObject));
	}

	// Unity's serialisation leaves no inspector field null: strings are "", arrays and lists are empty. Fields whose
	// type is an engine or NGUI component (or a GameObject) and that are still unset get a new child named after the
	// field, carrying that component. Fields of the game's own types are wired by hand, since they point at shared
	// objects. [HideInInspector] fields are left to the code.
	public static T Fill<T>(T component) where T : Component
	{
		for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector), true) || f.IsDefined(typeof(NonSerializedAttribute), true)) continue;
				if (left.Contains((component, f.Name))) continue;
				object value = f.GetValue(component);
				Type ft = f.FieldType;
				if (value is Object ? !((Object)value == null) : value != null) continue;
				if (ft == typeof(string)) f.SetValue(component, "");
				else if (ft.IsArray) f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(ft));
				else if (ft == typeof(GameObject)) f.SetValue(component, Go(f.Name, component.gameObject));
				else if (ft == typeof(Transform)) f.SetValue(component, Go(f.Name, component.gameObject).transform);
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && IsEngineType(ft) && ft != typeof(Camera))
					f.SetValue(component, Add(Go(f.Name, component.gameObject), ft));
				else if (ft == typeof(Material)) f.SetValue(component, new Material());
			}
		}
		return component;
	}

	// Fields a scene leaves empty on purpose (Fill skips them).
	static readonly HashSet<(Component, string)> left = new HashSet<(Component, string)>();

	public static T Leave<T>(T component, string field) where T : Component
	{
		left.RemoveWhere(entry => entry.Item1 == null);
		left.Add((component, field));
		return component;
	}

	static bool IsEngineType(Type t)
	{
		return t.Assembly == typeof(GameObject).Assembly;
	}

	// Fill on every component below go (the game's and the engine's alike).
	public static GameObject FillAll(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			if (!IsEngineType(mb.GetType())) Fill(mb);
		return go;
	}

	public static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
		return path;
	}

	// The first object named name below root (active or not).
	public static GameObject Find(GameObject root, string name)
	{
		if (root.name == name) return root;
		foreach (Transform child in root.transform)
		{
			GameObject found = Find(child.gameObject, name);
			if (found != null) return found;
		}
		return null;
	}
}
