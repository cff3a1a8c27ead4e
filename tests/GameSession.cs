// Starts the game the way example/Program.cs does (its scene builders, the engine stand-in's frames, the game's own
// start), in a fresh data folder, with the game's static state as a fresh app start leaves it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections;
using SimpleJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameSession : IDisposable
{
	public readonly string dataDir;
	public readonly Commands commands = new Commands();
	public readonly List<string> errors = new List<string>();

	// lang: a language already chosen in config.json ("" leaves the fresh install's language picker).
	public GameSession(string lang = "en", string configJson = null)
	{
		Host.Reset();
		FreshStatics.Restore();
		dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Host.persistentDataPath = dataDir;
		if (configJson == null && lang.Length > 0) configJson = Config("lang", lang);
		if (configJson != null) File.WriteAllText(Path.Combine(dataDir, "config.json"), configJson);
		Application.RegisterLogCallback((text, stack, type) => {
			if (type == LogType.Exception || type == LogType.Error) errors.Add(text);
		});
		GameScenes.Register();
		Application.LoadLevel("Obb");
		Do("wait 2");
	}

	public string Do(string line)
	{
		string answer = commands.Run(line);
		Assert.False(answer.StartsWith("error") || answer.StartsWith("no ") && line.StartsWith("tap"), line + ": " + answer);
		return answer;
	}

	public void Run(params string[] lines)
	{
		foreach (string line in lines) Do(line);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	// The bundled config.json in English with userData values ("collectedDusts", "100") and level values
	// ("levelB.collectedDusts", "50"; "levelB.tears", "1" sets all four colours; a value "[...]" is a JSON array).
	public static string Config(params string[] pairs)
	{
		JSONNode config = JSON.Parse(File.ReadAllText(Path.Combine(Host.resourcesPath, "Config/config.json")));
		config["userData"]["lang"] = "en";
		for (int i = 0; i < pairs.Length; i += 2)
		{
			string[] key = pairs[i].Split('.');
			JSONNode value = pairs[i + 1].StartsWith("[") ? JSON.Parse(pairs[i + 1]) : pairs[i + 1];
			if (key.Length == 1) config["userData"][key[0]] = value;
			else foreach (string colour in key[1] == "tears" ? new[] { "black", "blue", "red", "yellow" } : new[] { "" })
				SavedLevel(config, key[0])[colour.Length > 0 ? "collected_heart_" + colour : key[1]] = value;
		}
		return config.ToString();
	}

	// `level` unlocked, last played and its tutorial seen, then more Config pairs.
	public static GameSession Level(string level, params string[] pairs)
	{
		return new GameSession(configJson: Config(new[] { "lastPlayed", level, "lastUnlockedLevel", level, level + ".tutorialDone", "true" }.Concat(pairs).ToArray()));
	}

	// Home's Play brings up the last played level's start popup; with fly, its Play too, and she flies.
	public GameSession Play(bool fly = true)
	{
		Run("tap Home/playButton", "wait 2");
		if (fly) Do("tap LevelStartPopup/playButton");
		Assert.Equal(fly, !GameConst.GAME_PAUSE);
		return this;
	}

	public static PlayerManager Player { get { return Component<PlayerManager>("part"); } }

	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	public static T Component<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static DataBank Bank { get { return Component<DataBank>("-GameController"); } }

	// config.json as the game saved it in this session's data folder.
	public JSONNode Saved { get { return JSON.Parse(File.ReadAllText(Path.Combine(dataDir, "config.json"))); } }

	public static JSONNode SavedLevel(JSONNode saved, string level)
	{
		foreach (JSONNode node in saved["levelData"].AsArray)
			if (node["id"].Value == level) return node;
		return null;
	}

	public void Dispose()
	{
		Application.RegisterLogCallback(null);
		Host.Reset();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}
}

static class FreshStatics
{
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	// The game's statics (and the Localization stand-in's) as a fresh start leaves them, taken once, put back each time.
	public static void Restore()
	{
		if (initial.Count == 0)
			foreach (Type type in typeof(GameConst).Assembly.GetTypes().Append(typeof(Localization)))
			{
				if (type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) initial[field] = Copy(field.GetValue(null));
			}
		foreach (KeyValuePair<FieldInfo, object> entry in initial) entry.Key.SetValue(null, Copy(entry.Value));
	}

	// Arrays and collections are copied, so what a test adds to them is gone the next time.
	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}
}
