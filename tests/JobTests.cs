using UnityEngine;
using Xunit;

public class JobTests
{
	// A fresh install picks a language; the choice is applied, saved, and home and its help pages come up in it.
	[Fact]
	public void LanguagePickerSetsAndSavesLanguage()
	{
		using (GameSession game = new GameSession(lang: ""))
		{
			Assert.NotNull(GameSession.Find("LanguageSelection"));
			Assert.Null(GameSession.Find("Home"));
			game.Run("tap en", "wait 1", "tap helpButton");
			Assert.Equal("Hold the screen to fly up, let go to sink.", GameSession.Text("HowToPlayHomePopup/page0/text"));
			game.Run("tap HowToPlayHomePopup/exitButton", "tap languageButton", "tap de", "wait 1", "tap helpButton");
			Assert.Equal("Halte den Bildschirm, um hochzufliegen, lass los, um zu sinken.", GameSession.Text("HowToPlayHomePopup/page0/text"));
			Assert.Equal("de", Localization.language);
			Assert.Equal("de", GameSession.Bank.userModel.language);
			Assert.Equal("de", game.Saved["userData"]["lang"].Value);
			Assert.Null(GameSession.Find("LanguageSelection"));
			Assert.Equal("Ton an", GameSession.Text("Home/soundButton/Label"));
			Assert.Equal("language_Small_de", GameSession.Find("Home/languageButton/Background").GetComponent<UISprite>().spriteName);
			Assert.Empty(game.errors);
		}
	}

	// Home shows the saved dust (counting up again when it comes back) and boosts; Play fades out over the fade's full time and starts
	// the last played level.
	[Fact]
	public void HomeShowsProgressAndPlaysLastLevel()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("collectedDusts", "120", "isBoostFncUnlocked", "true",
			"lastUnlockedLevel", "levelB", "lastPlayed", "levelB")))
		{
			game.Do("wait 2");
			Assert.Equal("120", GameSession.Text("Home/dustCounterContainer/dustCounter"));
			Assert.NotNull(GameSession.Find("Home/boostersContainer/boostersButton"));
			Assert.Null(GameSession.Find("Home/startAgainButton"));
			game.Run("tap levelListButton", "tap LevelSelector/homeButton");
			Assert.True(int.Parse(GameSession.Text("Home/dustCounterContainer/dustCounter")) < 120);
			game.Do("wait 2");
			Assert.Equal("120", GameSession.Text("Home/dustCounterContainer/dustCounter"));
			game.Run("tap Home/playButton", "wait 0.2");
			Assert.NotNull(GameSession.Find("Home"));
			game.Do("wait 1.8");
			Assert.Equal("levelB", GameConst.levelName);
			Assert.Equal("Level B", GameSession.Text("LevelStartPopup/textContainer/levelIndexLabel"));
			Assert.Empty(game.errors);
		}
	}

	// One slot per level, locked past lastUnlockedLevel; an unlocked slot's play starts its level.
	[Fact]
	public void LevelSelectorSlotsLockAndStartTheirLevel()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("lastUnlockedLevel", "levelC", "lastPlayed", "levelB",
			"levelB.collectedDusts", "17")))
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

	// Buying a boost charges its price and saves it for the level; cancelling refunds it.
	[Fact]
	public void BoostShopChargesAndRefunds()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("collectedDusts", "100", "isBoostFncUnlocked", "true",
			"lastUnlockedLevel", "levelC", "levelB.tears", "1")))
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

	// The start popup names the level and holds the game paused until the how-to-play page is closed.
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

	// She flies right, climbs while the finger is held and sinks once it is released; levelF's dragon flies its path to the end and back.
	[Fact]
	public void HoldingClimbsReleasingSinks()
	{
		using (GameSession game = GameSession.Level("levelF").Play())
		{
			Transform part = GameSession.Find("part").transform, dragon = GameSession.Find("WildDragon").transform;
			game.Do("wait 1");
			Vector3 start = part.position, dragonStart = dragon.position;
			game.Run("hold", "wait 1");
			Vector3 held = part.position;
			Assert.True(held.y > start.y);
			Assert.True(held.x > start.x);
			Assert.True(dragon.position.x > dragonStart.x);
			game.Run("release", "wait 2");
			Assert.True(part.position.y < held.y);
			Assert.True(part.position.x > held.x);
			float dragonX = dragon.position.x;
			game.Do("wait 0.5");
			Assert.InRange(dragon.position.x, 38f, dragonX - 0.1f);
			Assert.Empty(game.errors);
		}
	}

	// Dust raises the score and the HUD, a tear lights its HUD icon, a trumpet part of the level is counted.
	[Fact]
	public void CollectingDustTearsAndTrumpetParts()
	{
		using (GameSession game = GameSession.Level("levelE").Play())
		{
			game.Run("hit Dust", "hit Dust");
			Assert.Equal(2, GameSession.Player.score);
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

	// An obstacle costs 10 dust and gives timed god mode; at zero dust the run is over, later contacts count for nothing, and the losing
	// animation brings up the game over popup, whose home button goes home even after the pause button.
	[Fact]
	public void ObstaclesCostDustUntilGameOver()
	{
		using (GameSession game = GameSession.Level("levelC").Play())
		{
			game.Run("hit Dust", "hit Dust", "wait 3", "hit Dust", "hit Dust", "hit Dust", "hit Dust", "hit Dust");
			Assert.Equal(11, GameSession.Player.score);
			game.Do("hit FloatingIsland_01");
			Assert.Equal(1, GameSession.Player.score);
			Assert.True(GameSession.Player.isGodModeOn);
			game.Do("wait 1.1");
			Assert.False(GameSession.Player.isGodModeOn);
			game.Run("wait 7.9", "hit FloatingIsland_01");
			Assert.Equal(0, GameSession.Player.score);
			Assert.True(GameSession.Component<PlayerController>("part").gameOver);
			game.Do("hit Dust");
			Assert.Equal(0, GameSession.Player.score);
			Assert.Null(GameSession.Find("GameOverPopup"));
			game.Run("send Mia showGameOverPopup", "wait 2");
			Assert.Equal("Out of dust! Try again.", GameSession.Text("GameOverPopup/message"));
			game.Run("tap SettingButton", "tap GameOverPopup/homeButton", "wait 3");
			Assert.NotNull(GameSession.Find("Home"));
			Assert.Empty(game.errors);
		}
	}

	// An owned apple boost: each Apple charges it, and a dust while charged scores double.
	[Fact]
	public void AppleBoostDoublesDust()
	{
		using (GameSession game = GameSession.Level("levelC", "nextLevelBoosts", "apple,,", "nextLevelForBoosts", "levelC").Play())
		{
			game.Do("hit Dust");
			Assert.Equal(1, GameSession.Player.score);
			game.Run("hit Apple", "hit Dust");
			Assert.Equal(3, GameSession.Player.score);
			Assert.Equal("9", GameSession.Text("HudApple/counter"));
			Assert.Empty(game.errors);
		}
	}
}
