// Stand-in for UnityEngine (Unity 4 engine API): plain Animator, Animation and particle components; nothing animates or emits. Not the engine.
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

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

		public void SetBool(string name, bool value) { }
		public void SetTrigger(int id) { }

		public void Play(string stateName) { }
	}

	public sealed class Animation : Behaviour
	{
		public bool Play() { return true; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float startSize { get; set; } = 1f;

		public void Play(bool withChildren = true) { }
		public void Stop(bool withChildren = true) { }
		public void Emit(int count) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;

		public void Emit(int count) { }
	}
}
