// Stand-in for UnityEngine (Unity 4 engine API): plain AudioClip and AudioSource; playing writes a line "[sound] <clip>" to standard output. Not the engine.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }

		bool _playing;
		float _start;

		public bool isPlaying
		{
			get
			{
				if (_playing && !loop && Time.realtimeSinceStartup - _start >= ClipLength(clip)) _playing = false;
				return _playing;
			}
		}

		static float ClipLength(AudioClip c) { return c != null && c.length > 0f ? c.length : 1f; }

		void Write(AudioClip c, bool looping)
		{
			Console.WriteLine("[sound] " + c.name + (looping ? " (loop)" : "") + (mute ? " (muted)" : ""));
		}

		public void Play()
		{
			if (clip == null) return;
			Write(clip, loop);
			_playing = true;
			_start = Time.realtimeSinceStartup;
		}

		public void Stop() { _playing = false; }
	}
}
