// Stand-in for NGUI: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using UnityEngine;

// Lays its active children in a row, cellWidth apart.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	void Start() { Reposition(); }

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) children.Add(child);
		}
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(i * cellWidth, 0f, children[i].localPosition.z);
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

// Centres the scroll view (the UIPanel above it) on one of its children at once, then calls onFinished.
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	private GameObject centered;

	public GameObject centeredObject { get { return centered; } }

	private UIPanel FindPanel()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return null;
	}

	// The world point the panel's clipped view is centred on.
	private static Vector3 PanelCentre(UIPanel panel)
	{
		return panel.transform.position + new Vector3(panel.clipOffset.x, panel.clipOffset.y, 0f);
	}

	public void Recenter()
	{
		UIPanel panel = FindPanel();
		Vector3 centre = panel != null ? PanelCentre(panel) : transform.position;
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			float dx = child.position.x - centre.x, dy = child.position.y - centre.y;
			float d = dx * dx + dy * dy;
			if (d < best) { best = d; closest = child; }
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		UIPanel panel = FindPanel();
		if (panel != null)
		{
			Vector3 offset = target.position - PanelCentre(panel);
			offset.z = 0f;
			panel.transform.localPosition = panel.transform.localPosition - offset;
			panel.clipOffset = new Vector2(panel.clipOffset.x + offset.x, panel.clipOffset.y + offset.y);
		}
		centered = target.gameObject;
		if (onFinished != null) onFinished();
	}
}
