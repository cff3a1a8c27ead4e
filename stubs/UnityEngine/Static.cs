// Stand-in for UnityEngine (Unity 4 engine API): Time, Application, Resources, TextAsset, Debug, Input, Screen, SystemInfo. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double t, rt;   // scaled and unscaled seconds since start
		internal static float dt, udt;
		internal static bool inFixed;
		static float _timeScale = 1f;

		public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
		public static float smoothDeltaTime { get { return deltaTime; } }   // frames are even, so smoothing changes nothing
		public static float unscaledDeltaTime { get { return udt; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)t; } }
		public static float realtimeSinceStartup { get { return (float)rt; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }

		internal static void BeginFrame()
		{
			udt = Host.frameTime;
			dt = udt * _timeScale;
			t += dt;
			rt += udt;
			frameCount++;
		}

		internal static void Reset()
		{
			t = rt = 0;
			dt = udt = 0f;
			frameCount = 0;
			_timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		public static string persistentDataPath
		{
			get
			{
				// Unlike Unity, which gives a fixed per-platform data folder, this stub falls back
				// to a folder under the system temp path when the host has set none, and creates
				// it on each read.
				if (Host.persistentDataPath == null) Host.persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
				Directory.CreateDirectory(Host.persistentDataPath);
				return Host.persistentDataPath;
			}
		}

		// Scene changes happen at the end of the frame; async ones report isDone from the next frame on.
		public static void LoadLevel(string name) { Runtime.RequestLoad(name, false, false); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Runtime.RequestLoad(levelName, false, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Runtime.RequestLoad(levelName, true, true); }

		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		internal static void Reset()
		{
			loadedLevelName = "";
			targetFrameRate = -1;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		internal TextAsset(byte[] bytes) { _bytes = bytes; }

		public string text { get { string s = Encoding.UTF8.GetString(_bytes); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
		public override string ToString() { return text; }
	}

	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A registered prefab, then a file under Host.resourcesPath (as TextAsset), then blank art placeholders.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject p = Runtime.Prefab(path);
				if ((object)p != null) return p;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
			}
			// A missing sprite, audio clip or texture gives a blank cached placeholder here,
			// unlike Unity, which returns null for an asset it cannot find.
			if (type != typeof(Sprite) && type != typeof(AudioClip) && type != typeof(Texture2D) && type != typeof(Texture)) return null;
			string key = type.Name + ":" + path;
			Object o;
			if (!placeholders.TryGetValue(key, out o))
			{
				if (type == typeof(Sprite)) o = new Sprite();
				else if (type == typeof(AudioClip)) o = new AudioClip();
				else o = new Texture2D(1, 1);
				o.name = path.Substring(path.LastIndexOf('/') + 1);
				placeholders[key] = o;
			}
			return o;
		}

		static string FindFile(string path)
		{
			if (Host.resourcesPath == null) return null;
			string dir = Path.Combine(Host.resourcesPath, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir))
				if (!f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		/// <summary>
		/// This stub does nothing and reports done at once, unlike Unity, where the returned
		/// operation finishes only after unused assets are unloaded.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public sealed class Debug
	{
		/// <summary>
		/// Always true here, while Unity gives true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write(LogType.Log, message, ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
		public static void LogError(object message) { Write(LogType.Error, message, ""); }
		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		static void Write(LogType type, object message, string stack)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
			Console.WriteLine(prefix + text);
			if (type == LogType.Exception)
			{
				int shown = 0;
				foreach (string line in stack.Split('\n'))
					if (shown < 6 && !line.Contains("System.Reflection.")) { Console.WriteLine("  " + line.Trim()); shown++; }
			}
			Application.LogCallback cb = Application.logCallback;
			if (cb != null) cb(text, stack, type);
		}
	}

	public sealed class Input
	{
		static readonly Queue<KeyValuePair<bool, Vector3>> queue = new Queue<KeyValuePair<bool, Vector3>>();
		static bool held, down, up;
		static Vector3 position;

		/// <summary>
		/// Only button 0 is tracked, so other buttons always give false, unlike Unity, which also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Vector3 mousePosition { get { return position; } }

		// Each state the host sets lasts at least one frame, so a press and release between frames both show.
		internal static void Set(bool isDown, float x, float y) { queue.Enqueue(new KeyValuePair<bool, Vector3>(isDown, new Vector3(x, y, 0f))); }

		internal static void BeginFrame()
		{
			bool now = held;
			if (queue.Count > 0) { KeyValuePair<bool, Vector3> s = queue.Dequeue(); now = s.Key; position = s.Value; }
			down = now && !held;
			up = !now && held;
			held = now;
		}

		internal static void Reset() { queue.Clear(); held = down = up = false; position = Vector3.zero; }
	}

	public sealed class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;

		internal static void Reset() { width = 1024; height = 768; }
	}

	public sealed class SystemInfo
	{
		/// <summary>
		/// Both values are fixed here, while Unity reports the running device's limits.
		/// </summary>
		public static int maxTextureSize { get { return 4096; } }
		public static int systemMemorySize { get { return 2048; } }
	}
}
