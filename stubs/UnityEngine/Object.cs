// Stand-in for UnityEngine (Unity 4 engine API): Object with Unity's null rules, Destroy, Instantiate, Find. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : _name; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else _name = value; }
		}

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) Runtime.delayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.t + t));
			else if (!Runtime.toDestroy.Contains(obj)) Runtime.toDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); Runtime.Compact(); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).go : null);
			if (g != null) g.transform.root.go.dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Runtime.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Runtime.Clone(original, position, rotation); }

		// Scene objects only (never prefab assets), on active GameObjects.
		public static T[] FindObjectsOfType<T>() where T : Object { return Find(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }
		public static Object FindObjectOfType(Type type) { List<Object> l = Find(type, true); return l.Count > 0 ? l[0] : null; }

		static List<Object> Find(Type type, bool first)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Runtime.objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.comps)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
				if (first && found.Count > 0) break;
			}
			return found;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
