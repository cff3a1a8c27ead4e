// Stand-in for NGUI: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using UnityEngine;

// A drawn element: it keeps its colour (alpha is the colour's alpha) and depth.
public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public abstract class UIBasicSprite : UIWidget
{
	private float fill = 1f;

	// Kept within 0..1 as NGUI does, so adding 0.1 ten times reads exactly 1.
	public float fillAmount
	{
		get { return fill; }
		set { fill = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

// The clipping panel of a scroll view: clipOffset moves its visible region; nothing is drawn.
public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;

	public void Refresh() { }
}

public class UIButton : MonoBehaviour
{
	public string normalSprite = "";
}

public class UIInput : MonoBehaviour
{
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value = "";
}

public static class NGUITools
{
	// A copy of prefab, placed under parent at local position zero.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}
}
