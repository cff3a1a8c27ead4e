using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests
{
	// A task that notes when it runs and completes at once or when told.
	class StepTask : ITask
	{
		public event OnTaskDelegate complete;
		public event OnTaskDelegate fail;
		readonly List<string> log;
		readonly string name;
		readonly bool atOnce;
		public StepTask(List<string> log, string name, bool atOnce = false) { this.log = log; this.name = name; this.atOnce = atOnce; }
		public void Execute() { Assert.DoesNotContain(name, log); log.Add(name); if (atOnce) Done(); }
		public void Done() { complete(this); }
		public void Fail() { fail(this); }
	}

	// The last played level is the file LevelLoader finds in the data folder (as a downloaded level); the start popup is up.
	static GameSession Load(string xml)
	{
		GameSession game = new GameSession(configJson: GameSession.Config("lastPlayed", "rulesLevel"));
		File.WriteAllText(Path.Combine(game.dataDir, "rulesLevel.xml"), "<level>" + xml + "<go name=\"EndLevel\" pX=\"200\" pY=\"3\"/></level>");
		return game.Play(false);
	}

	static PoolObject Pool(string name) { return PoolManager.Instance._poolDictionary[name]; }

	// A priority group runs once the one before is done (a failed task counts as done), a queue level once the level before is empty,
	// every group of it at once and each task once; a task done at once must not leave the manager stuck.
	[Fact]
	public void TasksRunByPriorityThenLevelAndNeverStick()
	{
		Host.Reset();
		TaskManager tasks = new GameObject("tasks").AddComponent<TaskManager>();
		List<string> log = new List<string>();
		tasks.AddTask(new StepTask(log, "config", true));
		tasks.StartTasks();
		StepTask a = new StepTask(log, "a"), b = new StepTask(log, "b"), c = new StepTask(log, "c");
		tasks.AddTask(c, 1);
		tasks.AddTask(a, 0);
		tasks.AddTask(b, -3);
		tasks.AddTask(new StepTask(log, "next level"), 0, 1);
		tasks.AddTask(new StepTask(log, "next level, second group"), 1, 1);
		tasks.StartTasks();
		Assert.Equal(new[] { "a", "b", "config" }, log.OrderBy(s => s));
		a.Done();
		Assert.Equal(3, log.Count);
		b.Fail();
		Assert.Equal("c", log.Last());
		c.Done();
		Assert.Equal(new[] { "next level", "next level, second group" }, log.Skip(4));
		Assert.Throws<UnityException>(() => tasks.AddTask(null));
		Host.Reset();
	}

	// An event waits for the next frame; one nobody listens to is dropped (EggDestroy); a handler removed meanwhile is skipped; a limit spreads the queue.
	[Fact]
	public void EventsWaitForTheFrameAndUnheardOnesAreDropped()
	{
		using (GameSession game = new GameSession())
		{
			EventManager events = GameSession.Component<EventManager>("-GameController");
			List<int> got = new List<int>();
			int eggs = 0;
			Action<IEvent> onDust = e => got.Add(((DustEvent)e).dustToAdd);
			events.AddHandler(GameConst.DUST_EVENT, onDust);
			events.DispatchEvent(new DustEvent(1));
			events.DispatchEvent(new EggDestroy());
			events.AddHandler("EggDestroy", e => eggs++);
			Assert.Empty(got);
			Host.Frame();
			Assert.Equal(new[] { 1 }, got);
			Assert.Equal(0, eggs);
			events.DispatchEvent(new DustEvent(2));
			events.RemoveHandler(GameConst.DUST_EVENT, onDust);
			Host.Frame();
			events.AddHandler(GameConst.DUST_EVENT, onDust);
			events.isLimitQueueProcesing = true;
			events.queueProcessTime = 0.02f;
			for (int i = 3; i <= 5; i++) events.DispatchEvent(new DustEvent(i));
			Host.Frame();
			Assert.Equal(new[] { 1, 3, 4 }, got);
			Host.Frame();
			Assert.Equal(new[] { 1, 3, 4, 5 }, got);
			Assert.Empty(game.errors);
		}
	}

	// Long and short element and attribute names, dust alone, on a path and one random path per group, old obstacle names, the level end pinned, origin skipped;
	// a decimal point reads the same on a device whose language writes a decimal comma.
	[Fact]
	public void LevelFileFormsBecomePoolPlacements()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		using (GameSession game = Load("<prop maxDust=\"40\" percentOfColoredBg=\"25\"/><bg id=\"backgroundNormal\"/><grass id=\"grassNormal\"/>" +
			"<gameObject id=\"Player\" positionX=\"1\" positionY=\"1\" tweenV=\"5\" tweenVec=\"0,0;0,0;30,2;36,-3\"/>" +
			"<go name=\"Dust\" pX=\"12.5\" pY=\"2\"/>" +
			"<gameObject name=\"Dust\" positionX=\"14\" positionY=\"-1\" dustGroup=\"3\" dustCount=\"4\" tweenVec=\"14,-1;17,-1;20,-1\"/>" +
			"<go name=\"Dust\" pX=\"24\" pY=\"-2\" dGr=\"5\" dCt=\"3\" dPGr=\"1\" tVec=\"24,-2;26,-2;28,-2\"/>" +
			"<go name=\"Dust\" pX=\"24\" pY=\"2\" dGr=\"5\" dCt=\"3\" dPGr=\"1\" tVec=\"24,2;26,2;28,2\"/>" +
			"<go name=\"obstacle_06\" pX=\"22\" pY=\"-4\" sX=\"2\" sY=\"2\" sZ=\"1\" lr=\"7\"/><go name=\"Stone_01\" pX=\"0\" pY=\"0\"/>" +
			"<go name=\"EndLevel\" pX=\"40\" pY=\"3\" sX=\"2\" sY=\"2\" sZ=\"2\"/>"))
		{
			CultureInfo.CurrentCulture = culture;
			Assert.Equal(40, GameConst.maxDustInLevel);
			Assert.Equal(0.25f, GameConst.backgroundStartSizeInPercen);
			PlayerEndGameManager end = GameSession.Component<PlayerEndGameManager>("part");
			Assert.Equal(5f, end.tweenSpeed);
			Assert.Equal(new Vector3(30f, 2f, 0f), end.tweenVector[2]);
			List<Transform> dust = Pool("Dust").poolPrefabs.Select(d => d.transform).ToList();
			Assert.Equal(8, dust.Count);
			Assert.Equal(new Vector3(12.5f, 2f, 0f), dust[0].localPosition);
			Assert.Equal(0, dust[0].GetComponent<DustController>().dustGroup);
			Assert.All(dust.Skip(1).Take(4), d => Assert.Equal(-1f, d.localPosition.y, 3));
			Assert.Equal(20f, dust[4].localPosition.x, 3);
			Assert.All(dust.Skip(1).Take(4), d => Assert.Equal(3, d.GetComponent<DustController>().dustGroup));
			Assert.Single(dust.Skip(5).Select(d => d.localPosition.y).Distinct());
			Assert.Equal(2f, Math.Abs(dust[7].localPosition.y), 3);
			Assert.Equal(4, PoolManager.Instance.dustGroupCountAll[3]);
			Assert.Equal(3, PoolManager.Instance.dustGroupCountAll[5]);
			GameObject island = Pool("FloatingIsland_02").poolPrefabs.Single();
			Assert.Equal(new Vector3(22f, -4f, 0f), island.transform.localPosition);
			Assert.Equal(new Vector3(2f, 2f, 1f), island.transform.localScale);
			Assert.Equal(7, island.GetComponentInChildren<SpriteRenderer>().sortingOrder);
			Assert.False(PoolManager.Instance._poolDictionary.ContainsKey("obstacle_06"));
			Assert.False(PoolManager.Instance._poolDictionary.ContainsKey("Stone_01"));
			Assert.Equal(new Vector3(40f, 0f, 0f), Pool("EndLevel").poolPrefabs[0].transform.localPosition);
			Assert.Equal(Vector3.one, Pool("EndLevel").poolPrefabs[0].transform.localScale);
			Assert.Empty(game.errors);
		}
	}

	// The first ten of twelve placements (leftmost first, whatever the file order) get objects; one left behind moves to the next placement, then is destroyed.
	[Fact]
	public void PoolPlacesLeftmostFirstAndReusesObjectsLeftBehind()
	{
		int[] xs = { 44, 20, 64, 28, 52, 24, 36, 60, 32, 48, 40, 56 };
		using (GameSession game = Load(string.Concat(xs.Select(x => "<go name=\"FloatingIsland_01\" pX=\"" + x + "\" pY=\"-4\"/>"))))
		{
			PoolObject pool = Pool("FloatingIsland_01");
			Assert.Equal(new float[] { 20, 24, 28, 32, 36, 40, 44, 48, 52, 56 }, pool.poolPrefabs.Select(o => o.transform.localPosition.x));
			Assert.Equal(new float[] { 60, 64 }, pool.elements.Select(e => e.Position.x));
			game.Run("tap LevelStartPopup/playButton", "wait 12");
			Assert.Empty(pool.elements);
			List<float> placed = pool.poolPrefabs.Where(o => o != null).Select(o => o.transform.localPosition.x).ToList();
			Assert.Contains(60f, placed);
			Assert.Contains(64f, placed);
			Assert.True(placed.Count < 10);
			Assert.Empty(game.errors);
		}
	}

	// A bought shield takes an obstacle without loss or god mode.
	[Fact]
	public void ShieldTakesObstaclesWithoutLoss()
	{
		using (GameSession game = GameSession.Level("levelC", "nextLevelBoosts", "shield1,,", "nextLevelForBoosts", "levelC").Play())
		{
			game.Run("hit Dust", "hit Dust", "wait 3", "hit FloatingIsland_01");
			Assert.Equal("2", GameSession.Text("HudDust/label"));
			Assert.False(GameSession.Component<PlayerManager>("part").isGodModeOn);
			Assert.Empty(game.errors);
		}
	}

	// The shop's counter counts down to land exactly on the target; a second change while counting carries on from where it is.
	[Fact]
	public void CountersLandOnTheTargetAndAddUpOverlappingChanges()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("collectedDusts", "1000", "lastUnlockedLevel", "levelC",
			"isBoostFncUnlocked", "true", "levelB.tears", "1")))
		{
			UILabel shop = GameSession.Component<HomeRootManager>("HomeSceneRoot").boostArea.totalDustLabel;
			game.Run("tap boostersButton", "tap B_apple/active");
			Assert.Equal("999", shop.text);
			game.Do("tap B_butterfly/active");
			Assert.Equal("998", shop.text);
			game.Do("wait 3");
			Assert.Equal("930", shop.text);
			Assert.Empty(game.errors);
		}
	}

	// Missing parts in level order; levelJ places its spare parts under the missing names; a part found there is credited and saved.
	[Fact]
	public void LevelJOffersTheMissingTrumpetParts()
	{
		using (GameSession game = new GameSession(configJson: GameSession.Config("lastUnlockedLevel", "levelJ", "lastPlayed", "levelJ",
			"allTrumptusPartsCollected", "true", "levelE.collected_trumpet", "[\"trumptus1\",\"trumptus2\"]",
			"levelF.collected_trumpet", "[\"trumptus3\",\"trumptus4\"]", "levelG.collected_trumpet", "[\"trumptus5\",\"trumptus6\"]",
			"levelH.collected_trumpet", "[\"trumptus7\",\"trumptus8\"]")))
		{
			TrumpetPartsManager parts = GameSession.Bank.trumpetPartsManager;
			Assert.Equal(new[] { "trumptus9", "trumptus10" }, parts.getMissingTrumptusNames());
			Assert.False(parts.areAllTrumpetsCollected());
			game.Run("tap Home/playButton", "wait 2");
			Assert.Contains("trumptus9", PoolManager.Instance._poolDictionary.Keys);
			Assert.Contains("trumptus10", PoolManager.Instance._poolDictionary.Keys);
			Assert.DoesNotContain("trumptusX1", PoolManager.Instance._poolDictionary.Keys);
			game.Run("tap LevelStartPopup/playButton", "wait 8", "hit trumptus9");
			Assert.Equal("trumptus9", GameSession.SavedLevel(game.Saved, "levelI")["collected_trumpet"][0].Value);
			GameSession.Bank.levelModelDict["levelI"].collectedTrumpetParts.Add("trumptus10");
			Assert.True(parts.areAllTrumpetsCollected());
			Assert.Empty(game.errors);
		}
	}

	// The art pack is the largest that fits the screen's short side (Low/Med/High).
	[Fact]
	public void GraphicsPackIsTheLargestThatFitsTheScreen()
	{
		using (GameSession game = new GameSession())
		{
			DeviceSupportInfo device = GameSession.Component<DeviceSupportInfo>("-GameController");
			foreach (var screen in new[] { (800, 480, "Low"), (1024, 768, "Med"), (2048, 1536, "High") })
			{
				Host.SetScreen(screen.Item1, screen.Item2);
				device.Check();
				Assert.Equal(screen.Item3, DeviceSupportInfo.GraphicPrefix);
			}
		}
	}
}
