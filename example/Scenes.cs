// What the Unity project's scene and prefab files hold, rebuilt as builders for the engine stand-in:
// object names the code finds, tags it tests, components with their inspector values, references between them.
// No game logic: the game's own scripts do everything once the objects exist.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static Build;

public static partial class GameScenes
{
	public static void Register()
	{
		Host.RegisterScene("Obb", ObbEntry);
		Host.RegisterScene("Bootstrap", Bootstrap);
		Host.RegisterScene("Loader", Loader);
		Host.RegisterScene(GameConst.SCENE_HOME, HomeScene);
		Host.RegisterScene(GameConst.SCENE_GAME, GameScene);
		Host.RegisterScene(GameConst.SCENE_MENU, MenuScene);
		RegisterPrefabs();
	}

	// ---------------------------------------------------------------- the first scene

	// The first scene of the build: the OBB check, which hands straight over to Bootstrap.
	static void ObbEntry()
	{
		GameObject root = Go("DownloadObb");
		Add<Camera>(Go("Main Camera", root, "MainCamera"));
		Add<DownloadObbExample>(root);
	}

	// ---------------------------------------------------------------- Bootstrap

	// The persistent controllers. ApplicationManager (the game's start) keeps them alive and goes home.
	static void Bootstrap()
	{
		GameObject controller = Go("-GameController");
		DataBank dataBank = Add<DataBank>(controller);
		ConfigManager config = Add<ConfigManager>(controller);
		config._dataBank = dataBank;
		config.configFile = (TextAsset)Resources.Load("Config/config", typeof(TextAsset));
		config.gameConfigFile = (TextAsset)Resources.Load("Config/gameConfig", typeof(TextAsset));
		config.emptyConfig = (TextAsset)Resources.Load("Config/emptyConfig", typeof(TextAsset));
		Add<TaskManager>(controller);
		Add<SceneManager>(controller);
		Add<EventManager>(controller);
		Add<LanguageManager>(controller);
		Add<DeviceSupportInfo>(controller);
		Add<SceneChangeManager>(controller);
		Add<ApplicationManager>(controller);

		Add<SoundManager>(Go("SoundManager"));

		Add<Camera>(Go("Main Camera", null, "MainCamera"));
	}

	// ---------------------------------------------------------------- Loader

	// The holding scene between two scenes: a camera (SceneFadeTranstion takes the first one) and a spinner;
	// everything in it is tagged ToDestroy, so the additively loaded target scene removes it.
	static void Loader()
	{
		Add<Camera>(Go("LoaderCamera", null, "ToDestroy"));
		GameObject loader = Go("Loader", null, "ToDestroy");
		Add<CleanLoader>(loader);
		GameObject bar = Go("ProgressBar", loader);
		Add<UISprite>(bar);
		Add<ProgressBarUpdate>(bar);
	}

	// ---------------------------------------------------------------- Menu

	// The debug level menu: the bundled level files, the levels of the level server, a start button and the
	// speed-tuning popup.
	static void MenuScene()
	{
		GameObject root = Go("MenuRoot");
		Camera camera = Child<Camera>(root, "MenuCamera");
		camera.tag = "MainCamera";

		MainMenuManager menu = Add<MainMenuManager>(root);
		menu.levelList = Child<UIPopupList>(root, "levelList");
		menu.backButton = Button(root, "backButton");

		List<UnityEngine.Object> levels = new List<UnityEngine.Object>();
		string levelFolder = Path.Combine(Host.resourcesPath, "Levels");
		if (Directory.Exists(levelFolder))
		{
			List<string> files = new List<string>(Directory.GetFiles(levelFolder, "*.xml"));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
				levels.Add(Resources.Load("Levels/" + Path.GetFileNameWithoutExtension(file), typeof(TextAsset)));
		}
		menu.levelListXML = levels.ToArray();

		GameObject loadLevels = Button(root, "LoadLevels");
		menu.LoadLevels = loadLevels.GetComponent<UIButton>();
		Add<LoadLevelFromServer>(loadLevels).url = LevelServerUrl();

		GameObject start = Button(root, "StartButton");
		Add<StartButton>(start).levelList = menu.levelList;

		GameObject settings = Go("SettingPopup", root);
		SettingPopup popup = Add<SettingPopup>(settings);
		popup.exitButton = Button(settings, "exitButton").GetComponent<UIButton>();
		popup.exitButton2 = Button(settings, "exitButton2").GetComponent<UIButton>();
		popup.restartButton = Button(settings, "restartButton").GetComponent<UIButton>();
		popup.playerSpeed = InputField(settings, "playerSpeed");
		popup.playerMaxSpeed = InputField(settings, "playerMaxSpeed");
		popup.backgroundSpeed = InputField(settings, "backgroundSpeed");
		popup.loopTime = InputField(settings, "loopTime");
		popup.fireMode = Child<UIToggle>(settings, "fireMode");
		Fill(popup);
	}

	// An input field shows its text through its first child's label.
	static UIInput InputField(GameObject parent, string name)
	{
		UIInput input = Child<UIInput>(parent, name);
		Label(input.gameObject, "Label");
		return input;
	}

	// The level server's stand-in (stubs/LevelServer) is copied beside the program (Example.csproj).
	public static string LevelServerUrl()
	{
		return new Uri(Path.Combine(AppContext.BaseDirectory, "LevelServer", "levels.txt")).AbsoluteUri;
	}
}
