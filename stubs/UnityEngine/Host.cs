// Stand-in for UnityEngine (Unity 4 engine API): Host is not a Unity name; it is the hook where a console program does the engine's part.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static float frameTime = 1f / 60f;
		public static string persistentDataPath;
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		// build() makes the scene's objects; their Awake/OnEnable run after it returns.
		public static void RegisterScene(string name, Action build) { Runtime.scenes[name] = build; }

		// Built lazily once, as an asset: no lifecycle, not findable; Instantiate makes scene copies.
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			Runtime.prefabBuilders[path] = build;
			Runtime.ForgetPrefab(path);
		}

		public static void Frame() { Runtime.Frame(); }

		public static void Run(float seconds)
		{
			double elapsed = 0;
			while (elapsed < seconds - 1e-6) { Frame(); elapsed += frameTime; }
		}

		public static void SetMouse(bool down, float x, float y) { Input.Set(down, x, y); }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// Destroys every object (DontDestroyOnLoad ones too), forgets scenes and prefabs, time back to 0, timeScale 1.
		public static void Reset() { Runtime.Reset(); }

		public static void ApplicationPause(bool paused) { Runtime.SendToAll("OnApplicationPause", paused, true); }

		public static void ApplicationQuit() { Runtime.SendToAll("OnApplicationQuit", null, false); }
	}
}
