// Stand-in for UnityEngine (Unity 4 engine API): plain AudioClip and AudioSource; playing writes a line "[sound] <clip>" to standard output. Not the engine.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }

		bool _playing;
		float _start, _pausedAt;

		public bool isPlaying
		{
			get
			{
				if (_playing && !loop && Time.realtimeSinceStartup - _start >= ClipLength(clip)) _playing = false;
				return _playing;
			}
		}

		public float time
		{
			get
			{
				if (!isPlaying) return _pausedAt;
				float t = Time.realtimeSinceStartup - _start;
				return loop ? t % ClipLength(clip) : t;
			}
			set { _start = Time.realtimeSinceStartup - value; _pausedAt = value; }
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
			_pausedAt = 0f;
		}

		public void Stop() { _playing = false; _pausedAt = 0f; }

		public void Pause()
		{
			if (!isPlaying) return;
			_pausedAt = time;
			_playing = false;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) Write(clip, false);
		}
	}
}
