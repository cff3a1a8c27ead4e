// Stand-in for UnityEngine (Unity 4 engine API): Component, Behaviour, MonoBehaviour, ScriptableObject. Not the engine.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, enabledCalled, pending;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (go == null || go.isAsset || destroyed) return;
				if (value) Runtime.Activate(this); else Runtime.Deactivate(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Runtime.Call(this, Runtime.FindMethod(GetType(), methodName, value != null), value) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Runtime.StartCoroutine(this, e);
		}
		public void StopAllCoroutines() { Runtime.StopCoroutines(this, co => true); }

		public void Invoke(string methodName, float time) { Runtime.invokes.Add(new Runtime.Timer(this, methodName, time, -1f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.invokes.Add(new Runtime.Timer(this, methodName, time, repeatRate)); }
		public void CancelInvoke(string methodName) { Runtime.CancelInvokes(this, methodName); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Runtime.Send(o, "Awake", null, false);
			Runtime.Send(o, "OnEnable", null, false);
			return o;
		}
	}
}
