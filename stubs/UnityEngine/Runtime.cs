// Stand-in for UnityEngine (Unity 4 engine API): the frame loop, lifecycle messages, Destroy, Instantiate, scenes and prefabs. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static partial class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();       // scene objects, creation order
		internal static readonly List<Component> components = new List<Component>();     // scene components (no Transforms), creation order
		internal static int assetDepth;                // > 0 while a prefab builder runs
		internal static List<Component> deferred;      // not null while a scene builder runs
		static int quiet;                              // > 0 while Instantiate builds a copy
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly List<SceneLoad> loads = new List<SceneLoad>();
		static double fixedAccum;
		static bool inFrame;

		// ---- lifecycle ----

		internal static void Born(Component c)
		{
			components.Add(c);
			if (quiet == 0) Wake(c);
		}

		static void Wake(Component c)
		{
			if (deferred != null) { c.pending = true; deferred.Add(c); }
			else Activate(c);
		}

		// Awake once the object is active, then OnEnable if enabled.
		internal static void Activate(Component c)
		{
			if (c.pending || c.destroyed || c.go.isAsset || !c.go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake", null, false); }
			Behaviour b = c as Behaviour;
			if (!c.enabledCalled && !c.destroyed && ((object)b == null || b.enabledFlag) && c.go.activeInHierarchy)
			{
				c.enabledCalled = true;
				Send(c, "OnEnable", null, false);
			}
		}

		internal static void Deactivate(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Send(c, "OnDisable", null, false);
		}

		internal static void ActiveChanged(GameObject g, bool before)
		{
			if (g.isAsset || g.destroyed) return;
			if (before != g.activeInHierarchy) Propagate(g, !before);
		}

		static void Propagate(GameObject g, bool on)
		{
			foreach (Component c in g.comps.ToArray())
			{
				if (on) { Activate(c); continue; }
				Deactivate(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) StopCoroutines(mb, co => true);     // deactivating the object stops its coroutines
			}
			foreach (Transform t in g.transform.kids.ToArray())
				if (t.go.activeFlag) Propagate(t.go, on);
		}

		// Update & co. run only on awake, enabled components of active objects; Start comes first.
		static bool Ready(Component c)
		{
			if (c.destroyed || !c.enabledCalled) return false;
			if (!c.started) { c.started = true; Send(c, "Start", null, false); }
			return !c.destroyed && c.enabledCalled;
		}

		static void Each(string message)
		{
			foreach (Component c in components.ToArray())
				if (Ready(c)) Send(c, message, null, false);
		}

		internal static void Frame()
		{
			if (inFrame) throw new InvalidOperationException("Host.Frame() called from inside a frame");
			inFrame = true;
			try
			{
				Time.BeginFrame();
				Input.BeginFrame();
				foreach (Component c in components.ToArray()) Ready(c);
				fixedAccum += Time.dt;
				while (Time.fixedDeltaTime > 0f && fixedAccum >= Time.fixedDeltaTime - 1e-6)
				{
					fixedAccum -= Time.fixedDeltaTime;
					Time.inFixed = true;
					try { Each("FixedUpdate"); } finally { Time.inFixed = false; }
				}
				Each("Update");
				RunCoroutines();
				RunInvokes();
				delayedDestroys.RemoveAll(kv => { if (Time.t < kv.Value) return false; Object.Destroy(kv.Key); return true; });
				Each("LateUpdate");
				foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
				{
					Event.current = new Event { type = type };
					Each("OnGUI");
				}
				FlushDestroys();
				RunLoads();
			}
			finally { inFrame = false; }
		}

		// ---- reflection messages ----

		sealed class Msg { public MethodInfo method; }
		static readonly Dictionary<(Type, string, bool), Msg> methods = new Dictionary<(Type, string, bool), Msg>();

		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			Msg m = Lookup(type, name, hasArg);
			return m == null ? null : m.method;
		}

		static Msg Lookup(Type type, string name, bool hasArg)
		{
			Msg m;
			if (methods.TryGetValue((type, name, hasArg), out m)) return m;
			MethodInfo mi = (hasArg ? Search(type, name, 1) : null) ?? Search(type, name, 0);
			m = mi == null ? null : new Msg { method = mi };
			methods[(type, name, hasArg)] = m;
			return m;
		}

		static MethodInfo Search(Type type, string name, int argc)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(all))
					if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length == argc) return mi;
			return null;
		}

		// Calls the named method if the target has one; a method returning IEnumerator on a MonoBehaviour runs as a coroutine.
		internal static bool Send(object target, string name, object arg, bool hasArg)
		{
			Msg m = Lookup(target.GetType(), name, hasArg);
			if (m == null) return false;
			IEnumerator e = Call(target, m.method, arg) as IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			// Any message that returns IEnumerator, Awake and Update included, starts a coroutine
			// here. Unity runs only some messages, such as Start, as coroutines and ignores the
			// enumerator that an Update or Awake returns.
			if (e != null && (object)mb != null) StartCoroutine(mb, e);
			return true;
		}

		internal static object Call(object target, MethodInfo m, object arg)
		{
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static void SendToAll(string name, object arg, bool hasArg)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.awoken) Send(c, name, arg, hasArg);
		}

		// ---- destroy ----

		internal static void FlushDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
		}

		internal static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if ((object)g != null)
			{
				if (g.isAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss (" + g.name + ")."); return; }
				if (g.activeInHierarchy) Propagate(g, false);
				SendDestroy(g);
				Kill(g);
				Transform t = g.transform;
				if ((object)t.parentT != null) { t.parentT.kids.Remove(t); t.parentT = null; }
			}
			else if ((object)c != null)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				Deactivate(c);
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, co => true);
				if (c.awoken) Send(c, "OnDestroy", null, false);
				c.destroyed = true;
				if ((object)c.go != null) c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void SendDestroy(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c.awoken && !c.destroyed) Send(c, "OnDestroy", null, false);
			foreach (Transform t in g.transform.kids.ToArray()) SendDestroy(t.go);
		}

		static void Kill(GameObject g)
		{
			foreach (Component c in g.comps) c.destroyed = true;
			g.destroyed = true;
			foreach (Transform t in g.transform.kids) Kill(t.go);
		}

		// ---- Instantiate: deep copy of a hierarchy, references inside it remapped ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).go;
			if ((object)src == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			quiet++;
			try
			{
				root = Copy(src, null, map, pairs);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = position ?? src.transform.position;
				root.transform.localRotation = rotation ?? src.transform.rotation;
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			}
			finally { quiet--; }
			if (!root.isAsset)
				foreach (KeyValuePair<Component, Component> p in pairs) Wake(p.Value);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject d = new GameObject(s.name);
			d.tag = s.tag;
			d.activeFlag = s.activeFlag;
			Transform st = s.transform, dt = d.transform;
			map[s] = d;
			map[st] = dt;
			if ((object)parent != null) { dt.parentT = parent; parent.kids.Add(dt); }
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			foreach (Component c in s.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = d.AddComponent(c.GetType());
				if (c is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform k in st.kids)
				if (!k.destroyed) Copy(k.go, dt, map, pairs);
			return d;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Instance fields below the engine's own base classes; readonly and [NonSerialized] ones keep the new instance's value.
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] result;
			if (fieldCache.TryGetValue(type, out result)) return result;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object s, object d, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(s.GetType()))
			{
				bool keep;
				object v = CopyValue(f.GetValue(s), map, out keep);
				if (!keep) f.SetValue(d, v);
			}
		}

		// Unity objects are remapped into the copy when they belong to it; arrays, List<T> and [Serializable]
		// classes are copied deeply; other objects (dictionaries, plain classes) keep the new instance's own value.
		static object CopyValue(object v, Dictionary<object, object> map, out bool keep)
		{
			keep = false;
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (map.TryGetValue(v, out m)) return m;
			// Delegate fields are copied with their targets remapped into the clone. Unity does
			// not serialize plain delegates, so an instantiated copy in Unity keeps the field's
			// own initial value.
			Delegate dl = v as Delegate;
			if (dl != null)
			{
				Delegate result = null;
				foreach (Delegate one in dl.GetInvocationList())
					result = Delegate.Combine(result, one.Target != null && map.TryGetValue(one.Target, out m)
						? Delegate.CreateDelegate(one.GetType(), m, one.Method) : one);
				return result;
			}
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) { bool k; object e = CopyValue(a.GetValue(i), map, out k); na.SetValue(k ? a.GetValue(i) : e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object item in (IList)v) { bool k; object e = CopyValue(item, map, out k); nl.Add(k ? item : e); }
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			keep = true;
			return null;
		}

		// ---- scenes and prefabs ----

		sealed class SceneLoad { public string name; public bool additive; public AsyncOperation op; }

		internal static AsyncOperation RequestLoad(string name, bool additive, bool async)
		{
			SceneLoad l = new SceneLoad { name = name, additive = additive, op = async ? new AsyncOperation() : null };
			loads.Add(l);
			return l.op;
		}

		static void RunLoads()
		{
			foreach (SceneLoad l in loads.ToArray())
			{
				// Progress jumps straight to 0.9 on the first frame. In Unity it rises gradually
				// toward 0.9 as the scene loads in the background.
				if (l.op != null && !l.op.allowSceneActivation) { l.op.progress = 0.9f; continue; }
				loads.Remove(l);
				Action build;
				if (!scenes.TryGetValue(l.name, out build))
					Debug.LogError("Level '" + l.name + "' couldn't be loaded because it has not been registered (Host.RegisterScene).");
				else
				{
					if (!l.additive)
					{
						foreach (GameObject g in objects.ToArray())
							if (!g.destroyed && (object)g.transform.parentT == null && !g.dontDestroy) DestroyNow(g);
						Compact();
						Application.loadedLevelName = l.name;
					}
					// An asynchronous load that may activate is built at the end of the frame that
					// requested it, all in one step. In Unity such a load runs in the background
					// over later frames before isDone is set.
					BuildScene(build);
				}
				if (l.op != null) { l.op.isDone = true; l.op.progress = 1f; }
			}
		}

		// Awake/OnEnable of everything the builder makes wait until it returns.
		internal static void BuildScene(Action build)
		{
			List<Component> outer = deferred, mine = new List<Component>();
			deferred = mine;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { deferred = outer; }
			foreach (Component c in mine) c.pending = false;
			foreach (Component c in mine) Wake(c);
		}

		internal static GameObject Prefab(string path)
		{
			GameObject p;
			if (prefabs.TryGetValue(path, out p)) return p;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(path, out build)) return null;
			assetDepth++;
			try { p = build(); }
			catch (Exception e) { Debug.LogException(e); p = null; }
			finally { assetDepth--; }
			if ((object)p != null) prefabs[path] = p;
			return p;
		}

		internal static void ForgetPrefab(string path) { prefabs.Remove(path); }

		internal static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && (object)g.transform.parentT == null) DestroyNow(g);
			foreach (GameObject p in prefabs.Values) Kill(p);
			objects.Clear();
			components.Clear();
			toDestroy.Clear();
			delayedDestroys.Clear();
			loads.Clear();
			scenes.Clear();
			prefabBuilders.Clear();
			prefabs.Clear();
			coroutines.Clear();
			invokes.Clear();
			Resources.placeholders.Clear();
			deferred = null;
			assetDepth = 0;
			quiet = 0;
			fixedAccum = 0;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
		}
	}
}
