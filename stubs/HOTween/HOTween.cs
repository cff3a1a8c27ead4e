// Stand-in for HOTween: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad = 2 }

	public enum LoopType { Restart, Yoyo }

	public enum UpdateType { TimeScaleIndependentUpdate = 3 }

	public class TweenEvent
	{
		private readonly object[] callbackParms;

		internal TweenEvent(object[] parms) { callbackParms = parms; }

		public object[] parms { get { return callbackParms; } }
	}

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool unscaled;
		internal TweenDelegate.TweenCallbackWParms onComplete, onStepComplete;
		internal object[] onCompleteParms, onStepCompleteParms;

		public TweenParms NewProp(string p_propName, object p_endVal)
		{
			props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
			return this;
		}

		public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }

		public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }

		public TweenParms UpdateType(UpdateType p_updateType)
		{
			unscaled = p_updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate;
			return this;
		}

		/// <summary>
		/// The flag is ignored: a tween here is always dropped once its last loop ends, whereas
		/// HOTween keeps a tween made with AutoKill(false) alive so it can be played again.
		/// </summary>
		public TweenParms AutoKill(bool p_active) { return this; }

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onComplete = p_function; onCompleteParms = p_funcParms; return this;
		}

		public TweenParms OnStepComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onStepComplete = p_function; onStepCompleteParms = p_funcParms; return this;
		}
	}

	// One running tween: its target's named fields/properties move from their values at To() to the end values.
	public class Tweener
	{
		private class Prop
		{
			public PropertyInfo property;
			public FieldInfo field;
			public object start, end;
		}

		private readonly object target;
		private readonly float duration;
		private readonly TweenParms parms;
		private readonly List<Prop> props = new List<Prop>();
		private float elapsed;
		private int completedLoops;
		private bool killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			foreach (KeyValuePair<string, object> p in parms.props)
			{
				Prop prop = new Prop();
				prop.property = target.GetType().GetProperty(p.Key, BindingFlags.Public | BindingFlags.Instance);
				if (prop.property == null) prop.field = target.GetType().GetField(p.Key, BindingFlags.Public | BindingFlags.Instance);
				if (prop.property == null && prop.field == null)
					throw new System.ArgumentException("HOTween: " + target.GetType().Name + " has no property " + p.Key);
				prop.start = prop.property != null ? prop.property.GetValue(target) : prop.field.GetValue(target);
				prop.end = prop.start is float ? System.Convert.ToSingle(p.Value) : (prop.start is int ? System.Convert.ToInt32(p.Value) : p.Value);
				props.Add(prop);
			}
		}

		private bool TargetGone()
		{
			Object unityObject = target as Object;
			return (object)unityObject != null && unityObject == null;
		}

		// Advances by one frame; false once the tween is over.
		internal bool Step()
		{
			if (killed || TargetGone()) return false;
			elapsed += parms.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			float d = duration > 0f ? duration : 0f;
			if (elapsed < d)
			{
				Apply(elapsed / d);
				return true;
			}
			elapsed = d > 0f ? System.Math.Min(elapsed - d, d) : 0f;
			Apply(1f);
			completedLoops++;
			bool done = parms.loops >= 0 && completedLoops >= parms.loops;
			if (done) killed = true;
			if (parms.onStepComplete != null) parms.onStepComplete(new TweenEvent(parms.onStepCompleteParms));
			if (done && parms.onComplete != null) parms.onComplete(new TweenEvent(parms.onCompleteParms));
			return !done;
		}

		private void Apply(float t)
		{
			bool backwards = parms.loopType == LoopType.Yoyo && completedLoops % 2 == 1;
			float e = Ease(backwards ? 1f - t : t);
			foreach (Prop p in props)
			{
				object value = Lerp(p.start, p.end, e);
				if (p.property != null) p.property.SetValue(target, value);
				else p.field.SetValue(target, value);
			}
		}

		private float Ease(float t)
		{
			switch (parms.ease)
			{
				case EaseType.EaseOutQuad: return t * (2f - t);
				default: return t;
			}
		}

		private static object Lerp(object a, object b, float t)
		{
			if (a is float) return (float)a + ((float)b - (float)a) * t;
			if (a is int) return (int)System.Math.Round((int)a + ((int)b - (int)a) * t);
			if (a is Vector3)
			{
				Vector3 va = (Vector3)a, vb = (Vector3)b;
				return new Vector3(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t, va.z + (vb.z - va.z) * t);
			}
			if (a is Color)
			{
				Color ca = (Color)a, cb = (Color)b;
				return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
			}
			// Any other type, such as a Quaternion or Vector2, is not blended: it holds the start
			// value and switches to the end value only when t reaches 1, whereas HOTween
			// interpolates such types smoothly through its plug-ins.
			return t < 1f ? a : b;
		}
	}

	public static class HOTween
	{
		private static readonly List<Tweener> tweens = new List<Tweener>();
		private static HOTweenRunner runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("~HOTween");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTweenRunner>();
			}
			Tweener tween = new Tweener(p_target, p_duration, p_parms);
			tweens.Add(tween);
			return tween;
		}

		internal static void Update()
		{
			foreach (Tweener tween in tweens.ToArray())
				if (!tween.Step()) tweens.Remove(tween);
		}
	}

	// The hidden object whose frames drive every tween.
	internal class HOTweenRunner : MonoBehaviour
	{
		void Update() { HOTween.Update(); }
	}
}
