// Stand-in for GoKit: plain, written from its callers. Not the plug-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public enum GoUpdateType { Update }

// What a tween changes: named properties of the target with their end values, and what to call at the end.
public class GoTweenConfig
{
	internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
	internal readonly List<bool> relative = new List<bool>();
	internal Action<AbstractGoTween> onCompleteHandler;

	private GoTweenConfig Prop(string name, object endValue, bool isRelative)
	{
		props.Add(new KeyValuePair<string, object>(name, endValue));
		relative.Add(isRelative);
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return Prop("position", endValue, isRelative); }

	// A relative rotation is not supported: the end value is taken as it is.
	public GoTweenConfig localRotation(Quaternion endValue, bool isRelative = false) { return Prop("localRotation", endValue, false); }

	/// <summary>
	/// The argument is ignored here, so every tween advances on Update with scaled time; GoKit uses
	/// it to pick the loop that drives the tween.
	/// </summary>
	public GoTweenConfig setUpdateType(GoUpdateType setUpdateType) { return this; }

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { onCompleteHandler = onComplete; return this; }
}

public abstract class AbstractGoTween
{
	internal bool finished;

	public void destroy() { finished = true; }
}

// Moves its target's properties linearly from their values at Go.to to the config's end values over duration seconds.
public class GoTween : AbstractGoTween
{
	private readonly object target;
	private readonly float duration;
	private readonly GoTweenConfig config;
	private readonly List<PropertyInfo> properties = new List<PropertyInfo>();
	private readonly List<object> starts = new List<object>(), ends = new List<object>();
	private float elapsed;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		for (int i = 0; i < config.props.Count; i++)
		{
			PropertyInfo property = target.GetType().GetProperty(config.props[i].Key, BindingFlags.Public | BindingFlags.Instance);
			if (property == null) throw new ArgumentException("GoKit: " + target.GetType().Name + " has no property " + config.props[i].Key);
			object start = property.GetValue(target), end = config.props[i].Value;
			if (config.relative[i] && start is Vector3) end = (Vector3)start + (Vector3)end;
			if (config.relative[i] && start is float) end = (float)start + (float)end;
			properties.Add(property);
			starts.Add(start);
			ends.Add(end);
		}
	}

	internal bool Step(float delta)
	{
		Object unityObject = target as Object;
		if (finished || ((object)unityObject != null && unityObject == null)) return false;
		elapsed += delta;
		if (elapsed < duration) { Apply(elapsed / duration); return true; }
		complete();
		return false;
	}

	public void complete()
	{
		if (finished) return;
		finished = true;
		Apply(1f);
		if (config.onCompleteHandler != null) config.onCompleteHandler(this);
	}

	private void Apply(float t)
	{
		for (int i = 0; i < properties.Count; i++) properties[i].SetValue(target, Lerp(starts[i], ends[i], t));
	}

	private static object Lerp(object a, object b, float t)
	{
		if (a is float) return (float)a + ((float)b - (float)a) * t;
		if (a is Vector3)
		{
			Vector3 va = (Vector3)a, vb = (Vector3)b;
			return new Vector3(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t, va.z + (vb.z - va.z) * t);
		}
		if (a is Quaternion)
		{
			// Normalised linear blend along the shorter way.
			Quaternion qa = (Quaternion)a, qb = (Quaternion)b;
			float sign = qa.x * qb.x + qa.y * qb.y + qa.z * qb.z + qa.w * qb.w < 0f ? -1f : 1f;
			float x = qa.x + (sign * qb.x - qa.x) * t, y = qa.y + (sign * qb.y - qa.y) * t;
			float z = qa.z + (sign * qb.z - qa.z) * t, w = qa.w + (sign * qb.w - qa.w) * t;
			float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return n > 0f ? new Quaternion(x / n, y / n, z / n, w / n) : b;
		}
		return t < 1f ? a : b;
	}
}

public static class Go
{
	private static readonly List<GoTween> tweens = new List<GoTween>();
	private static GoKitRunner runner;

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		if (runner == null)
		{
			tweens.Clear();
			GameObject go = new GameObject("~GoKit");
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<GoKitRunner>();
		}
		GoTween tween = new GoTween(target, duration, config);
		tweens.Add(tween);
		return tween;
	}

	internal static void Update()
	{
		foreach (GoTween tween in tweens.ToArray())
			if (!tween.Step(Time.deltaTime)) tweens.Remove(tween);
	}
}

// The hidden object whose frames drive every tween.
internal class GoKitRunner : MonoBehaviour
{
	void Update() { Go.Update(); }
}

// A smooth path through the nodes (Catmull-Rom, or straight segments); getPointOnPath(t) goes 0..1 by length.
public class GoSpline
{
	private const int StepsPerSegment = 32;
	private readonly List<Vector3> nodes;
	private readonly bool straight;
	private List<Vector3> samples;
	private List<float> lengths;

	public GoSpline(List<Vector3> nodes, bool useStraightLines = false)
	{
		this.nodes = new List<Vector3>(nodes);
		straight = useStraightLines;
	}

	private Vector3 Node(int i)
	{
		if (i < 0) return nodes[0] + (nodes[0] - nodes[1]);
		if (i >= nodes.Count) return nodes[nodes.Count - 1] + (nodes[nodes.Count - 1] - nodes[nodes.Count - 2]);
		return nodes[i];
	}

	private Vector3 SegmentPoint(int i, float u)
	{
		Vector3 p0 = Node(i - 1), p1 = Node(i), p2 = Node(i + 1), p3 = Node(i + 2);
		if (straight) return p1 + (p2 - p1) * u;
		float u2 = u * u, u3 = u2 * u;
		return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2 + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
	}

	public void buildPath()
	{
		samples = new List<Vector3>();
		lengths = new List<float>();
		if (nodes.Count == 0) return;
		samples.Add(nodes[0]);
		lengths.Add(0f);
		for (int i = 0; i + 1 < nodes.Count; i++)
		{
			for (int s = 1; s <= StepsPerSegment; s++)
			{
				Vector3 point = SegmentPoint(i, (float)s / StepsPerSegment);
				lengths.Add(lengths[lengths.Count - 1] + (point - samples[samples.Count - 1]).magnitude);
				samples.Add(point);
			}
		}
	}

	public Vector3 getPointOnPath(float t)
	{
		if (samples == null) buildPath();
		if (samples.Count == 0) return Vector3.zero;
		float total = lengths[lengths.Count - 1];
		if (total <= 0f) return samples[0];
		float wanted = (t < 0f ? 0f : (t > 1f ? 1f : t)) * total;
		int hi = lengths.BinarySearch(wanted);
		if (hi >= 0) return samples[hi];
		hi = ~hi;
		if (hi >= samples.Count) return samples[samples.Count - 1];
		float span = lengths[hi] - lengths[hi - 1];
		float f = span > 0f ? (wanted - lengths[hi - 1]) / span : 0f;
		return samples[hi - 1] + (samples[hi] - samples[hi - 1]) * f;
	}
}
