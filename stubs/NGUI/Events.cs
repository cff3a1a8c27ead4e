// Stand-in for NGUI: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using UnityEngine;

// Per-object receiver of NGUI's input messages (OnClick, OnPress) that hands them on to public delegate fields.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// A parameterless callback kept in the lists NGUI components fire (UIToggle.onChange).
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public void Execute() { if (callback != null) callback(); }

	public static EventDelegate Add(List<EventDelegate> list, Callback call)
	{
		if (list == null || call == null) return null;
		foreach (EventDelegate d in list)
			if (d.callback == call) return d;
		EventDelegate added = new EventDelegate(call);
		list.Add(added);
		return added;
	}

	public static bool Remove(List<EventDelegate> list, Callback call)
	{
		return list != null && list.RemoveAll(d => d.callback == call) > 0;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

// A check box: a click flips value; a changed value runs onChange.
public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool isChecked;

	public bool value
	{
		get { return isChecked; }
		set
		{
			if (isChecked == value) return;
			isChecked = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick() { if (enabled) value = !value; }
}
