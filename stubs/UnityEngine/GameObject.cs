// Stand-in for UnityEngine (Unity 4 engine API): GameObject with components, tags, activation, messages. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool isAsset;        // made by a prefab builder: no lifecycle, not findable
		internal bool dontDestroy;
		internal bool activeFlag = true;
		readonly Transform _transform;

		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Runtime.assetDepth > 0;
			if (!isAsset) Runtime.objects.Add(this);
			_transform = new Transform();
			_transform.go = this;
			comps.Add(_transform);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return activeFlag && (_transform.parentT == null || _transform.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool before = activeInHierarchy;
			activeFlag = value;
			Runtime.ActiveChanged(this, before);
		}

		/// <summary>
		/// An undefined tag just gives false in this stub; Unity logs an error for a tag not
		/// defined in the editor.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (!isAsset) Runtime.Born(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Collect<T>(false, false, false); }
		public T GetComponentInChildren<T>() { T[] a = Collect<T>(true, false, true); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, false); }

		T[] Collect<T>(bool children, bool includeInactive, bool first)
		{
			List<T> found = new List<T>();
			Collect(this, typeof(T), found, children, includeInactive, first);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, Type type, List<T> found, bool children, bool includeInactive, bool first)
		{
			if (children && !includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.comps)
				if (!c.destroyed && type.IsInstanceOfType(c)) { found.Add((T)(object)c); if (first) return; }
			if (!children) return;
			foreach (Transform t in g._transform.kids)
			{
				Collect(t.go, type, found, true, includeInactive, first);
				if (first && found.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }

		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasArg)
		{
			bool received = false;
			if (!destroyed && (isAsset || activeInHierarchy))
				foreach (Component c in comps.ToArray())
					if (!c.destroyed) received |= Runtime.Send(c, methodName, value, hasArg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			if (rootOnly) name = name.Substring(1);
			int slash = name.IndexOf('/');
			string first = slash < 0 ? name : name.Substring(0, slash);
			string rest = slash < 0 ? null : name.Substring(slash + 1);
			foreach (GameObject g in Runtime.objects)
			{
				if (g.destroyed || g.name != first || !g.activeInHierarchy) continue;
				if (rootOnly && g._transform.parentT != null) continue;
				if (rest == null) return g;
				Transform t = g._transform.Find(rest);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		// The stand-in accepts any tag string (Unity would throw for tags not defined in the editor).
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Runtime.objects.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}

		// Unity 4 component shortcuts (types written by the other part of the stand-in).
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
