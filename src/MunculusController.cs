/*
 * Drives a flying enemy that drifts left, arms itself when the base class activates it, bobs with
 * a randomly re-picked direction and throws snake bullets, and that a player bullet knocks away
 * for five points. Update reads flags set by activateObstacl, repeatShoot, OnTriggerEnter2D and
 * setObjectState, so together these form its state machine: showElements re-arms an instance taken
 * from the pool, and hideElements clears it on return.
 */
using UnityEngine;

public class MunculusController : MoveObstacleController {

	/// <summary>
	/// Shared by all instances and decremented on every shot. While above zero, shots use the slow
	/// speed, so setting it to 2 slows the next two snakes from any enemy.
	/// </summary>
	public static int SLOWER_MUNCULUS_SHOOTS = 0;

	private float shootDelay = .02f;
	
	private int _shootCount;

	private int hitHashCode = Animator.StringToHash("hit");
	private int attackHashCode = Animator.StringToHash("attack");
	private int prepareAttackHashCode = Animator.StringToHash("prepareAttack");
	private int resetHashCode = Animator.StringToHash("reset");

	public Transform spawnPoint;
	public Transform bullet;
	public ParticleSystem hitParticle;
	public ParticleSystem starsParticle;

	private bool _prepareAttack;
	private bool _canShoot;
	public GameObject currentScore;

	public override void Start(){
		
		if (activeObstacle && _animator != null) {
			_animator.enabled = true;
		}

		_start = true;

		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameConst.GAME_PAUSE || !_start || _playerController == null) {
			return;
		}

		// A hit enemy only slides left at 4.5 units per second, skipping drift, bobbing and
		// shooting.
		if (isHit) {
			transform.position -= new Vector3(4.5f * Time.smoothDeltaTime, 0,0);
			return;
		}

		if (moveObstacle) {
			transform.position -= new Vector3(2f * Time.smoothDeltaTime, 0,0);
		}

		if (activeObstacle) {

			moveUpDownMunculus();

			// startShootAnimation clears _canShoot, so this passes once per registerTime set by
			// activateObstacl or repeatShoot.
			if (Time.time - registerTime > shootDelay && _canShoot && _prepareAttack) {

				startShootAnimation();

			}
		}
	}

	void hitMunculus() {
		// _isActive is set only by showElements and cleared here, so the score is given once per
		// spawn.
		if (!_isActive) {
			return;
		}

		_soundManager.playSfx(SoundNameConst.MUNCHS_SHRINKS);

		_isActive = false;
		
		_animator.SetTrigger(hitHashCode);
		
		hitParticle.Emit (40);
		starsParticle.Emit (140);
		
		showCurrentScore (5);

		_playerController.playerManager.updatePlayerScore (5);
		_soundManager.playSfx (GameConst.SOUND_COLLECT_DUST);
	}

	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag == "Bullet") {
			isHit = true;
			hitMunculus();
			Destroy(collider.gameObject);
		}
	}

	protected override void activateObstacl () {
		base.activateObstacl ();

		// From 0.5 s on, the bob direction is re-picked at random every 2 seconds until
		// hideElements cancels it.
		InvokeRepeating("changeMoveDirection", .5f, 2f);

		print ("active obstacle");

		if (_soundManager != null) {
			_soundManager.playSfx(SoundNameConst.DRAGONS_FLYING);
		}

		if (_animator != null) {
			_animator.SetTrigger (prepareAttackHashCode);
		}

		_prepareAttack = true;
		_canShoot = true;

		registerTime = Time.time;
	}

	private void changeMoveDirection() {
		_moveUp = randomBoolean();
	}

	bool randomBoolean() {
		return Random.Range (0,2) == 1;
	}

	public void repeatShoot() {
		
		if (isHit) {
			return;
		}
		
		// shootSnake counts shots, so after its second call this stops re-arming.
		if (_shootCount > 1) {
			return;
		}
		
		_animator.SetTrigger (prepareAttackHashCode);
		_canShoot = _prepareAttack = true;
		
		registerTime = Time.time;
	}
	
	public void hitAnimationFinish() {
		isHit = true;
	}
	
	public void shootSnake () {
		
		_shootCount++;
		
		GameObject snake = (GameObject)Instantiate (bullet.gameObject, spawnPoint.transform.position, Quaternion.identity);
		
		snake.transform.position = spawnPoint.transform.position;
		snake.transform.rotation = Quaternion.identity;

		float speed = SnakeBullet.SHOOT_SPEED;
		// The comparison uses the old value, then the shared counter is lowered even when it is
		// already zero or below.
		if (SLOWER_MUNCULUS_SHOOTS-- > 0) {
			speed = SnakeBullet.SLOW_SHOOT_SPEED;
		}

		snake.GetComponent<SnakeBullet> ().Shoot (speed);

		_soundManager.playSfx(SoundNameConst.FLYING_MUNCHS_THOWING_SNAKES);
	}
	
	private void startShootAnimation () {
		_canShoot = false;
	}

	protected override void setObjectState(bool state) {
		base.setObjectState (state);

		if (state) {
			showElements();
		} else {
			hideElements();
		}
	}
	
	private void hideElements () {
		if (_soundManager != null) {
			_soundManager.stopSfx(SoundNameConst.DRAGONS_FLYING);
		}
		
		// Resets only an enemy that was activated; otherwise the flags stay as they were.
		if (_animator != null && activeObstacle) {
			
			moveObstacle = false;
			activeObstacle = false;
			_prepareAttack = false;
			_canShoot = false;
			_isActive = false;
			isHit = false;
			_animator.enabled = false;
			CancelInvoke("changeMoveDirection");
		}
	}
	
	private void showElements () {
		if (_animator != null && !_isActive) {
			_shootCount = 0;
			// A hit taken before the enemy was activated is cleared here, as hideElements skips it.
			isHit = false;
			_isActive = true;
			moveObstacle = true;
			_animator.enabled = true;
			_animator.Play("MulculusFlying");
		}
	}


	public void showCurrentScore (int score) {
		
		// Zero gets no sign and goes red with the loss sound; a negative score keeps the minus
		// from ToString.
		string sighn = (score > 0) ? "+" : string.Empty;
		
		currentScore.GetComponent<TextMesh>().text = sighn + score.ToString();
		
		currentScore.transform.GetChild(0).GetComponent<TextMesh>().text = sighn + score.ToString();
		
		if (score > 0) {
			currentScore.transform.GetChild(0).GetComponent<TextMesh>().color = Color.green;
		} else {
			currentScore.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
			_soundManager.playSfx(SoundNameConst.LOOS_DUST);
		}
		
		currentScore.SetActive (true);
		
		// Each call schedules its own hide after 0.3 s.
		Invoke ("hideScore", .3f);
	}
	
	private void hideScore () {
		currentScore.SetActive (false);
	}
	
}
