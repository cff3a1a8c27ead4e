using System.Linq;
using UnityEngine;
using Xunit;

public class BoostAndFightTests
{
	static bool Pooled(string name) { return PoolManager.Instance._poolDictionary.ContainsKey(name); }

	// Four tear colours light the HUD and name the level's boosts for a while, once; the level end saves them and the shop offers
	// those boosts.
	[Fact]
	public void AllFourTearsUnlockTheLevelsBoosts()
	{
		using (GameSession game = GameSession.Level("levelB", "collectedDusts", "100").Play())
		{
			HUDHearts hearts = GameSession.Component<HUDHearts>("HUDHearts");
			BoostUnlockedPopup popup = hearts.boostPopupController;
			game.Run("hit hearts_black", "wait 2", "hit hearts_blue", "wait 4", "hit hearts_red");
			Assert.False(popup.gameObject.activeSelf);
			game.Run("wait 4", "hit hearts_yellow");
			Assert.All(new[] { hearts.black, hearts.blue, hearts.red, hearts.yellow }, h => Assert.True(h.activeSelf));
			Assert.True(popup.gameObject.activeSelf);
			Assert.Equal("Apple, Butterfly", popup.boostNamesLabel.text);
			game.Do("wait 3.1");
			Assert.False(popup.gameObject.activeSelf);
			game.Run("wait 3", "hit EndLevel", "wait 9", "tap nextButton", "wait 5");
			foreach (string colour in new[] { "black", "blue", "red", "yellow" })
				Assert.Equal(1, GameSession.SavedLevel(game.Saved, "levelB")["collected_heart_" + colour].AsInt);
			hearts.addBlack();
			Assert.False(popup.gameObject.activeSelf);
			game.Run("tap LevelEndPopup/boostButton", "wait 3");
			Assert.StartsWith("HomeSceneRoot/BoostArea", game.Do("show B_apple/active"));
			Assert.StartsWith("HomeSceneRoot/BoostArea", game.Do("show B_butterfly/active"));
			BoostAreaManager shop = GameSession.Component<BoostAreaManager>("BoostArea");
			Assert.True(shop.isAvailable((BoostModel)GameSession.Bank.boostDict["butterfly"]));
			Assert.False(shop.isAvailable((BoostModel)GameSession.Bank.boostDict["star"]));
			Assert.Empty(game.errors);
		}
	}

	// A Munculus's first contact catches her (no shots, −15) and holds god mode until the snake-off event; a tap then shoots it from her, the bullet pays +5, a hit one is not shot at again.
	[Fact]
	public void MunculusCatchesThenATapShootsIt()
	{
		using (GameSession game = GameSession.Level("levelC").Play())
		{
			PlayerController player = GameSession.Component<PlayerController>("part");
			game.Run("hit Dust", "hit Dust", "wait 3", "hit Dust", "hit Dust", "hit Dust", "hit Dust", "hit Dust",
				"wait 3", "hit Dust", "hit Dust", "hit Dust", "hit Dust");
			Assert.Equal(18, GameSession.Player.score);
			game.Run("wait 6.5", "hit Munculus");
			Assert.True(player.playerIsCaught);
			Assert.Equal(3, GameSession.Player.score);
			game.Do("wait 1.5");
			Assert.True(GameSession.Player.isGodModeOn);
			game.Do("tap Munculus");
			Assert.Null(GameSession.Find("WaterBullet(Clone)"));
			game.Do("send Mia endSnakeOffAnimation");
			Assert.False(player.playerIsCaught);
			Assert.False(GameSession.Player.isGodModeOn);
			game.Do("tap Munculus");
			Assert.InRange(GameSession.Find("WaterBullet(Clone)").transform.position.x - GameSession.Find("part").transform.position.x, 0f, 1.5f);
			game.Do("hit Munculus WaterBullet");
			Assert.Equal(8, GameSession.Player.score);
			Assert.Null(GameSession.Find("WaterBullet(Clone)"));
			Assert.True(GameSession.Component<MunculusController>("Munculus").isHit);
			game.Run("send Mia endWaterShoot", "tap Munculus");
			Assert.Null(GameSession.Find("WaterBullet(Clone)"));
			Assert.Empty(game.errors);
		}
	}

	// Owned star pays 100 and owned x2 doubles the score; a boost not owned (butterfly, apple) has its pickups taken out of the level.
	[Fact]
	public void OwnedPickupsPayAndOthersAreRemoved()
	{
		using (GameSession game = GameSession.Level("levelC", "nextLevelBoosts", "star,x2,", "nextLevelForBoosts", "levelC").Play())
		{
			Assert.False(Pooled("Butterfly1"));
			Assert.False(Pooled("Apple"));
			Assert.True(Pooled("Star"));
			game.Run("hit Dust", "hit Dust", "wait 9", "hit Star");
			Assert.Equal(102, GameSession.Player.score);
			game.Run("wait 1.5", "hit X2Rainbow");
			Assert.Equal(204, GameSession.Player.score);
			Assert.Equal("204", GameSession.Component<HudDust>("HudDust").label.text);
			Assert.Null(GameSession.Find("Butterfly1"));
			Assert.Empty(game.errors);
		}
	}

	// The trumpets boost takes the parts out of the level, on Play marks every level's parts collected and saved, and is used up.
	[Fact]
	public void TrumpetsBoostCollectsEveryPartOnce()
	{
		using (GameSession game = GameSession.Level("levelE", "nextLevelBoosts", ",trumpets,", "nextLevelForBoosts", "levelE").Play(false))
		{
			Assert.False(Pooled("trumptus1"));
			Assert.False(Pooled("trumptus2"));
			Assert.Empty(GameSession.SavedLevel(game.Saved, "levelE")["collected_trumpet"].AsArray.Children);
			game.Do("tap LevelStartPopup/playButton");
			DataBank bank = GameSession.Bank;
			foreach (string level in bank.levelOrder)
				Assert.Equal(bank.levelConfigDict[level].trumpet_parts_available,
					GameSession.SavedLevel(game.Saved, level)["collected_trumpet"].AsArray.Children.Select(p => p.Value));
			Assert.True(game.Saved["userData"]["allTrumptusPartsCollected"].AsBool);
			Assert.True(bank.trumpetPartsManager.areAllTrumpetsCollected());
			Assert.All(bank.userModel.boostModels, b => Assert.Null(b));
			game.Run("wait 5", "background");
			Assert.Equal(",,", game.Saved["userData"]["nextLevelBoosts"].Value);
			TrumptusCounter counter = GameSession.Component<TrumptusCounter>("TrumptusCounterBackground");
			Assert.All(counter.counterslist, c => Assert.Equal(TrumptusCounterCheckmark.STATUS.COLLECTED, c.statusValue));
			Assert.True(counter.yellowIcon.activeSelf);
			Assert.Empty(game.errors);
		}
	}

	// The progress bar fills from 0 toward EndLevel; a shield1 shield is up until the bar passes half, then obstacles cost dust again.
	[Fact]
	public void ProgressBarFillsAndEndsTheShieldAtHalfway()
	{
		using (GameSession game = GameSession.Level("levelC", "nextLevelBoosts", "shield1,,", "nextLevelForBoosts", "levelC").Play(false))
		{
			UISprite bar = GameSession.Component<ProgressBarInGame>("ProgressBarInGame").foreground;
			GameObject shield = GameSession.Component<BoostFactory>("-Managers").shield1;
			Assert.Equal(0f, bar.fillAmount);
			Assert.True(shield.activeSelf);
			Assert.True(GameSession.Player.isObstackleProff);
			game.Run("tap LevelStartPopup/playButton", "hit Dust", "hit Dust", "wait 3", "hit Dust", "hit Dust", "hit Dust", "hit Dust", "hit Dust", "wait 3");
			Assert.InRange(bar.fillAmount, 0.1f, 0.5f);
			Assert.True(shield.activeSelf);
			game.Do("wait 5");
			Assert.InRange(bar.fillAmount, 0.5f, 0.9f);
			Assert.False(shield.activeSelf);
			Assert.False(GameSession.Player.isObstackleProff);
			Assert.Equal(11, GameSession.Player.score);
			game.Do("hit FloatingIsland_01");
			Assert.Equal(1, GameSession.Player.score);
			Assert.Empty(game.errors);
		}
	}
}
