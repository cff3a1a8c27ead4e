using System;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class EndAndMenuTests
{
	// The level's end saves its dust, unlocks the next level, shows the dust, and the boost button opens the shop for it.
	[Fact]
	public void LevelEndSavesUnlocksAndOffersNextLevelsBoosts()
	{
		using (GameSession game = GameSession.Level("levelA").Play())
		{
			game.Do("wait 1");
			game.Run("hit Dust", "hit Dust", "wait 17", "hit EndLevel", "wait 9", "tap nextButton", "wait 5");
			Assert.Equal("levelB", game.Saved["userData"]["lastUnlockedLevel"].Value);
			Assert.Equal(2, GameSession.SavedLevel(game.Saved, "levelA")["collectedDusts"].AsInt);
			Assert.Equal("2", GameSession.Text("currentDustLabel"));
			game.Run("tap LevelEndPopup/boostButton", "wait 3");
			Assert.NotNull(GameObject.Find("BoostArea"));
			Assert.Equal("levelB", GameSession.Component<BoostAreaManager>("BoostArea")._levelName);
			Assert.Empty(game.errors);
		}
	}

	// The end popup's play, tapped after the pause button, still brings up the next level, like its other exits.
	[Fact]
	public void EndPopupPlayAfterPauseStartsTheNextLevel()
	{
		using (GameSession game = GameSession.Level("levelA").Play())
		{
			game.Run("wait 18", "hit EndLevel", "wait 9", "tap nextButton", "wait 5", "tap SettingButton", "tap LevelEndPopup/playButton", "wait 3");
			Assert.Equal("Level B", GameSession.Text("LevelStartPopup/textContainer/levelIndexLabel"));
			Assert.Empty(game.errors);
		}
	}

	// Pause freezes the run, resume counts down and flies on, restart replays the level.
	[Fact]
	public void PauseFreezesResumeGoesOnRestartReplays()
	{
		using (GameSession game = GameSession.Level("levelA").Play())
		{
			game.Do("wait 1");
			game.Run("tap SettingButton");
			Assert.True(GameConst.GAME_PAUSE);
			Assert.Equal(0f, Time.timeScale);
			float x = GameSession.Find("part").transform.position.x;
			game.Run("wait 1");
			Assert.Equal(x, GameSession.Find("part").transform.position.x);
			game.Run("tap PausePopup/resumeButton", "wait 4");
			Assert.False(GameConst.GAME_PAUSE);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(GameSession.Find("part").transform.position.x > x);
			game.Run("tap SettingButton", "tap PausePopup/restartButton", "wait 3");
			Assert.Equal("Replay Level A", GameSession.Text("textContainer/levelIndexLabel"));
			Assert.NotNull(GameObject.Find("LevelStartPopup/levelSelectButton"));
			Assert.True(GameSession.Find("part").transform.position.x < x);
			Assert.Empty(game.errors);
		}
	}

	// The sound toggle mutes and says so; the Menu's debug SettingPopup writes the typed speeds into GameConst, and she climbs faster.
	[Fact]
	public void SoundToggleMutesAndDebugSettingsWriteSpeeds()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("tap Home/soundButton");
			Assert.True(GameSession.Component<SoundManager>("SoundManager").muteAllSound);
			Assert.Equal("Sound off", GameSession.Text("Home/soundButton/Label"));
			game.Run("tap menuButton", "wait 1", "type playerSpeed 20", "type playerMaxSpeed 14", "tap SettingPopup/exitButton");
			Assert.Equal(20f, GameConst.playerSpeed);
			Assert.Equal(14f, GameConst.playerMaxSpeed);
			Assert.Null(GameObject.Find("SettingPopup"));
			game.Run("tap backButton", "wait 2", "tap Home/playButton", "wait 2", "tap LevelStartPopup/playButton",
				"tap HowToPlayGameplayPopup/playButton", "wait 2");
			float y = GameSession.Find("part").transform.position.y;
			game.Run("hold", "wait 0.5");
			Assert.True(GameSession.Find("part").transform.position.y - y > 2.2f);
			Assert.Empty(game.errors);
		}
	}

	// Reset puts config.json back to the template (language too) and the language picker shows again.
	[Fact]
	public void ResetClearsProgressAndAsksForLanguage()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("lastUnlockedLevel", "levelC", "collectedDusts", "40")))
		{
			game.Run("tap resetConfigButton", "tap ResetGamePopup/resetButton", "wait 3");
			JSONNode saved = game.Saved;
			Assert.Equal("", saved["userData"]["lang"].Value);
			Assert.Equal("levelA", saved["userData"]["lastUnlockedLevel"].Value);
			Assert.Equal(0, saved["userData"]["collectedDusts"].AsInt);
			Assert.NotNull(GameObject.Find("LanguageSelection"));
			Assert.Null(GameObject.Find("Home"));
			Assert.Empty(game.errors);
		}
	}

	// The story opens from home and pages; help and credits open; the credits' mail button asks to confirm.
	[Fact]
	public void StoryHelpCreditsAndMailPopupsOpen()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("tap storyButton", "tap StoryPopup/prevButton");
			Assert.NotNull(GameObject.Find("pageIndicator/page0"));
			game.Run("tap StoryPopup/nextButton");
			Assert.NotNull(GameObject.Find("pageIndicator/page1"));
			Assert.Null(GameObject.Find("pageIndicator/page0"));
			game.Run("tap StoryPopup/exitButton", "wait 1", "tap helpButton");
			Assert.Null(GameObject.Find("StoryPopup(Clone)"));
			Assert.Equal("Hold the screen to fly up, let go to sink.", GameSession.Text("HowToPlayHomePopup/page0/text"));
			game.Run("tap HowToPlayHomePopup/exitButton", "tap infoButton", "tap CredistPopup/mailButton");
			Assert.NotNull(GameObject.Find("CredistPopup"));
			Assert.NotNull(GameObject.Find("SendMailConfirmPopup"));
			Assert.Empty(game.errors);
		}
	}

	// The debug menu downloads the server's levels into the data folder and its StartButton plays the one picked from the list.
	[Fact]
	public void MenuDownloadsLevelsAndPlaysOne()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("tap menuButton", "wait 1");
			Assert.Equal(new[] { "levelTest1", "levelTest2" }, GameConst.downloadLevels);
			Assert.True(File.Exists(Path.Combine(game.dataDir, "levelTest1.xml")));
			Assert.Equal("levelTest1", GameSession.Component<UIPopupList>("levelList").value);
			game.Run("pick levelList levelTest2", "tap StartButton", "wait 3");
			Assert.Equal("levelTest2", GameConst.levelName);
			Assert.True(GameSession.Component<PoolManager>("-PoolManager")._poolDictionary.ContainsKey("Munculus"));
			Assert.False(GameSession.Component<PoolManager>("-PoolManager")._poolDictionary.ContainsKey("FloatingIsland_01"));
			Assert.Empty(game.errors);
		}
	}

	// The first scene's OBB check hands over to Bootstrap, whose controllers replace it.
	[Fact]
	public void ObbSceneHandsOverToBootstrap()
	{
		using (GameSession game = new GameSession())
		{
			string roots = game.Do("show");
			Assert.DoesNotContain("DownloadObb", roots);
			Assert.Contains("-GameController", roots);
			Assert.NotNull(GameSession.Component<ApplicationManager>("-GameController"));
		}
	}

	// Starting a level logs "Start Level" with its name through AnalyticsTracker to Flurry.
	[Fact]
	public void StartingALevelLogsAnalyticsEvent()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("tap Home/playButton", "wait 2");
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try { game.Run("tap LevelStartPopup/playButton"); }
			finally { Console.SetOut(console); }
			Assert.Contains("[flurry] Start Level {levelName=levelA}", log.ToString());
		}
	}

	// With all trumpet parts in, Panthea catching her into game over on levelJ marks the Panthea hit and takes levelI's parts.
	[Fact]
	public void PantheaGameOverOnLevelJTakesLevelIParts()
	{
		using (GameSession game = GameSession.Level("levelJ", "allTrumptusPartsCollected", "true", "levelE.collected_trumpet", "[\"trumptus1\",\"trumptus2\"]",
			"levelF.collected_trumpet", "[\"trumptus3\",\"trumptus4\"]", "levelG.collected_trumpet", "[\"trumptus5\",\"trumptus6\"]",
			"levelH.collected_trumpet", "[\"trumptus7\",\"trumptus8\"]", "levelI.collected_trumpet", "[\"trumptus9\",\"trumptus10\"]").Play())
		{
			game.Do("wait 1");
			game.Run("wait 6", "hit Panthea", "send Mia showGameOverPopup", "wait 2");
			Assert.True(GameConst.GameOverPantheaHit);
			Assert.Equal("The queen caught you and took two trumptus parts!", GameSession.Text("GameOverPopup/message"));
			Assert.Empty(GameSession.Bank.levelModelDict["levelI"].collectedTrumpetParts);
			JSONNode saved = game.Saved;
			Assert.True(saved["userData"]["gameOverPantheaHit"].AsBool);
			Assert.Equal(0, GameSession.SavedLevel(saved, "levelI")["collected_trumpet"].Count);
			Assert.Equal(2, GameSession.SavedLevel(saved, "levelH")["collected_trumpet"].Count);
			Assert.Empty(game.errors);
		}
	}
}
