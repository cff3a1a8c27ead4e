using System;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class JobTests
{
	// Unlocks `level` as the last played one with its tutorial seen, starts it with home's Play and flies.
	static GameSession Fly(string level, Action<JSONNode> edit = null)
	{
		GameSession game = new GameSession(configJson: GameSession.Config(config => {
			config["userData"]["lastPlayed"] = level;
			config["userData"]["lastUnlockedLevel"] = level;
			GameSession.SavedLevel(config, level)["tutorialDone"] = "true";
			if (edit != null) edit(config);
		}));
		game.Run("tap Home/playButton", "wait 2", "tap LevelStartPopup/playButton");
		Assert.False(GameConst.GAME_PAUSE);
		return game;
	}

	static PlayerManager Player { get { return GameSession.Component<PlayerManager>("part"); } }

	// J2: a fresh install picks a language; the choice is applied, saved, and home comes up in it.
	[Fact]
	public void LanguagePickerSetsAndSavesLanguage()
	{
		using (GameSession game = new GameSession(lang: ""))
		{
			Assert.NotNull(GameSession.Find("LanguageSelection"));
			Assert.Null(GameSession.Find("Home"));
			game.Run("tap de", "wait 1");
			Assert.Equal("de", Localization.language);
			Assert.Equal("de", GameSession.Bank.userModel.language);
			Assert.Equal("de", game.Saved["userData"]["lang"].Value);
			Assert.Null(GameSession.Find("LanguageSelection"));
			Assert.Equal("Ton an", GameSession.Text("Home/soundButton/Label"));
			Assert.Equal("language_Small_de", GameSession.Find("Home/languageButton/Background").GetComponent<UISprite>().spriteName);
			Assert.Empty(game.errors);
		}
	}

	// J3: home shows the saved dust (counting up again when it comes back) and boosts; Play starts the last played level.
	[Fact]
	public void HomeShowsProgressAndPlaysLastLevel()
	{
		string config = GameSession.Config(c => {
			c["userData"]["collectedDusts"] = "120";
			c["userData"]["isBoostFncUnlocked"] = "true";
			c["userData"]["lastUnlockedLevel"] = "levelB";
			c["userData"]["lastPlayed"] = "levelB";
		});
		using (GameSession game = new GameSession(configJson: config))
		{
			game.Do("wait 2");
			Assert.Equal("120", GameSession.Text("Home/dustCounterContainer/dustCounter"));
			Assert.NotNull(GameSession.Find("Home/boostersContainer/boostersButton"));
			Assert.Null(GameSession.Find("Home/startAgainButton"));
			game.Run("tap levelListButton", "tap LevelSelector/homeButton");
			Assert.True(int.Parse(GameSession.Text("Home/dustCounterContainer/dustCounter")) < 120);
			game.Do("wait 2");
			Assert.Equal("120", GameSession.Text("Home/dustCounterContainer/dustCounter"));
			game.Run("tap Home/playButton", "wait 2");
			Assert.Equal("levelB", GameConst.levelName);
			Assert.Equal("Level B", GameSession.Text("LevelStartPopup/textContainer/levelIndexLabel"));
			Assert.Empty(game.errors);
		}
	}

	// J4: one slot per level, locked past lastUnlockedLevel; an unlocked slot's play starts its level.
	[Fact]
	public void LevelSelectorSlotsLockAndStartTheirLevel()
	{
		string config = GameSession.Config(c => {
			c["userData"]["lastUnlockedLevel"] = "levelC";
			c["userData"]["lastPlayed"] = "levelB";
			GameSession.SavedLevel(c, "levelB")["collectedDusts"] = "17";
		});
		using (GameSession game = new GameSession(configJson: config))
		{
			game.Do("tap levelListButton");
			Assert.Equal(10, GameSession.Find("LevelSelector/panel/grid").transform.childCount);
			LevelSlot b = GameSession.Component<LevelSlot>("levelB"), d = GameSession.Component<LevelSlot>("levelD");
			Assert.Equal("LEVEL B", b.levelHeaderLabel.text);
			Assert.True(b.unlockedContainer.activeSelf);
			Assert.Equal("Forest", b.levelTitleLabel.text);
			Assert.Equal("17", b.dustScoreLabel.text);
			Assert.True(d.lockedContainer.activeSelf);
			Assert.False(d.unlockedContainer.activeSelf);
			game.Run("tap levelC/playButton", "wait 2");
			Assert.Equal("levelC", GameConst.levelName);
			Assert.Equal("Level C", GameSession.Text("LevelStartPopup/textContainer/levelIndexLabel"));
			Assert.Equal("levelC", game.Saved["userData"]["lastPlayed"].Value);
			Assert.Empty(game.errors);
		}
	}

	// J5: buying a boost charges its price and saves it for the level; cancelling refunds it.
	[Fact]
	public void BoostShopChargesAndRefunds()
	{
		string config = GameSession.Config(c => {
			c["userData"]["collectedDusts"] = "100";
			c["userData"]["isBoostFncUnlocked"] = "true";
			c["userData"]["lastUnlockedLevel"] = "levelC";
			foreach (string colour in new[] { "black", "blue", "red", "yellow" })
				GameSession.SavedLevel(c, "levelB")["collected_heart_" + colour] = "1";
		});
		using (GameSession game = new GameSession(configJson: config))
		{
			game.Run("tap boostersButton", "tap B_apple/active", "wait 1");
			Assert.Equal(70, GameSession.Bank.userModel.collectedDust);
			Assert.Equal("70", GameSession.Text("BoostArea/dustCounterContainer/totalDustLabel"));
			Assert.Equal("70", game.Saved["userData"]["collectedDusts"].Value);
			Assert.Equal("apple,,", game.Saved["userData"]["nextLevelBoosts"].Value);
			Assert.Equal("levelC", game.Saved["userData"]["nextLevelForBoosts"].Value);
			game.Run("tap slot1/cancelButton", "wait 1");
			Assert.Equal("100", game.Saved["userData"]["collectedDusts"].Value);
			Assert.Equal(",,", game.Saved["userData"]["nextLevelBoosts"].Value);
			Assert.Equal("100", GameSession.Text("BoostArea/dustCounterContainer/totalDustLabel"));
			Assert.Empty(game.errors);
		}
	}

	// J6: the start popup names the level and holds the game paused until the how-to-play page is closed.
	[Fact]
	public void LevelStartsPausedUntilHowToPlayIsClosed()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("tap Home/playButton", "wait 2");
			Assert.Equal("Level A", GameSession.Text("LevelStartPopup/textContainer/levelIndexLabel"));
			Assert.Equal("Meadow", GameSession.Text("LevelStartPopup/textContainer/levelTitleLabel"));
			Assert.Equal(0f, Time.timeScale);
			Assert.True(GameConst.GAME_PAUSE);
			game.Do("tap LevelStartPopup/playButton");
			Assert.NotNull(GameSession.Find("HowToPlayGameplayPopup/page0"));
			Assert.True(GameConst.GAME_PAUSE);
			game.Do("tap HowToPlayGameplayPopup/playButton");
			Assert.False(GameConst.GAME_PAUSE);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(GameSession.Bank.levelModelDict["levelA"].tutorialDone);
			game.Do("wait 1");
			Assert.True(GameSession.Component<Camera>("GameCamera").enabled);
			Assert.Empty(game.errors);
		}
	}

	// J7: she flies right, climbs while the finger is held and sinks once it is released.
	[Fact]
	public void HoldingClimbsReleasingSinks()
	{
		using (GameSession game = Fly("levelA"))
		{
			Transform part = GameSession.Find("part").transform;
			game.Do("wait 1");
			Vector3 start = part.position;
			game.Run("hold", "wait 1");
			Vector3 held = part.position;
			Assert.True(held.y > start.y);
			Assert.True(held.x > start.x);
			game.Run("release", "wait 2");
			Assert.True(part.position.y < held.y);
			Assert.True(part.position.x > held.x);
			Assert.Empty(game.errors);
		}
	}

	// J8: dust raises the score and the HUD, a tear lights its HUD icon, a trumpet part of the level is counted.
	[Fact]
	public void CollectingDustTearsAndTrumpetParts()
	{
		using (GameSession game = Fly("levelE"))
		{
			game.Run("hit Dust", "hit Dust");
			Assert.Equal(2, Player.score);
			Assert.Equal("2", GameSession.Text("HudDust/label"));
			game.Do("hit hearts_black");
			HUDHearts hearts = GameSession.Component<HUDHearts>("HUDHearts");
			Assert.True(hearts.black.activeSelf);
			Assert.Equal(1, hearts.blackCounter);
			game.Run("wait 4", "hit trumptus1");
			TrumptusCounter counter = GameSession.Component<TrumptusCounter>("TrumptusCounterBackground");
			Assert.Equal(new[] { "trumptus1" }, counter.getCollectedTrumptusParsOnLevel());
			Assert.Equal(TrumptusCounterCheckmark.STATUS.COLLECTED, counter.counterslist[0].statusValue);
			Assert.Empty(game.errors);
		}
	}

	// J9: an obstacle costs 10 dust; at zero dust the run is over and the losing animation brings up the game over popup.
	[Fact]
	public void ObstaclesCostDustUntilGameOver()
	{
		using (GameSession game = Fly("levelC"))
		{
			game.Run("hit Dust", "hit Dust", "wait 3", "hit Dust", "hit Dust", "hit Dust", "hit Dust", "hit Dust");
			Assert.Equal(11, Player.score);
			game.Do("hit FloatingIsland_01");
			Assert.Equal(1, Player.score);
			game.Run("wait 9", "hit FloatingIsland_01");
			Assert.Equal(0, Player.score);
			Assert.True(GameSession.Component<PlayerController>("part").gameOver);
			Assert.Null(GameSession.Find("GameOverPopup"));
			game.Run("send Mia showGameOverPopup", "wait 2");
			Assert.Equal("Out of dust! Try again.", GameSession.Text("GameOverPopup/message"));
			Assert.Empty(game.errors);
		}
	}

	// J10: an owned apple boost: each Apple charges it, and a dust while charged scores double.
	[Fact]
	public void AppleBoostDoublesDust()
	{
		using (GameSession game = Fly("levelC", c => {
			c["userData"]["nextLevelBoosts"] = "apple,,";
			c["userData"]["nextLevelForBoosts"] = "levelC";
		}))
		{
			game.Do("hit Dust");
			Assert.Equal(1, Player.score);
			game.Run("hit Apple", "hit Dust");
			Assert.Equal(3, Player.score);
			Assert.Equal("9", GameSession.Text("HudApple/counter"));
			Assert.Empty(game.errors);
		}
	}
}
