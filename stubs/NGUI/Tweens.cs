// Stand-in for NGUI: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using UnityEngine;

// Runs once from 0 to 1 over duration seconds (real time when ignoreTimeScale), then disables itself,
// sends callWhenFinished(this) to eventReceiver.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	[HideInInspector] public GameObject eventReceiver;
	[HideInInspector] public string callWhenFinished;

	private float factor;

	protected abstract void OnUpdate(float f);

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor = duration > 0f ? factor + delta / duration : 1f;
		if (factor < 1f)
		{
			OnUpdate(factor);
			return;
		}
		factor = 1f;
		OnUpdate(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.factor = 0f;
		tween.duration = duration;
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.enabled = true;
		return tween;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
	{
		return a + (b - a) * f;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		if (duration <= 0f) { tween.OnUpdate(1f); tween.enabled = false; }
		return tween;
	}
}

// Moves position and scale from where they were at Begin (or from `from`) towards the `to` transform,
// read again every frame so a moving target is followed.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	private Vector3 startPosition;
	private Vector3 startScale;

	protected override void OnUpdate(float f)
	{
		if (to == null) return;
		Vector3 position = from != null ? from.position : startPosition;
		Vector3 scale = from != null ? from.localScale : startScale;
		transform.position = Lerp(position, to.position, f);
		transform.localScale = Lerp(scale, to.localScale, f);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		TweenTransform tween = Begin<TweenTransform>(go, duration);
		tween.from = null;
		tween.to = to;
		tween.startPosition = go.transform.position;
		tween.startScale = go.transform.localScale;
		if (duration <= 0f) { tween.OnUpdate(1f); tween.enabled = false; }
		return tween;
	}
}
