using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The heroine's flight on "part": she flies right and climbs while the screen is held, sinking
/// otherwise, inside the sky band. It also runs her loop, the hurricane and fog, the snake catch, the
/// shots at GameConst.currentOpponent, her reactions to what PlayerManager reports and the losing
/// sequence. The parent holds her Animator and PlayerAnimatorController.
/// </summary>
public class PlayerController : MonoBehaviour {

	// Top of the sky band: the camera stops zooming out there (CameraController: -6.6 + 15).
	private const float MAX_HEIGHT = 8.4f;
	// Sinking tops out at this share of the climbing speed.
	private const float SINK_SHARE = 0.6f;

	private const float LOOP_TIME = 1f;
	private const float LOOP_RADIUS = 1.5f;

	private const float HURRICANE_TIME = 2f;
	private const float HURRICANE_SPIN = 720f;
	private const float HURRICANE_TOSS = 1f;

	// After a knock she flies at half speed for this long.
	private const float HIT_SLOW_TIME = 0.5f;

	// A shot waits for its animation's end event, but never longer than this.
	private const float SHOT_TIME = 1f;

	private const float HAPPY_TIME = 1f;
	private const float DUST_SMILE_TIME = 0.3f;

	private const int SNAKE_HIT_POINTS = 15;
	private const int PANTHEA_HIT_POINTS = 30;

	public WingsController wingsController;
	public PlayerManager playerManager;
	public List<GameObject> bonesList;

	[HideInInspector]
	public bool movingUpward = false;		// set by InputManager while the screen is held
	[HideInInspector]
	public bool gameOver = false;
	[HideInInspector]
	public bool isHit = false;				// set by PlayerManager on every obstacle contact
	[HideInInspector]
	public bool blockLoop = false;			// inside a hurricane area
	[HideInInspector]
	public bool loopMode = false;
	[HideInInspector]
	public bool hurricaneMode = false;
	[HideInInspector]
	public bool playerIsCaught = false;		// held by a snake
	[HideInInspector]
	public bool endWaterShoot = true;		// set by the animation event at the end of a shot
	[HideInInspector]
	public bool endTrumptusShoot = true;

	// Height above the floor of the sky band; within depthEdge of it the wings idle.
	[HideInInspector]
	public float distanceToMax;
	public float depthEdge = 0.5f;

	private Animator _animator;
	private PlayerAnimatorController _animatorController;
	private WaterShoot _waterShoot;
	private MiaHeadController _head;
	private SoundManager _soundManager;
	private EventManager _eventManager;

	private int _hitHash = Animator.StringToHash("hit");
	private int _snakeHitHash = Animator.StringToHash("snakeHit");
	private int _waterShootHash = Animator.StringToHash("waterShoot");
	private int _trumptusShootHash = Animator.StringToHash("trumptusShoot");
	private int _loopHash = Animator.StringToHash("loop");
	private int _hurricaneHash = Animator.StringToHash("hurricane");
	private int _gameOverHash = Animator.StringToHash("gameOver");

	private float _minY;
	private float _maxY;
	private float _verticalSpeed;
	private float _slowTime;
	private bool _fogMode = false;
	private bool _endGame = false;
	private bool _lost = false;
	private bool _popupShown = false;

	private float _loopTime;
	private Vector3 _loopStart;
	private float _lastLoopEnd = -1000f;

	private float _hurricaneTime;
	private float _hurricaneStartY;

	private float _waterShotTime;
	private float _trumptusShotTime;
	private bool _trumptusAvailable = false;

	private bool _upSoundPlayed = false;
	private bool _downSoundPlayed = true;

	private bool _snakeHit = false;
	private bool _caughtByPanthea = false;

	private float _smileEnd;

	// Awake, not Start: GameplayManager disables this controller before its Start can run, and
	// other scripts call in before play begins.
	void Awake () {
		Transform body = transform.parent != null ? transform.parent : transform;
		_animator = body.GetComponent<Animator>();
		_animatorController = body.GetComponent<PlayerAnimatorController>();
		_waterShoot = body.gameObject.GetComponentInChildren<WaterShoot>();
		_head = body.gameObject.GetComponentInChildren<MiaHeadController>();

		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		_eventManager = GameObject.Find("-GameController").GetComponent<EventManager>();
		_eventManager.AddHandler(GameConst.END_GAME_EVENT, endGameHandler);
		_eventManager.AddHandler("EggDestroy", eggDestroyHandler);

		UpdateBounds();
	}

	void Start () {
		// Same rule as PlayerAnimatorController: the trumptus comes with a complete set of parts.
		DataBank dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
		if ((GameConst.levelName == "krolewna" || GameConst.levelName == "levelJ")
		    && dataBank.trumpetPartsManager.areAllTrumpetsCollected()) {
			_trumptusAvailable = true;
		}
	}

	void Update () {
		if (GameConst.GAME_PAUSE || _endGame) {
			return;
		}

		float dt = Time.deltaTime;

		// A catch's god mode lasts until endSnakeOffAnimation, past the 1 s timer of its dust loss.
		if (_snakeHit) {
			playerManager.isGodModeOn = true;
		}

		if (isHit) {
			isHit = false;
			knock();
		}

		Vector3 position = transform.position;
		if (gameOver) {
			// She drops to the floor while the losing animation plays.
			position.y -= GameConst.playerMaxSpeed * SINK_SHARE * dt;
		} else if (hurricaneMode) {
			position = updateHurricane(position, dt);
		} else if (loopMode) {
			position = updateLoop(dt);
		} else {
			position = fly(position, dt);
		}

		position.y = Mathf.Min(_maxY, Mathf.Max(_minY, position.y));
		transform.position = position;

		UpdateBounds();
	}

	#region Flight

	private Vector3 fly(Vector3 position, float dt) {
		float fog = _fogMode ? GameConst.fogModifier : 1f;

		// The world scrolls at backgroundSpeed, which is her forward speed.
		float forward = GameConst.backgroundSpeed * fog;
		if (_slowTime > 0) {
			_slowTime -= dt;
			forward *= 0.5f;
		}

		// playerSpeed is how fast she gains or loses vertical speed, playerMaxSpeed its limit.
		float target = (movingUpward && !playerIsCaught) ? GameConst.playerMaxSpeed : -GameConst.playerMaxSpeed * SINK_SHARE;
		_verticalSpeed = moveTowards(_verticalSpeed, target, GameConst.playerSpeed * dt);

		position.x += forward * dt;
		position.y += _verticalSpeed * fog * dt;

		// At the floor or the ceiling the speed against it is lost.
		if ((position.y >= _maxY && _verticalSpeed > 0) || (position.y <= _minY && _verticalSpeed < 0)) {
			_verticalSpeed = 0;
		}
		return position;
	}

	/// <summary>
	/// Refreshes the sky band (floor at GameConst.playerStartingPosition) and her height above its
	/// floor.
	/// </summary>
	public void UpdateBounds() {
		_minY = GameConst.playerStartingPosition.y;
		_maxY = MAX_HEIGHT;
		distanceToMax = transform.position.y - _minY;
	}

	private void knock() {
		stopLoop();
		_verticalSpeed = 0;
		_slowTime = HIT_SLOW_TIME;
	}

	private static float moveTowards(float current, float target, float maxDelta) {
		if (current < target) {
			return Mathf.Min(current + maxDelta, target);
		}
		return Mathf.Max(current - maxDelta, target);
	}

	#endregion

	#region Loop, hurricane, fog

	/// <summary>
	/// A double tap starts a loop, unless one ended less than GameConst.LOOP_DELAY ago or she is
	/// inside a hurricane area, caught or done.
	/// </summary>
	public void doubleClickDetection() {
		if (blockLoop || hurricaneMode || loopMode || playerIsCaught || gameOver || _endGame) {
			return;
		}
		if (Time.time - _lastLoopEnd < GameConst.LOOP_DELAY) {
			return;
		}
		loopMode = true;
		_loopTime = 0;
		_loopStart = transform.position;
		_verticalSpeed = 0;
		if (_animator != null) {
			_animator.SetTrigger(_loopHash);
		}
		_soundManager.playSfx(GameConst.SOUND_LOOP);
	}

	// One full circle above where the loop began, so she ends where she started.
	private Vector3 updateLoop(float dt) {
		_loopTime += dt;
		float share = Mathf.Min(1f, _loopTime / LOOP_TIME);
		float angle = share * 2f * Mathf.PI;

		Vector3 position = _loopStart + new Vector3(LOOP_RADIUS * Mathf.Sin(angle), LOOP_RADIUS * (1f - Mathf.Cos(angle)), 0);
		transform.eulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg);

		if (share >= 1f) {
			stopLoop();
		}
		return position;
	}

	private void stopLoop() {
		if (!loopMode) {
			return;
		}
		loopMode = false;
		_lastLoopEnd = Time.time;
		transform.eulerAngles = Vector3.zero;
	}

	/// <summary>
	/// The storm takes her: for HURRICANE_TIME it holds and spins her, and input is ignored
	/// (InputManager checks hurricaneMode).
	/// </summary>
	public void startHurricaneMode() {
		if (hurricaneMode || gameOver || _endGame) {
			return;
		}
		stopLoop();
		hurricaneMode = true;
		_hurricaneTime = 0;
		_hurricaneStartY = transform.position.y;
		movingUpward = false;
		_verticalSpeed = 0;
		if (_animator != null) {
			_animator.SetTrigger(_hurricaneHash);
		}
		_soundManager.playSfx(GameConst.SOUND_HURRICANE);
	}

	// She makes no headway and is tossed up and down twice while spinning.
	private Vector3 updateHurricane(Vector3 position, float dt) {
		_hurricaneTime += dt;
		position.y = _hurricaneStartY + HURRICANE_TOSS * Mathf.Sin(_hurricaneTime * 4f * Mathf.PI / HURRICANE_TIME);
		transform.eulerAngles = new Vector3(0, 0, _hurricaneTime * HURRICANE_SPIN);

		if (_hurricaneTime >= HURRICANE_TIME) {
			hurricaneMode = false;
			transform.eulerAngles = Vector3.zero;
		}
		return position;
	}

	// In fog she flies and climbs at GameConst.fogModifier of her speed.
	public void startFogMode() {
		_fogMode = true;
	}

	public void stopFogMode() {
		_fogMode = false;
	}

	#endregion

	#region Snake catch

	/// <summary>
	/// A snake (from a Munculus, its bullet or the queen) holds her: she cannot fly until the
	/// animation events playerIsCaughtFinish and resetSnakeHitProperties let her go. The snake
	/// squeezes dust out of her, twice as much when it is Panthea's.
	/// </summary>
	public void startSnakeHitAnimation(bool pantheaHit) {
		if (gameOver || _endGame) {
			return;
		}
		stopLoop();
		playerIsCaught = true;
		_snakeHit = true;
		_caughtByPanthea = pantheaHit;
		movingUpward = false;
		_verticalSpeed = 0;

		if (_animator != null) {
			_animator.SetTrigger(_snakeHitHash);
		}
		_soundManager.playSfx(SoundNameConst.MIA_GETTING_CAUGHT_BY_SNAKE);

		// The loss shows above her, clear of the snake.
		playerManager.currentScore = playerManager.normalScoreLabel;
		playerManager.currentScore.transform.localPosition = playerManager.scoreTextSnakeHit;
		playerManager.updatePlayerScore(pantheaHit ? -PANTHEA_HIT_POINTS : -SNAKE_HIT_POINTS);
	}

	// Animation event: the snake lets go and she can fly again.
	public void playerIsCaughtFinish() {
		playerIsCaught = false;
	}

	// Animation event: the snake-off animation is over.
	public void resetSnakeHitProperties() {
		playerIsCaught = false;
		_snakeHit = false;
		_caughtByPanthea = false;
		playerManager.normalScoreLabel.transform.localPosition = playerManager.scoreTextPosNormal;
	}

	#endregion

	#region Shots

	/// <summary>
	/// Water at GameConst.currentOpponent (or straight ahead with FIRE_ON_TAP), one shot at a time.
	/// </summary>
	public void waterShootStart() {
		if (startShot(ref endWaterShoot, ref _waterShotTime, _waterShootHash)) {
			_waterShoot.shoot();
			_soundManager.playSfx(SoundNameConst.SHOOTING_WATERGRARES);
		}
	}

	/// <summary>
	/// The trumptus at GameConst.currentOpponent, once she carries it (setTrumptusAvailable).
	/// </summary>
	public void shootTrumprusStart() {
		if (_trumptusAvailable && startShot(ref endTrumptusShoot, ref _trumptusShotTime, _trumptusShootHash)) {
			_waterShoot.trumptusShoot();
			_soundManager.playSfx(SoundNameConst.SHOOT_TRUMPTUS);
		}
	}

	// A shot waits for the last one's end event, or SHOT_TIME.
	private bool startShot(ref bool shotEnded, ref float shotTime, int triggerHash) {
		if (!canShoot() || _waterShoot == null) {
			return false;
		}
		if (!shotEnded && Time.time - shotTime < SHOT_TIME) {
			return false;
		}
		if (!GameConst.FIRE_ON_TAP && GameConst.currentOpponent == null) {
			return false;
		}
		shotEnded = false;
		shotTime = Time.time;
		if (_animator != null) {
			_animator.SetTrigger(triggerHash);
		}
		return true;
	}

	/// <summary>
	/// All trumpet parts are in (levelJ): she now carries the trumptus.
	/// </summary>
	public void setTrumptusAvailable() {
		_trumptusAvailable = true;
		if (_animatorController != null && _animatorController.trumptus != null) {
			_animatorController.trumptus.SetActive(true);
		}
	}

	private bool canShoot() {
		return !playerIsCaught && !gameOver && !_endGame && !hurricaneMode;
	}

	#endregion

	#region Reactions

	/// <summary>
	/// Hit animation of the obstacle's collision group ("0".."6"); PlayerManager's isHit does the
	/// knock.
	/// </summary>
	public void hitObject(string trigger) {
		if (gameOver || _animator == null) {
			return;
		}
		_animator.SetTrigger(Animator.StringToHash(trigger));
	}

	public void CollisionWithShootingStar() {
		knock();
		if (_animator != null) {
			_animator.SetTrigger(_hitHash);
		}
		_soundManager.playSfx(GameConst.SOUND_HIT_OBSTACLE_PREFIX + (int)ObstacleController.CollisionGroup.SHOOTING_STAR);
	}

	/// <summary>
	/// munculus: true for a Munculus, false for a wild dragon.
	/// </summary>
	public void CollisionWithMunculus(bool munculus) {
		knock();
		if (_animator != null) {
			_animator.SetTrigger(_hitHash);
		}
		_soundManager.playSfx(munculus ? SoundNameConst.MIA_FLYING_INTO_MUNCHS : SoundNameConst.MIA_FLYING_INTO_DRAGON);
	}

	public void CollisionWithDragonEgg() {
		knock();
		int group = (int)ObstacleController.CollisionGroup.DRAGON_EGG;
		hitObject(group.ToString());
		_soundManager.playSfx(GameConst.SOUND_HIT_OBSTACLE_PREFIX + group);
	}

	// A short smile for a single dust or an apple.
	public void CollectDustMia() {
		smile(DUST_SMILE_TIME);
	}

	// A longer smile for a finished dust group, a tear, a butterfly, a star or a rainbow.
	public void HappyMia() {
		smile(HAPPY_TIME);
	}

	public void collectTrumptus() {
		HappyMia();
		_soundManager.playSfx(SoundNameConst.COLLECTING_TRUMPTUS_PART);
	}

	private void smile(float time) {
		if (_head == null) {
			return;
		}
		_head.showHappyHead();
		// A shorter smile never cuts a longer one short.
		if (Time.time + time > _smileEnd) {
			_smileEnd = Time.time + time;
			CancelInvoke("endSmile");
			Invoke("endSmile", time);
		}
	}

	private void endSmile() {
		if (_head != null) {
			_head.hideHappyHead();
		}
	}

	// Once per climb, after InputManager's 0.13 s hold.
	public void miaUpSound() {
		if (_upSoundPlayed || gameOver) {
			return;
		}
		_upSoundPlayed = true;
		_downSoundPlayed = false;
		_soundManager.playSfx(GameConst.SOUND_WINGS_UP);
	}

	// Once per sink, 0.25 s after the climb ends.
	public void miaDownSound() {
		if (_downSoundPlayed || gameOver) {
			return;
		}
		_downSoundPlayed = true;
		_upSoundPlayed = false;
		_soundManager.playSfx(GameConst.SOUND_WINGS_DOWN);
	}

	#endregion

	#region Level end and game over

	/// <summary>
	/// True once the level-end event came; PlayerEndGameManager flies her from then on.
	/// </summary>
	public bool EndGame() {
		return _endGame;
	}

	private void endGameHandler(IEvent evt) {
		_endGame = true;
		stopFlying();
	}

	// PlayerManager sends "EggDestroy" when her dust reaches zero.
	private void eggDestroyHandler(IEvent evt) {
		if (_lost) {
			return;
		}
		_lost = true;
		gameOver = true;

		if (GameConst.levelName == "levelJ" && _snakeHit && _caughtByPanthea) {
			GameConst.GameOverPantheaHit = true;
		}

		stopFlying();

		// Its animation event showGameOverPopup brings up the popup.
		if (_animator != null) {
			_animator.SetTrigger(_gameOverHash);
		}
	}

	private void stopFlying() {
		stopLoop();
		hurricaneMode = false;
		movingUpward = false;
		_fogMode = false;
		transform.eulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Shows the scene's game-over popup after delay seconds; BasePopup initialises it when it
	/// becomes active.
	/// </summary>
	public void showGameOverPopupWithDelay(float delay) {
		if (_popupShown) {
			return;
		}
		_popupShown = true;
		StartCoroutine(showGameOverPopup(delay));
	}

	private IEnumerator showGameOverPopup(float delay) {
		yield return new WaitForSeconds(delay);

		// The popup waits inactive under the UI camera, where GameObject.Find cannot see it.
		GameOverPopup[] popups = GameObject.Find("UIGameCamera").GetComponentsInChildren<GameOverPopup>(true);
		if (popups.Length == 0) {
			Debug.LogWarning("PlayerController: no GameOverPopup in the scene");
		} else {
			popups[0].gameObject.SetActive(true);
		}
	}

	void OnDestroy () {
		CancelInvoke("endSmile");
		if (_eventManager) {
			_eventManager.RemoveHandler(GameConst.END_GAME_EVENT, endGameHandler);
			_eventManager.RemoveHandler("EggDestroy", eggDestroyHandler);
			_eventManager = null;
		}
	}

	#endregion
}
