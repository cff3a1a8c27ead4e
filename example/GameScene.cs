// The Game scene file: managers, the heroine, the cameras with the pool bounds, the world containers, the HUD
// and the in-game popups.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class GameScenes
{
	/// <summary>
	/// Builds the whole Game scene in three passes: it creates the objects and their components,
	/// then sets the references between them by hand, then calls FillAll at the end. Fill only
	/// touches inspector fields that are still null, so every reference set above is kept. Anything
	/// left unset gets an empty value or a generated child.
	/// </summary>
	static void GameScene()
	{
		// -Managers comes first, so GameplayManager starts before the HUD (HUDHearts and the tears read what it
		// sets up).
		GameObject managersGo = Go("-Managers");
		GameplayManager gameplay = Add<GameplayManager>(managersGo);
		Add<BoostsGameManager>(managersGo);
		BoostFactory factory = Add<BoostFactory>(managersGo);
		Add<SaveGameManager>(managersGo);
		LevelLoader loader = Add<LevelLoader>(managersGo);
		InputManager input = Add<InputManager>(managersGo);

		// ---- world containers
		GameObject obstacles = Go("-ObstacleContainer");
		BackgroundController background = Add<BackgroundController>(Go("-BackgroundContainer"));
		// The grass container starts 7 units below the origin. The other world containers sit at
		// the origin.
		GrassController grass = Add<GrassController>(Go("-GrassContainer", null, null, 0f, -7f));
		LanternController lantern = Add<LanternController>(Go("-Lantern"));

		// ---- the heroine: "part" flies and carries her rig; its parent "Mia" holds her animator and animation events
		GameObject mia = Go("Mia");
		Animator miaAnimator = Add<Animator>(mia);
		PlayerAnimatorController animatorController = Add<PlayerAnimatorController>(mia);
		WingsController wings = Add<WingsController>(mia);

		// "part" carries the player tag, and it is the default OBJECT of the `hit` command.
		// Commands matches it by name, or by name plus "(Clone)".
		GameObject part = Go("part", mia, GameConst.PLAYER_TAG);
		Sprite(part, "body", 1.5f, 1f);
		Add<CircleCollider2D>(part).isTrigger = true;
		Add<Rigidbody2D>(part).isKinematic = true;
		PlayerController player = Add<PlayerController>(part);
		PlayerManager playerManager = Add<PlayerManager>(part);
		PlayerEndGameManager endGame = Add<PlayerEndGameManager>(part);
		// ScoreText returns an inactive object holding a TextMesh, with a "Shadow" TextMesh child,
		// so both score labels start hidden.
		playerManager.normalScoreLabel = ScoreText(part, "normalScoreLabel");
		playerManager.specialScoreLabel = ScoreText(part, "specialScoreLabel");

		GameObject firstWings = Go("firstWings", part);
		Add<Animator>(firstWings);
		Sprite(firstWings, "sprite", 1f, 1f);
		GameObject secondWings = Go("secondWings", part);
		Add<Animator>(secondWings);
		Sprite(secondWings, "sprite", 1f, 1f);
		wings.firstWings = firstWings;
		wings.secondWings = secondWings;
		GameObject newWingsParent = Go("wingsLanded", part);

		// The bones stay beside part: BonesController pulls each after the one before it.
		List<GameObject> bones = new List<GameObject> { part };
		// The bones are children of Mia, beside part, not under it. Their local x values are -0.5,
		// -1.0 and -1.5, so the list reads part, bone1, bone2, bone3 from front to back. The same
		// List instance goes to BonesController and PlayerController.
		for (int i = 1; i <= 3; i++) bones.Add(Go("bone" + i, mia, null, -0.5f * i, 0f));
		Add<BonesController>(mia).bonesList = bones;
		player.bonesList = bones;
		player.wingsController = wings;
		player.playerManager = playerManager;

		GameObject head = Go("head", part);
		MiaHeadController headController = Add<MiaHeadController>(head);
		// The happy and hit heads start switched off. The normal head stays on and is the only
		// entry in headToHide.
		headController.happyHead = Off(Sprite(head, "happyHead").gameObject);
		headController.hitHead = Off(Sprite(head, "hitHead").gameObject);
		headController.headToHide = new GameObject[] { Sprite(head, "normalHead").gameObject };
		headController.firstWings = firstWings;
		headController.secondWings = secondWings;
		headController.playerController = player;
		headController.gameplayManager = gameplay;

		WaterShoot shoot = Add<WaterShoot>(Go("waterShoot", part));
		// The spawn point sits 1 unit ahead of waterShoot along its local x.
		shoot.spawnPoint = Go("spawnPoint", shoot.gameObject, null, 1f, 0f);
		// Prefab loads the GameObject from a Resources path. Only its Transform is stored.
		shoot.bullet = Prefab("Prefabs/Bullets/WaterBullet").transform;
		shoot.trumptusBullet = Prefab("Prefabs/Bullets/TrumptusBullet").transform;

		animatorController.playerController = player;
		animatorController.playerManager = playerManager;
		animatorController.hitGroundParticle = Go("hitGroundParticle", part);
		// Adding a ParticleEmitter through Build.Add also puts a ParticleRenderer on "dust",
		// because that object has no renderer yet.
		Add<ParticleEmitter>(Go("dust", animatorController.hitGroundParticle));
		animatorController.trumptus = Off(Sprite(part, "trumptus").gameObject);

		// The tears that orbit her once collected.
		HeartAnimationController hearts = Add<HeartAnimationController>(Go("HeartAnimation"));
		hearts.heartBlack = Sprite(hearts.gameObject, "heartBlack", 0.5f, 0.5f).gameObject;
		hearts.heartBlue = Sprite(hearts.gameObject, "heartBlue", 0.5f, 0.5f).gameObject;
		hearts.heartRed = Sprite(hearts.gameObject, "heartRed", 0.5f, 0.5f).gameObject;
		hearts.heartYellow = Sprite(hearts.gameObject, "heartYellow", 0.5f, 0.5f).gameObject;
		hearts.player = part;

		// Shield and trumpet-arrow looks the boosts switch on.
		factory.shield1 = Off(Go("shield1", part));
		Sprite(factory.shield1, "sprite", 2f, 2f);
		factory.shield2 = Off(Go("shield2", part));
		Sprite(factory.shield2, "sprite", 2f, 2f);
		// Both arrows sit 2 units ahead of part. The second one is 1 unit higher.
		factory.trumptusArrow1 = Off(Go("trumptusArrow1", part, null, 2f, 0f));
		Sprite(factory.trumptusArrow1, "sprite", 0.5f, 0.5f);
		factory.trumptusArrow2 = Off(Go("trumptusArrow2", part, null, 2f, 1f));
		Sprite(factory.trumptusArrow2, "sprite", 0.5f, 0.5f);

		// ---- the world camera follows her; the pool bounds ride along with it
		GameObject cameraGo = Go("GameCamera", null, "MainCamera");
		Camera gameCamera = Add<Camera>(cameraGo);
		// Off while the scene fades in; the fade turns it on.
		Add<SceneCameraKeeper>(cameraGo).camera = gameCamera;
		CameraController cameraController = Add<CameraController>(cameraGo);
		cameraController.target = part.transform;
		// The three extra cameras are plain children, each with a Camera component and nothing
		// else.
		cameraController.normalCamera = Child<Camera>(cameraGo, "NormalCamera");
		cameraController.darkCamera = Child<Camera>(cameraGo, "DarkCamera");
		cameraController.textureCamera = Child<Camera>(cameraGo, "TextureCamera");
		cameraController.texturePlane = Go("TexturePlane", cameraGo);
		Add<MeshRenderer>(cameraController.texturePlane);
		// The same Material instance is given to CameraController and to WaterShoot, so a change
		// made through either one is seen by both.
		cameraController.texturePlaneMaterial = new Material();
		shoot.texturePlaneMaterial = cameraController.texturePlaneMaterial;

		// Objects wake between -PoolManager (behind) and -ActivateObject (ahead) and go back to the pool behind it.
		PoolManager pool = Add<PoolManager>(Go("-PoolManager", cameraGo, null, -16f, 0f));
		pool.obstacleContainer = obstacles;
		BoxCollider2D poolEdge = Add<BoxCollider2D>(pool.gameObject);
		poolEdge.isTrigger = true;
		// A 1-wide, 40-tall trigger strip, so anything crossing x = -16 touches it at any height.
		poolEdge.size = new Vector2(1f, 40f);
		GameObject dustToPool = Go("-DustToPool", cameraGo, null, -14f, 0f);
		Add<DustToPool>(dustToPool).poolManager = pool;
		// DustToPool's trigger keeps BoxCollider2D's default size.
		Add<BoxCollider2D>(dustToPool).isTrigger = true;
		// These three markers carry no components; only their positions matter.
		Go("-ActivateObject", cameraGo, null, 16f, 0f);
		Go("-ActivateEnemy", cameraGo, null, 12f, 0f);
		Go("-AttachToBGCollider", cameraGo, null, 14f, 0f);

		// ---- HUD and popups under the UI camera
		GameObject ui = Go("UIGameCamera");
		Add<Camera>(ui);
		SceneChangeManager sceneChange = Add<SceneChangeManager>(ui);

		HudDust hudDust = Add<HudDust>(Go("HudDust", ui));
		hudDust.mainGraph = Go("mainGraph", hudDust.gameObject);
		Add<UISprite>(hudDust.mainGraph);
		hudDust.label = Label(hudDust.gameObject, "label", "0");
		hudDust.label.transform.localScale = new Vector3(2f, 2f, 2f);
		// Child<ParticleSystem> goes through Build.Add, so "explosion" also gets a
		// ParticleSystemRenderer.
		hudDust.explosion = Child<ParticleSystem>(hudDust.gameObject, "explosion");
		hudDust._cameraManagement = cameraController;
		hudDust.darkColor = new Color(0.3f, 0.3f, 0.3f, 1f);

		BoostUnlockedPopup boostUnlocked = Add<BoostUnlockedPopup>(Off(Go("BoostUnlockedPopup", ui)));
		boostUnlocked.boostNamesLabel = Label(boostUnlocked.gameObject, "boostNamesLabel");

		HUDHearts hudHearts = Add<HUDHearts>(Go("HUDHearts", ui));
		// All four HUD tears start off. Each field holds the sprite's GameObject, not the
		// UISprite.
		hudHearts.black = Off(Child<UISprite>(hudHearts.gameObject, "black").gameObject);
		hudHearts.blue = Off(Child<UISprite>(hudHearts.gameObject, "blue").gameObject);
		hudHearts.red = Off(Child<UISprite>(hudHearts.gameObject, "red").gameObject);
		hudHearts.yellow = Off(Child<UISprite>(hudHearts.gameObject, "yellow").gameObject);
		hudHearts.boostPopupController = boostUnlocked;

		// One checkmark per trumpet part, named like the part.
		TrumptusCounter trumptus = Add<TrumptusCounter>(Go("TrumptusCounterBackground", ui));
		trumptus.playerController = player;
		trumptus.normalIcon = Child<UISprite>(trumptus.gameObject, "normalIcon").gameObject;
		trumptus.yellowIcon = Off(Child<UISprite>(trumptus.gameObject, "yellowIcon").gameObject);
		trumptus.counterslist = new List<TrumptusCounterCheckmark>();
		// Ten checkmarks named trumptus1 to trumptus10, added to counterslist in that order. Each
		// holds four UISprite children for its states.
		for (int i = 1; i <= 10; i++)
		{
			TrumptusCounterCheckmark mark = Add<TrumptusCounterCheckmark>(Go("trumptus" + i, trumptus.gameObject));
			mark.actual = Child<UISprite>(mark.gameObject, "actual").gameObject;
			mark.collected = Child<UISprite>(mark.gameObject, "collected").gameObject;
			mark.notCollected = Child<UISprite>(mark.gameObject, "notCollected").gameObject;
			mark.standard = Child<UISprite>(mark.gameObject, "standard").gameObject;
			trumptus.counterslist.Add(mark);
		}

		ProgressBarInGame progress = Add<ProgressBarInGame>(Go("ProgressBarInGame", ui));
		progress.foreground = Child<UISprite>(progress.gameObject, "foreground");

		HudApple hudApple = Add<HudApple>(Go("HudApple", ui));
		hudApple.counter = Label(hudApple.gameObject, "counter", "0");

		HudX2 hudX2 = Add<HudX2>(Go("HudX2", ui));
		Child<UISprite>(hudX2.gameObject, "sprite").spriteName = "x2";

		// Pause: the button freezes the game and shows the PausePopup; Resume runs the countdown.
		GameObject pauseGo = Off(Go("PausePopup", ui));
		PausePopup pause = Add<PausePopup>(pauseGo);
		pause.homeButton = Button(pauseGo, "homeButton");
		pause.restartButton = Button(pauseGo, "restartButton");
		pause.resumeButton = Button(pauseGo, "resumeButton");
		// The sound button is a normal Button with a UIToggle and a SoundButton added.
		// SoundButton's label is a child named "Label", beside the Button's "Background" sprite.
		GameObject soundToggle = Button(pauseGo, "soundButton");
		Add<UIToggle>(soundToggle);
		Add<SoundButton>(soundToggle).buttonLabel = Label(soundToggle, "Label");
		PauseCountdown countdown = Add<PauseCountdown>(Off(Go("PauseCountdown", ui)));
		// The countdown labels are listed in the order 3, 2, 1. Each is named after the text it
		// shows.
		countdown.labels = new List<UILabel> { Label(countdown.gameObject, "3", "3"), Label(countdown.gameObject, "2", "2"), Label(countdown.gameObject, "1", "1") };
		pause.countDown = countdown.gameObject;
		// The settings button is the only active button directly under UIGameCamera. Its
		// SettingPopup is the inactive PausePopup object.
		Add<SettingButton>(Button(ui, "SettingButton")).SettingPopup = pauseGo;

		// The how-to-play pages of levels A, B, D and J.
		GameObject howToGo = Off(Go("HowToPlayGameplayPopup", ui));
		HowToPlayGameplayPopup howTo = Add<HowToPlayGameplayPopup>(howToGo);
		howTo.playButton = Button(howToGo, "playButton");
		// Four pages, page0 to page3, all inactive. Each has a "controlsText" label reading "how
		// to play " plus its index.
		howTo.popupPage = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			howTo.popupPage[i] = Off(Go("page" + i, howToGo));
			Label(howTo.popupPage[i], "controlsText", "how to play " + i);
		}

		// The level's start popup is up when the scene starts.
		GameObject startGo = Go("LevelStartPopup", ui);
		LevelStartPopup start = Add<LevelStartPopup>(startGo);
		start.homeButton = Button(startGo, "homeButton");
		start.playButton = Button(startGo, "playButton");
		start.boostButton = Button(startGo, "boostButton");
		start.levelSelectButton = Button(startGo, "levelSelectButton");
		start.textContainer = Go("textContainer", startGo);
		start.levelIndexLabel = Label(start.textContainer, "levelIndexLabel");
		start.levelTitleLabel = Label(start.textContainer, "levelTitleLabel");
		start.levelMessageLabel = Label(start.textContainer, "levelMessageLabel");
		start.avatarImg = Child<UISprite>(startGo, "avatarImg");
		// Passing false builds the collectible variants without a CollectibleContainerAnimator.
		start.collectibleContainer = Collectibles(startGo, "collectibleContainer", false);
		GameObject boostsGo = Go("boostsActivated", startGo);
		LevelStartBoostsActivated activated = Add<LevelStartBoostsActivated>(boostsGo);
		activated.boost1 = Go("boost1", boostsGo);
		activated.boost1_1 = Child<UISprite>(activated.boost1, "boost1_1");
		activated.boost2 = Go("boost2", boostsGo);
		activated.boost2_1 = Child<UISprite>(activated.boost2, "boost2_1");
		activated.boost2_2 = Child<UISprite>(activated.boost2, "boost2_2");
		activated.boost3 = Go("boost3", boostsGo);
		activated.boost3_1 = Child<UISprite>(activated.boost3, "boost3_1");
		activated.boost3_2 = Child<UISprite>(activated.boost3, "boost3_2");
		activated.boost3_3 = Child<UISprite>(activated.boost3, "boost3_3");
		start.boostActivaatedContainer = activated;
		start.levelJGfx = Off(Go("levelJGfx", startGo));
		start.howToPlayPopup = howTo;

		// The game-over popup waits inactive; the heroine's losing animation brings it up.
		GameObject overGo = Off(Go("GameOverPopup", ui));
		GameOverPopup over = Add<GameOverPopup>(overGo);
		over.homeButton = Button(overGo, "homeButton");
		over.restartButton = Button(overGo, "restartButton");
		over.staticAvatar = Child<UISprite>(overGo, "staticAvatar").gameObject;
		over.avatarAnimation = Off(Go("avatarAnimation", overGo));
		Add<Animation>(over.avatarAnimation);
		over.message = Label(overGo, "message");
		over.trumptusCounter = trumptus;

		// Where the level-end popups are put.
		GameObject popups = Go("PopupContainer", ui);

		// ---- references between them
		gameplay.levelLoader = loader;
		gameplay.poolManager = pool;
		gameplay.heartAnimationController = hearts;
		gameplay.heartHUD = hudHearts;
		gameplay.backgroundController = background;
		gameplay.grassController = grass;
		gameplay.playerController = player;
		gameplay.playerManager = playerManager;
		gameplay.playerAnimator = miaAnimator;
		gameplay.firstWingsAnimator = firstWings.GetComponent<Animator>();
		gameplay.secondWingsAnimator = secondWings.GetComponent<Animator>();
		gameplay.progressBar = progress;
		// A one-element array holding part's CircleCollider2D.
		gameplay.colliders = new Collider2D[] { part.GetComponent<Collider2D>() };

		factory.appleHud = hudApple;
		factory.playerController = player;
		factory.trumptusCounter = trumptus;
		factory.x2Go = hudX2.gameObject;

		loader.playerObject = part;
		loader.backgroundController = background;
		loader.grassController = grass;
		loader.lanternControler = lantern;
		// Both arrays are set to empty here, so Fill has nothing left to do on these fields.
		lantern.elementToHide = new GameObject[0];
		lantern.lanternElementToHide = new SpriteRenderer[0];
		// The `true` argument includes inactive objects. This is why the sweep runs after every
		// sprite under Mia exists: heads, wings, shields, arrows and trumptus. A SpriteRenderer
		// added under Mia after this line would be missing from miaElements.
		lantern.miaElements = mia.GetComponentsInChildren<SpriteRenderer>(true);

		input.playerController = player;
		background.player = part;
		grass.player = part;

		playerManager.dustController = hudDust.gameObject;
		playerManager.heartController = hudHearts.gameObject;
		playerManager.heartAnimation = hearts.gameObject;
		playerManager._trumptusCounter = trumptus;
		playerManager._boostManager = managersGo.GetComponent<BoostsGameManager>();
		playerManager.hudX2 = hudX2;
		playerManager._playerController = player;

		endGame.tweenVector = new List<Vector3>();
		endGame.firstWings = firstWings;
		endGame.secondWings = secondWings;
		endGame.newWingsParent = newWingsParent;
		endGame.heartAnimation = hearts.gameObject;
		endGame.popupContainer = popups;

		// Only these five trees are filled. -ObstacleContainer, -BackgroundContainer,
		// -GrassContainer and -Lantern are never passed to FillAll, so their components keep
		// whatever AddComponent left. FillAll skips engine components such as Animator and Camera.
		FillAll(managersGo);
		FillAll(mia);
		FillAll(hearts.gameObject);
		FillAll(cameraGo);
		FillAll(ui);
	}
}
