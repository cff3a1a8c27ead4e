using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ShopAndSaveTests
{
	static BoostAreaManager Shop { get { return GameSession.Component<HomeRootManager>("HomeSceneRoot").boostArea; } }

	static string Slots { get { return string.Join(",", GameSession.Bank.userModel.boostModels.Select(b => b == null ? "" : b.id)); } }

	static bool Shown(GameSession game, string name) { return !game.Do("show " + name).StartsWith("no active"); }

	static string Why { get { return Shop.descUnavailableDescription.text; } }

	// Icon states and texts follow BoostIcon.reinit's order: unlocked, all tears, on this level, affordable (with the partner's refund);
	// the shop opened for another level first refunds the boosts bought for the other one.
	[Fact]
	public void ShopIconsFollowUnlockTearsLevelAndPriceRules()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("lastUnlockedLevel", "levelG", "isBoostFncUnlocked", "true",
			"collectedDusts", "25", "nextLevelBoosts", "x2,,", "nextLevelForBoosts", "levelF", "levelB.tears", "1", "levelD.tears", "1", "levelE.tears", "1", "levelF.tears", "1",
			"levelC.collected_heart_black", "1", "levelC.collected_heart_blue", "1", "levelC.collected_heart_red", "1")))
		{
			game.Run("tap boostersButton");
			Assert.Equal("105", GameSession.Text("BoostArea/dustCounterContainer/totalDustLabel"));
			game.Do("tap G_trumpet/locked");
			Assert.Equal("Finish more levels to unlock this boost.", Why);
			game.Do("tap C_star/inActive");
			Assert.False(Shown(game, "C_star/boostValue"));
			Assert.Equal("Collect all tears in level C to get this boost.", Why);
			game.Run("tap B_apple/active", "tap D_snake1/active");
			Assert.Equal(35, GameSession.Bank.userModel.collectedDust);
			Assert.True(Shown(game, "E_appleplus/active"));
			Assert.True(Shown(game, "D_snake1/active"));
			Assert.True(Shown(game, "E_x2/inActive"));
			game.Do("tap F_snake2/inActive");
			Assert.True(Shown(game, "F_snake2/boostValue"));
			Assert.Equal("Not enough dust. 45 Collect more!", Why);
			Shop.showBoostArea("levelA");
			game.Do("tap B_apple/inActive");
			Assert.Equal("This boost does not work in this level.", Why);
			Assert.Equal(105, GameSession.Bank.userModel.collectedDust);
			Assert.Empty(game.errors);
		}
	}

	// Trumpet sells while this level misses a part (levelJ: only after all parts were once in), trumpets while any part is missing.
	[Fact]
	public void TrumpetBoostsSellOnlyWhilePartsAreMissing()
	{
		using (GameSession game = new GameSession())
		{
			DataBank bank = GameSession.Bank;
			BoostModel trumpet = (BoostModel)bank.boostDict["trumpet"], trumpets = (BoostModel)bank.boostDict["trumpets"];
			BoostAreaManager shop = Shop;
			shop.showBoostArea("levelE");
			Assert.True(shop.isAccesibleOnNextLevel(trumpet, "levelE"));
			bank.levelModelDict["levelE"].collectedTrumpetParts.AddRange(new[] { "trumptus1", "trumptus2" });
			Assert.False(shop.isAccesibleOnNextLevel(trumpet, "levelE"));
			Assert.True(shop.isAccesibleOnNextLevel(trumpets, "levelE"));
			shop.showBoostArea("levelJ");
			Assert.False(shop.isAccesibleOnNextLevel(trumpet, "levelJ"));
			bank.userModel.allTrumptusPartsCollected = true;
			Assert.True(shop.isAccesibleOnNextLevel(trumpet, "levelJ"));
			foreach (string level in bank.levelOrder)
				bank.levelModelDict[level].collectedTrumpetParts.AddRange(bank.levelConfigDict[level].trumpet_parts_available);
			Assert.False(shop.isAccesibleOnNextLevel(trumpet, "levelJ"));
			Assert.False(shop.isAccesibleOnNextLevel(trumpets, "levelJ"));
		}
	}

	// A pick replaces its partner, else fills the first empty slot, else overwrites slots in turn; each swap refunds the old price.
	[Fact]
	public void PicksReplacePartnerThenFillThenOverwriteInTurn()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("lastUnlockedLevel", "levelI", "isBoostFncUnlocked", "true",
			"collectedDusts", "1000", "levelB.tears", "1", "levelC.tears", "1", "levelD.tears", "1", "levelE.tears", "1")))
		{
			game.Run("tap boostersButton", "tap B_apple/active", "tap B_butterfly/active", "tap E_appleplus/active");
			Assert.Equal("appleplus,butterfly,", Slots);
			Assert.Equal(900, GameSession.Bank.userModel.collectedDust);
			game.Run("tap C_star/active", "tap C_star/active", "tap D_swirl/active");
			Assert.Equal("appleplus,swirl,star", Slots);
			Assert.Equal(830, GameSession.Bank.userModel.collectedDust);
			game.Run("tap C_shield1/active", "tap D_snake1/active");
			Assert.Equal("snake1,swirl,shield1", Slots);
			JSONNode saved = game.Saved["userData"];
			Assert.Equal("snake1,swirl,shield1", saved["nextLevelBoosts"].Value);
			Assert.Equal("levelI", saved["nextLevelForBoosts"].Value);
			Assert.Equal(860, saved["collectedDusts"].AsInt);
			Assert.Empty(game.errors);
		}
	}

	// Replaying an earlier level keeps the best level dust, adds to the total and tears, never locks a level again, uses up the boosts.
	[Fact]
	public void SaveMergesAReplayIntoProgress()
	{
		using (GameSession game = GameSession.Level("levelB", "lastUnlockedLevel", "levelD", "collectedDusts", "100",
			"nextLevelBoosts", "apple,,", "nextLevelForBoosts", "levelB", "levelB.collectedDusts", "50",
			"levelB.collected_heart_yellow", "2").Play())
		{
			game.Run("hit Dust", "hit Dust", "hit hearts_black");
			GameSession.Component<SaveGameManager>("-Managers").saveGameProgress();
			JSONNode saved = game.Saved, levelB = GameSession.SavedLevel(saved, "levelB");
			Assert.Equal(50, levelB["collectedDusts"].AsInt);
			Assert.Equal(1, levelB["collected_heart_black"].AsInt);
			Assert.Equal(2, levelB["collected_heart_yellow"].AsInt);
			Assert.Equal(102, saved["userData"]["collectedDusts"].AsInt);
			Assert.Equal("levelD", saved["userData"]["lastUnlockedLevel"].Value);
			Assert.Equal("levelC", saved["userData"]["lastPlayed"].Value);
			Assert.True(saved["userData"]["isBoostFncUnlocked"].AsBool);
			Assert.False(saved["userData"]["allLevelsCompleted"].AsBool);
			Assert.Equal(",,", saved["userData"]["nextLevelBoosts"].Value);
			DataBank bank = GameSession.Bank;
			Assert.True(bank.isLevelUnlocked("levelD"));
			Assert.False(bank.isLevelUnlocked("levelE"));
			Assert.True(bank.isLevelUnlocked("levelTest1"));
			Assert.Empty(game.errors);
		}
	}

	// Finishing levelJ completes the game; there is no level after it to unlock or play.
	[Fact]
	public void SaveOfLevelJCompletesTheGame()
	{
		using (GameSession game = GameSession.Level("levelJ").Play())
		{
			game.Do("hit Dust");
			GameSession.Component<SaveGameManager>("-Managers").saveGameProgress();
			JSONNode saved = game.Saved["userData"];
			Assert.True(saved["allLevelsCompleted"].AsBool);
			Assert.Equal("levelJ", saved["lastUnlockedLevel"].Value);
			Assert.Equal("levelJ", saved["lastPlayed"].Value);
			Assert.Equal(1, GameSession.SavedLevel(game.Saved, "levelJ")["collectedDusts"].AsInt);
			Assert.Empty(game.errors);
		}
	}

	// What is saved loads back the same, boost slots by position (",x2," is slot 2 only).
	[Fact]
	public void SavedProgressLoadsBackWithBoostSlotPositions()
	{
		string savedText;
		using (GameSession game = new GameSession(configJson: GameSession.Config("nextLevelBoosts", ",x2,", "nextLevelForBoosts", "levelC",
			"lastUnlockedLevel", "levelD", "levelE.collected_trumpet", "[\"trumptus2\"]")))
		{
			DataBank bank = GameSession.Bank;
			Assert.Equal(",x2,", Slots);
			bank.userModel.collectedDust = 77;
			bank.levelModelDict["levelC"].collectedHeartsRed = 3;
			bank.levelModelDict["levelE"].collectedTrumpetParts.Add("trumptus1");
			bank.levelModelDict["levelA"].tutorialDone = true;
			GameConst.GameOverPantheaHit = true;
			game.Do("background");
			Assert.Equal(",x2,", game.Saved["userData"]["nextLevelBoosts"].Value);
			savedText = game.Saved.ToString();
		}
		using (GameSession game = new GameSession(configJson: savedText))
		{
			DataBank bank = GameSession.Bank;
			Assert.Equal(",x2,", Slots);
			Assert.Equal("levelC", bank.userModel.nextLevelName);
			Assert.Equal("levelD", bank.userModel.lastUnlockedLevel);
			Assert.Equal(77, bank.userModel.collectedDust);
			Assert.Equal(3, bank.levelModelDict["levelC"].collectedHeartsRed);
			Assert.Equal(new[] { "trumptus2", "trumptus1" }, bank.levelModelDict["levelE"].collectedTrumpetParts);
			Assert.True(bank.levelModelDict["levelA"].tutorialDone);
			Assert.True(GameConst.GameOverPantheaHit);
			Assert.Empty(game.errors);
		}
	}

	// A saved config with no record of the level (an older save) still shows the level's how-to-play page, and its play button starts
	// the run.
	[Fact]
	public void HowToPlayStartsALevelThatHasNoSavedRecord()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("levelA.id", "levelOld")))
		{
			game.Run("tap Home/playButton", "wait 2", "tap LevelStartPopup/playButton", "tap HowToPlayGameplayPopup/playButton");
			Assert.False(GameConst.GAME_PAUSE);
			Assert.Empty(game.errors);
		}
	}

	// An unreadable config.json in the data folder falls back to the bundled one (a fresh install: language picker).
	[Fact]
	public void CorruptSavedConfigFallsBackToTheBundledOne()
	{
		using (GameSession game = new GameSession(configJson: "{\"userData\": {\"lang\": \"en\""))
		{
			Assert.True(GameSession.Find("LanguageSelection").activeInHierarchy);
			Assert.Equal("levelA", GameSession.Bank.userModel.lastUnlockedLevel);
			Assert.Empty(game.errors);
		}
	}
}
