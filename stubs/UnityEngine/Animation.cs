// Stand-in for UnityEngine (Unity 4 engine API): plain Animator, Animation and particle components that keep the values set; nothing animates or emits. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string _name;

		internal AnimatorStateInfo(string name) { _name = name; }

		public int nameHash { get { return Animator.StringToHash(_name ?? ""); } }
		public bool IsName(string name) { return _name != null && _name == name; }
	}

	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		Dictionary<int, object> _params;
		Dictionary<int, object> Params { get { return _params ?? (_params = new Dictionary<int, object>()); } }
		string _state;

		// FNV-1a: stable across runs.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name) { h ^= c; h *= 16777619; }
				return (int)h;
			}
		}

		T Get<T>(int id) { object v; return Params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }

		public void SetBool(string name, bool value) { Params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { Params[id] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public void SetTrigger(string name) { Params[StringToHash(name)] = true; }
		public void SetTrigger(int id) { Params[id] = true; }
		public void ResetTrigger(string name) { Params[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { Params[id] = false; }
		public void SetFloat(string name, float value) { Params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { Params[id] = value; }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		public void SetInteger(string name, int value) { Params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { Params[id] = value; }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Get<int>(id); }

		public void Play(string stateName) { _state = stateName; }
		public void Play(string stateName, int layer) { _state = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(_state); }
	}

	public sealed class Animation : Behaviour
	{
		string _playing;

		public bool isPlaying { get { return _playing != null; } }
		public bool IsPlaying(string name) { return _playing != null && _playing == name; }

		public bool Play() { _playing = ""; return true; }
		public bool Play(string animation) { _playing = animation; return true; }
		public void Stop() { _playing = null; }
		public void Stop(string name) { if (IsPlaying(name)) _playing = null; }
		public void Rewind() { }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool enableEmission { get; set; } = true;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float emissionRate { get; set; } = 10f;
		public int particleCount { get; private set; }

		delegate void Act(ParticleSystem p);

		void Each(bool withChildren, Act act)
		{
			if (!withChildren) { act(this); return; }
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>()) act(p);
		}

		public void Play(bool withChildren = true) { Each(withChildren, p => { p.isPlaying = true; p.isPaused = false; }); }
		public void Stop(bool withChildren = true) { Each(withChildren, p => { p.isPlaying = false; p.isPaused = false; }); }
		public void Pause(bool withChildren = true) { Each(withChildren, p => { if (p.isPlaying) { p.isPlaying = false; p.isPaused = true; } }); }
		public void Clear(bool withChildren = true) { Each(withChildren, p => p.particleCount = 0); }
		public void Emit(int count) { if (count > 0) particleCount += count; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public int particleCount { get; private set; }

		public void Emit() { particleCount++; }
		public void Emit(int count) { if (count > 0) particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}
}
