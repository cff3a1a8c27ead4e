using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays music and sound effects by cue name (clips from Resources/Sounds/<name>). One source plays
/// the music; effects share a pool of sources that grows when all are busy.
/// </summary>
public class SoundManager : MonoBehaviour {

	private const string SOUNDS_PATH = "Sounds/";
	private const float MUSIC_FADE_TIME = 1f;

	private AudioSource _musicSource;
	private List<AudioSource> _sfxSources = new List<AudioSource>();
	// per-source share of the effects volume, from playSfx(name, volume)
	private Dictionary<AudioSource, float> _sfxVolumeScale = new Dictionary<AudioSource, float>();
	private Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

	private float _musicVolume = 1f;
	private float _sfxVolume = 1f;
	private bool _muteAllSound = false;

	private bool _fadingMusic = false;
	private float _fadeLastTime;

	/// <summary>
	/// Mutes every source while true; sounds keep playing silently.
	/// </summary>
	public bool muteAllSound {
		get { return _muteAllSound; }
		set {
			_muteAllSound = value;
			if (_musicSource != null) {
				_musicSource.mute = value;
			}
			foreach (AudioSource source in _sfxSources) {
				source.mute = value;
			}
		}
	}

	void Awake () {
		createMusicSource();
	}

	#region Music

	/// <summary>
	/// Loops the named music. The same music already playing goes on without restarting.
	/// </summary>
	public void playMusic(string name) {
		createMusicSource();
		AudioClip clip = getClip(name);
		if (clip == null) {
			return;
		}
		if (_musicSource.isPlaying && !_fadingMusic && _musicSource.clip == clip) {
			return;
		}
		_fadingMusic = false;
		_musicSource.Stop();
		_musicSource.clip = clip;
		_musicSource.loop = true;
		_musicSource.volume = _musicVolume;
		_musicSource.mute = _muteAllSound;
		_musicSource.Play();
	}

	public void stopMusic() {
		createMusicSource();
		_fadingMusic = false;
		_musicSource.Stop();
		_musicSource.volume = _musicVolume;
	}

	/// <summary>
	/// Lowers the music to silence over MUSIC_FADE_TIME, then stops it. Music started meanwhile cancels
	/// the fade.
	/// </summary>
	public void fadeOutMusic() {
		createMusicSource();
		if (!_musicSource.isPlaying) {
			return;
		}
		_fadingMusic = true;
		// Real time, so a paused game (timeScale 0) still fades.
		_fadeLastTime = Time.realtimeSinceStartup;
	}

	public void setMusicVolume(float volume) {
		createMusicSource();
		_musicVolume = volume;
		if (!_fadingMusic) {
			_musicSource.volume = volume;
		} else {
			_musicSource.volume = Mathf.Min(_musicSource.volume, volume);
		}
	}

	void Update () {
		if (!_fadingMusic) {
			return;
		}
		float now = Time.realtimeSinceStartup;
		float step = _musicVolume * (now - _fadeLastTime) / MUSIC_FADE_TIME;
		_fadeLastTime = now;

		_musicSource.volume = Mathf.Max(0f, _musicSource.volume - step);
		if (_musicSource.volume <= 0f || _musicVolume <= 0f) {
			_fadingMusic = false;
			_musicSource.Stop();
			_musicSource.volume = _musicVolume;
		}
	}

	#endregion

	#region Effects

	public void playSfx(string name) {
		playSfx(name, false, 1f);
	}

	/// <summary>
	/// A looping effect that is already playing is not started a second time.
	/// </summary>
	public void playSfx(string name, bool loop) {
		if (loop && loopIsPlaying(name)) {
			return;
		}
		playSfx(name, loop, 1f);
	}

	/// <summary>
	/// volume is a share (0..1) of the effects volume.
	/// </summary>
	public void playSfx(string name, float volume) {
		playSfx(name, false, volume);
	}

	/// <summary>
	/// Stops one playing instance of the effect, a looping one first.
	/// </summary>
	public void stopSfx(string name) {
		AudioSource found = null;
		foreach (AudioSource source in _sfxSources) {
			if (isPlaying(source, name)) {
				if (source.loop) {
					found = source;
					break;
				}
				if (found == null) {
					found = source;
				}
			}
		}
		if (found != null) {
			found.Stop();
		}
	}

	public void stopAllSfxByName(string name) {
		foreach (AudioSource source in _sfxSources) {
			if (isPlaying(source, name)) {
				source.Stop();
			}
		}
	}

	public void stopAllSfxSounds() {
		foreach (AudioSource source in _sfxSources) {
			source.Stop();
		}
	}

	public bool SfxIsPlaying(string name) {
		foreach (AudioSource source in _sfxSources) {
			if (isPlaying(source, name)) {
				return true;
			}
		}
		return false;
	}

	public void setSfxVolume(float volume) {
		_sfxVolume = volume;
		foreach (AudioSource source in _sfxSources) {
			source.volume = _sfxVolume * _sfxVolumeScale[source];
		}
	}

	#endregion

	#region Helpers

	private void playSfx(string name, bool loop, float volume) {
		AudioClip clip = getClip(name);
		if (clip == null) {
			return;
		}
		AudioSource source = getFreeSfxSource();
		source.clip = clip;
		source.loop = loop;
		_sfxVolumeScale[source] = volume;
		source.volume = _sfxVolume * volume;
		source.mute = _muteAllSound;
		source.Play();
	}

	private AudioSource getFreeSfxSource() {
		foreach (AudioSource source in _sfxSources) {
			if (!source.isPlaying) {
				return source;
			}
		}
		AudioSource newSource = gameObject.AddComponent<AudioSource>();
		_sfxSources.Add(newSource);
		_sfxVolumeScale[newSource] = 1f;
		return newSource;
	}

	private bool loopIsPlaying(string name) {
		foreach (AudioSource source in _sfxSources) {
			if (source.loop && isPlaying(source, name)) {
				return true;
			}
		}
		return false;
	}

	private bool isPlaying(AudioSource source, string name) {
		return source.isPlaying && source.clip != null && source.clip.name == name;
	}

	private AudioClip getClip(string name) {
		if (string.IsNullOrEmpty(name)) {
			return null;
		}
		AudioClip clip;
		if (!_clips.TryGetValue(name, out clip) || clip == null) {
			clip = Resources.Load<AudioClip>(SOUNDS_PATH + name);
			if (clip == null) {
				Debug.LogWarning("SoundManager: no sound " + name);
				return null;
			}
			_clips[name] = clip;
		}
		return clip;
	}

	private void createMusicSource() {
		if (_musicSource == null) {
			_musicSource = gameObject.AddComponent<AudioSource>();
			_musicSource.loop = true;
			_musicSource.volume = _musicVolume;
			_musicSource.mute = _muteAllSound;
		}
	}

	#endregion
}
