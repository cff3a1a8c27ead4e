// The prefab files the code loads by Resources path (and the two the home screen's fields point at).
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class GameScenes
{
	// Level objects by prefab name; the level files use these names (obstacle_05..24 are renamed by LevelLoader).
	public static readonly string[] Obstacles = {
		"FloatingIsland_01", "FloatingIsland_02", "BluePlant_01", "GroupsOfTrees_01", "GroupsOfTrees_02", "VioletPlants_01",
		"PalmTree_01", "PurpleFlower_01", "GreenTree_01", "TreeWithMarkOn", "ExtraTrees_01", "GroupsOfTrees_03",
		"GroupsOfTrees_04", "PurpleFlowerTree_01", "PinkTree_01", "ElfMountain", "PhuddleCave", "GreenHills_01", "Stone_01", "Waterfall" };

	/// <summary>
	/// Every pooled level object is registered under this prefix plus its name. For example, "Dust"
	/// becomes the Resources path "Prefabs/PoolObject/Dust".
	/// </summary>
	const string Pool = "Prefabs/PoolObject/";

	/// <summary>
	/// Pairs each Resources path with a builder delegate. It only passes the delegates to Host and
	/// never calls them here. The bullet paths on the second block must match, character for
	/// character, the strings Munculus later hands to Prefab.
	/// </summary>
	static void RegisterPrefabs()
	{
		Host.RegisterPrefab(Pool + "Dust", Dust);
		// A foreach variable is fresh on each pass, so each lambda keeps its own colour. For
		// example, "red" registers "Prefabs/PoolObject/hearts_red", built as
		// Collectible("hearts_red", "Heart_red").
		foreach (string colour in new[] { "black", "blue", "red", "yellow" })
			Host.RegisterPrefab(Pool + "hearts_" + colour, () => Collectible("hearts_" + colour, "Heart_" + colour));
		for (int i = 1; i <= 10; i++)
		{
			// A for variable is shared by every pass, so without this copy all ten lambdas would
			// read i after the loop ends, which is 11.
			int n = i;
			Host.RegisterPrefab(Pool + "trumptus" + n, () => TrumpetPart("trumptus" + n));
		}
		Host.RegisterPrefab(Pool + "Apple", () => BoostItem("Apple", GameConst.APPLE_TAG));
		for (int i = 1; i <= 3; i++)
		{
			// The same copy as for the trumpet parts; without it every butterfly lambda would see
			// 4.
			int n = i;
			Host.RegisterPrefab(Pool + "Butterfly" + n, () => BoostItem("Butterfly" + n, GameConst.BUTTERFLY_TAG));
		}
		Host.RegisterPrefab(Pool + "Star", () => BoostItem("Star", GameConst.STAR_TAG));
		Host.RegisterPrefab(Pool + "X2Rainbow", () => BoostItem("X2Rainbow", GameConst.X2_RAINBOW_TAG));
		for (int i = 0; i < Obstacles.Length; i++)
		{
			// The copy keeps each lambda on its own name, as in the loops above.
			string name = Obstacles[i];
			// The array order decides the group. Indices 0 to 14 (FloatingIsland_01 to
			// PinkTree_01) are TREES, and the last five (ElfMountain to Waterfall) are
			// STONES_ROCKS_HILLS. Inserting a name before index 15 would move a tree into the
			// stones group.
			ObstacleController.CollisionGroup group = i < 15 ? ObstacleController.CollisionGroup.TREES : ObstacleController.CollisionGroup.STONES_ROCKS_HILLS;
			Host.RegisterPrefab(Pool + name, () => Obstacle(name, group));
		}
		// Munculus and Panthea share one builder. The flag picks the bullet prefab and whether
		// PantheaController is added.
		Host.RegisterPrefab(Pool + "Munculus", () => Munculus("Munculus", false));
		Host.RegisterPrefab(Pool + "Panthea", () => Munculus("Panthea", true));
		Host.RegisterPrefab(Pool + "WildDragon", WildDragon);
		Host.RegisterPrefab(Pool + "Hurricane", Hurricane);
		// The end-of-level trigger is tall and narrow: its sprite and trigger are both 2 by 20.
		Host.RegisterPrefab(Pool + "EndLevel", () => Collectible("EndLevel", GameConst.END_GAME_TAG, 2f, 20f));

		// Both enemy bullets come from one builder; only the name and the flag differ.
		Host.RegisterPrefab("Prefabs/Bullets/SnakeBullet", () => SnakeBullet(false));
		Host.RegisterPrefab("Prefabs/Bullets/PantheaBullet", () => SnakeBullet(true));
		Host.RegisterPrefab("Prefabs/Bullets/WaterBullet", () => PlayerBullet("WaterBullet", typeof(WaterBullet)));
		Host.RegisterPrefab("Prefabs/Bullets/TrumptusBullet", () => PlayerBullet("TrumptusBullet", typeof(TrumptusBullet)));

		// Each background tile is 20 by 12; the grass below is 5 by 2.
		foreach (string bg in new[] { "backgroundNormal", "VapourValleyFadeBackground", "VapourValleyBackground" })
			Host.RegisterPrefab("Backgrounds/" + bg, () => Tile(bg, 20f, 12f));
		Host.RegisterPrefab("Backgrounds/grassNormal", () => Tile("grassNormal", 5f, 2f));

		Host.RegisterPrefab("overlay", Overlay);
		Host.RegisterPrefab("Popups/StoryPopup", StoryPopupPrefab);
		Host.RegisterPrefab("Popups/LevelEndAvatarPopup", LevelEndAvatarPopupPrefab);
		// A null parent makes this popup a root object of its own. LevelEndAvatarPopupPrefab
		// builds the other copy of the same layout nested under itself.
		Host.RegisterPrefab("Popups/LevelEndLevelJPopup", () => LevelEndPopupPrefab(null, "LevelEndLevelJPopup"));
		Host.RegisterPrefab("Prefabs/LevelSlot", LevelSlotPrefab);
		Host.RegisterPrefab("Prefabs/BoostIcon", BoostIconPrefab);
	}

	// ---------------------------------------------------------------- level objects

	// A pooled level object: its controller switches its collider and sprites on while it is in view.
	static GameObject Collectible(string name, string tag, float width = 1f, float height = 1f)
	{
		GameObject go = Go(name, null, tag);
		Sprite(go, "sprite", width, height);
		// The trigger size matches the sprite. For example, Hurricane passes 3 and 12, so both are
		// 3 by 12.
		Add<BoxCollider2D>(go).isTrigger = true;
		// This fetches the collider added on the line above, whose return value was used only to
		// set isTrigger.
		go.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
		Fill(Add<PoolObjectController>(go));
		return go;
	}

	static GameObject Dust()
	{
		GameObject go = Go("Dust", null, GameConst.DUST_TAG);
		// Child 0 carries the particles DustActivator switches on.
		GameObject particles = Go("particles", go);
		// DustParticleController holds two grandchildren, particle2 and particle3, each with its
		// own ParticleEmitter.
		DustParticleController dustParticles = Add<DustParticleController>(particles);
		dustParticles.particle2 = Go("particle2", particles);
		Add<ParticleEmitter>(dustParticles.particle2);
		dustParticles.particle3 = Go("particle3", particles);
		Add<ParticleEmitter>(dustParticles.particle3);
		Sprite(go, "sprite", 0.6f, 0.6f);
		// Dust is the only object here with a circular trigger; the other level objects use boxes.
		Add<CircleCollider2D>(go).isTrigger = true;
		Fill(Add<DustController>(go));
		return go;
	}

	// A trumpet part; the trumpet boost lights its Glow.
	static GameObject TrumpetPart(string name)
	{
		GameObject go = Collectible(name, GameConst.TRUMPTUS_TAG);
		// At 1.5 by 1.5, Glow is larger than the 1-by-1 sprite and trigger that Collectible gives
		// the part. Its object goes through Off, as the story page indicators and the nested
		// popups do.
		Off(Sprite(go, "Glow", 1.5f, 1.5f).gameObject);
		return go;
	}

	static GameObject BoostItem(string name, string tag)
	{
		GameObject go = Collectible(name, tag);
		BoostCollectibleObject item = Add<BoostCollectibleObject>(go);
		// The only sprite built on this object is Collectible's "sprite" child, so that is the
		// renderer this finds.
		item.sprite = go.GetComponentInChildren<SpriteRenderer>();
		// The component takes an array, but only one explosion system is built.
		item.explosionParticles = new ParticleSystem[] { Child<ParticleSystem>(go, "explosion") };
		return go;
	}

	static GameObject Obstacle(string name, ObstacleController.CollisionGroup group)
	{
		GameObject go = Go(name, null, GameConst.OBSTACLE_TAG);
		Sprite(go, "sprite", 3f, 3f);
		// The box is 3 by 3 like the sprite and, unlike the collectibles, is not set as a trigger.
		Add<BoxCollider2D>(go).size = new Vector2(3f, 3f);
		Add<Animator>(go);
		// The group comes from the index split in RegisterPrefabs.
		Fill(Add<ObstacleController>(go)).grupID = group;
		return go;
	}

	// The snake-throwing enemy (the queen Panthea is one with PantheaController). Its child "Enemy" has the 3D
	// collider a tap hits to shoot at it.
	static GameObject Munculus(string name, bool panthea)
	{
		GameObject go = Go(name, null, "Munculus");
		Sprite(go, "sprite", 2f, 2f);
		Add<BoxCollider2D>(go).isTrigger = true;
		Add<Animator>(go);
		EnemyCollider(go);
		MunculusController munculus = Add<MunculusController>(go);
		// The spawn point sits one unit along negative x from the enemy's origin.
		munculus.spawnPoint = Go("spawnPoint", go, null, -1f, 0f).transform;
		// Panthea fires PantheaBullet and the ordinary enemy fires SnakeBullet; both paths are
		// registered by RegisterPrefabs.
		munculus.bullet = Prefab(panthea ? "Prefabs/Bullets/PantheaBullet" : "Prefabs/Bullets/SnakeBullet").transform;
		munculus.hitParticle = Child<ParticleSystem>(go, "hitParticle");
		munculus.starsParticle = Child<ParticleSystem>(go, "starsParticle");
		munculus.currentScore = ScoreText(go, "currentScore");
		Fill(munculus);
		// Panthea keeps its MunculusController as well and gains PantheaController beside it.
		if (panthea) Add<PantheaController>(go);
		return go;
	}

	static GameObject WildDragon()
	{
		GameObject go = Go("WildDragon", null, "WildDragon");
		Sprite(go, "sprite", 2f, 2f);
		Add<BoxCollider2D>(go).isTrigger = true;
		Add<Animator>(go);
		EnemyCollider(go);
		Fill(Add<WildDragonController>(go));
		// Flies the path its placement gives (tV, tVec).
		Add<SplineObjectComponent>(go);
		return go;
	}

	static void EnemyCollider(GameObject parent)
	{
		// This 3D box sits on a child object, apart from the 2D trigger on the root. It measures 2
		// by 2 by 1 and carries the "Enemy" tag.
		BoxCollider box = Child<BoxCollider>(parent, "Enemy");
		box.tag = "Enemy";
		box.size = new Vector3(2f, 2f, 1f);
	}

	// A storm: the first trigger starts the hurricane; the areas at its ends block and free the loop.
	static GameObject Hurricane()
	{
		GameObject go = Collectible("Hurricane", GameConst.HURRICANE_TAG, 3f, 12f);
		Add<Animator>(go);
		// The start area sits 4 units along negative x from the storm's origin and the end area 6
		// units along positive x; both are triggers.
		Add<BoxCollider2D>(Go("HurricaneStart", go, "HurricaneStart", -4f, 0f)).isTrigger = true;
		Add<BoxCollider2D>(Go("HurricaneEnd", go, "HurricaneEnd", 6f, 0f)).isTrigger = true;
		return go;
	}

	static GameObject SnakeBullet(bool panthea)
	{
		// Both enemy bullets are tagged "EnemyBullet"; the player's bullets use "Bullet".
		GameObject go = Go(panthea ? "PantheaBullet" : "SnakeBullet", null, "EnemyBullet");
		Sprite(go, "sprite", 0.5f, 0.5f);
		Add<BoxCollider2D>(go).isTrigger = true;
		SnakeBullet bullet = Add<SnakeBullet>(go);
		bullet.phanteaBullet = panthea;
		bullet.zzzParticle = Child<ParticleSystem>(go, "zzz");
		bullet.valueLabel = Child<TextMesh>(go, "value");
		return go;
	}

	static GameObject PlayerBullet(string name, System.Type type)
	{
		GameObject go = Go(name, null, "Bullet");
		Sprite(go, "sprite", 0.5f, 0.5f);
		Add<BoxCollider2D>(go).isTrigger = true;
		Add<Rigidbody2D>(go);
		// The behaviour type is chosen at registration, for example typeof(WaterBullet) for
		// "WaterBullet", so one builder serves both player bullets.
		Add(go, type);
		return go;
	}

	// Background and grass tiles: child 0 holds the sprite whose width sets the tile width.
	static GameObject Tile(string name, float width, float height)
	{
		GameObject go = Go(name);
		Sprite(go, "sprite", width, height);
		return go;
	}

	// The fade overlay SceneFadeTranstion instantiates: a renderer whose material has _Color.
	static GameObject Overlay()
	{
		GameObject go = Go("overlay");
		// Each overlay built gets its own new Material.
		Add<MeshRenderer>(go).material = new Material();
		return go;
	}

	// ---------------------------------------------------------------- home prefabs

	static GameObject LevelSlotPrefab()
	{
		GameObject go = Go("LevelSlot");
		LevelSlot slot = Add<LevelSlot>(go);
		slot.levelHeaderLabel = Label(go, "levelHeaderLabel");
		slot.levelImg = Child<UISprite>(go, "levelImg");
		// The level slot passes false to Collectibles; the results popup passes true.
		slot.collectibleContainer = Collectibles(go, "collectibleContainer", false);
		slot.lockedContainer = Go("lockedContainer", go);
		// The lock sprite lives under lockedContainer. The title, dust score, play button and
		// icons live under unlockedContainer.
		Child<UISprite>(slot.lockedContainer, "lock").spriteName = "lock";
		slot.unlockedContainer = Go("unlockedContainer", go);
		slot.levelTitleLabel = Label(slot.unlockedContainer, "levelTitleLabel");
		slot.dustScoreLabel = Label(slot.unlockedContainer, "dustScoreLabel");
		slot.playButton = Button(slot.unlockedContainer, "playButton");
		slot.leftIcon = Child<UISprite>(slot.unlockedContainer, "leftIcon");
		slot.rightIcon = Child<UISprite>(slot.unlockedContainer, "rightIcon");
		return go;
	}

	static GameObject BoostIconPrefab()
	{
		GameObject go = Go("BoostIcon");
		BoostIcon icon = Add<BoostIcon>(go);
		// Each of the three states (active, inActive, locked) is a button with its own child named
		// "sprite".
		icon.active = Button(go, "active");
		icon.activeSprite = Child<UISprite>(icon.active, "sprite");
		icon.inActive = Button(go, "inActive");
		icon.inActiveSprite = Child<UISprite>(icon.inActive, "sprite");
		icon.locked = Button(go, "locked");
		icon.lockedSprite = Child<UISprite>(icon.locked, "sprite");
		icon.boostValue = Go("boostValue", go);
		icon.boostValueLabel = Label(icon.boostValue, "boostValueLabel");
		return go;
	}

	// The story: pages named "0", "1", "2" in a centring grid, one indicator per page.
	static GameObject StoryPopupPrefab()
	{
		GameObject go = Go("StoryPopup");
		StoryPopup story = Add<StoryPopup>(go);
		story.exitButton = Button(go, "exitButton");
		story.playButton = Button(go, "playButton");
		// The arrows' On Click, set in the inspector: nextPage and prevPage of the popup the tapped arrow sits in.
		UIEventListener.Get(Button(go, "nextButton")).onClick = arrow => arrow.transform.parent.GetComponent<StoryPopup>().nextPage();
		UIEventListener.Get(Button(go, "prevButton")).onClick = arrow => arrow.transform.parent.GetComponent<StoryPopup>().prevPage();
		GameObject panel = Go("panel", go);
		Add<UIPanel>(panel);
		story.grid = Child<UIGrid>(panel, "grid");
		// The centring component sits on the grid object itself, under the panel.
		Add<UICenterOnChild>(story.grid.gameObject);
		GameObject indicators = Go("pageIndicator", go);
		// Both arrays hold exactly three entries, one per page. For example, at i = 1 the page is
		// named "1", its text reads "story page 2", and its indicator is "page1".
		story.pageContainer = new GameObject[3];
		story.pageIndicator = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			story.pageContainer[i] = Go(i.ToString(), story.grid.gameObject);
			Label(story.pageContainer[i], "text", "story page " + (i + 1));
			story.pageIndicator[i] = Off(Go("page" + i, indicators));
		}
		// The first indicator starts as the current one.
		story.currentPageGraph = story.pageIndicator[0];
		return go;
	}

	// ---------------------------------------------------------------- level end

	// The results popup (LevelEndPopup); levelJ shows it alone, the other levels after the avatar page.
	static GameObject LevelEndPopupPrefab(GameObject parent, string name)
	{
		// With a null parent the popup is a root object; the avatar popup passes itself, so its
		// copy is nested.
		GameObject go = Go(name, parent);
		LevelEndPopup popup = Add<LevelEndPopup>(go);
		popup.levelMessage = Label(go, "levelMessage");
		popup.countPart = Go("countPart", go);
		// Both dust counters sit under countPart.
		popup.currentDustLabel = Counter(popup.countPart, "currentDustLabel");
		popup.totalDustLabel = Counter(popup.countPart, "totalDustLabel");
		popup.collectibleContainer = Collectibles(go, "collectibleContainer", true);
		popup.homeButton = Button(go, "homeButton");
		popup.playButton = Button(go, "playButton");
		popup.levelSelectButton = Button(go, "levelSelectButton");
		popup.boostButton = Button(go, "boostButton");
		// The left and right sprites are both 4 by 6.
		popup.spriteLeft = Sprite(go, "spriteLeft", 4f, 6f);
		popup.spriteRight = Sprite(go, "spriteRight", 4f, 6f);
		return go;
	}

	static GameObject LevelEndAvatarPopupPrefab()
	{
		GameObject go = Go("LevelEndAvatarPopup");
		LevelEndAvatarPopup popup = Add<LevelEndAvatarPopup>(go);
		// The avatar page starts through Off. The labels, sprites and next button below are built
		// under it.
		popup.avatarPage = Off(Go("avatarPage", go));
		GameObject page = popup.avatarPage;
		popup.background = Child<UISprite>(page, "background");
		popup.backgroundDots = Child<UISprite>(page, "backgroundDots");
		popup.avatarIcon = Child<UISprite>(page, "avatarIcon");
		popup.avatarNameLabel = Label(page, "avatarNameLabel");
		popup.header1Label = Label(page, "header1Label");
		popup.text1Label = Label(page, "text1Label");
		popup.header2Label = Label(page, "header2Label");
		popup.text2Label = Label(page, "text2Label");
		popup.nextButton = Button(page, "nextButton");
		// The results popup built here is named "LevelEndPopup", goes through Off, and is stored
		// as the LevelEndPopup component that LevelEndPopupPrefab added to it.
		popup.levelEndPopup = Off(LevelEndPopupPrefab(go, "LevelEndPopup")).GetComponent<LevelEndPopup>();
		return go;
	}
}
