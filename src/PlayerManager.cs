/*
 * Handles the player object's trigger contacts and keeps its dust score, which also serves as its
 * life total. OnTriggerEnter2D sorts each contact by tag. Dust and boost pickups add points after
 * the boost manager adjusts them. Obstacles, enemies and bullets cost points or start hit
 * animations, unless god mode, obstacle proofing or a shield (flags set by the boost classes)
 * absorbs them. Every score change is shown briefly on a label and sent out as a DustEvent.
 * Reaching zero ends play with an EggDestroy event and makes later contacts ignored. Start must
 * run first to resolve the managers.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {

	public GameObject dustController;
	public GameObject heartController;
	public GameObject heartAnimation;

	public TrumptusCounter _trumptusCounter;
	public BoostsGameManager _boostManager;
	public HudX2 hudX2;

	private HUDHearts _hudHearts;
	private HeartAnimationController _heartAnimationController;
	
	public int score = 0;			// how many dust mia has collected
	[HideInInspector]
	public bool isGodModeOn = false;	// after egg has been hit, player has god mode for some time
	[HideInInspector]
	public bool isObstackleProff = false; // player won't die anymore when hitting obstacles (moles, tools)
	[HideInInspector]
	public bool isShieldOn = false; 	// when player is immortal (source: snakes boost)

	public PlayerController _playerController;
	private SoundManager _soundManager;
	private EventManager _eventManager;
	private PoolManager _poolManager;
	
	private bool _collisionIgnor = false;	// if player has collected last dust, this shall be set to true to ignore any other collision possibility
	
	private int _currentScore;
	
	/// <summary>
	/// The label that showCurrentScore writes into; it is reset to normalScoreLabel on obstacle and
	/// dust hits.
	/// </summary>
	[HideInInspector]
	public GameObject currentScore;
	public GameObject normalScoreLabel;
	public GameObject specialScoreLabel;
	
	[HideInInspector]
	public Vector3 scoreTextPosNormal= new Vector3 (1f, -0.5f, 0.55f);
	[HideInInspector]
	public Vector3 scoreTextSnakeHit = new Vector3 (1f, 0.5f, 0.55f);
	
	/// <summary>
	/// Finds the sound manager and event manager by object name, so scenes need objects named
	/// SoundManager and -GameController.
	/// </summary>
	void Start(){
		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		_eventManager = GameObject.Find("-GameController").GetComponent<EventManager>();
		_poolManager = PoolManager.Instance;
		currentScore = normalScoreLabel;
		_hudHearts = heartController.GetComponent<HUDHearts>();
		_heartAnimationController = heartAnimation.GetComponent<HeartAnimationController>();
	}

	void leaveHutticaneArea(){
		_playerController.blockLoop = false;
	}

	/// <summary>
	/// A shield turns a water or star hit into a sound only, using the apple variant while the
	/// apple bonus is running. Without a shield, the hit costs 15 points through updatePlayerScore,
	/// which also starts timed god mode or ends the game. This happens only if the player is not
	/// caught and not already in god mode.
	/// </summary>
	public void waterParticlesHit(){

		if(isShieldOn){
			if(AppleBoost.IS_ON){
				_soundManager.playSfx(SoundNameConst.BOOST_HIT_OBJECT_WO_POINTS_APPLE);
			}else{
				_soundManager.playSfx(GameConst.SOUND_HIT_OBSTACKLE_SHIELD);
			}
		}else{		
			//hit by flying star or water-cannonkill		
			if(!_playerController.playerIsCaught && !isGodModeOn){			
				_playerController.CollisionWithShootingStar();
				updatePlayerScore(-15);
			}
		}
	
	}	
	
	// COLLISIONS AND TRIGGERS
	void OnTriggerEnter2D(Collider2D collider){		 
		 
		// Hurricane start and end are handled before the _collisionIgnor check, so loop blocking
		// still follows the player after the game has ended.
		if(collider.tag.Equals("HurricaneStart")){
			_playerController.blockLoop = true;
		}else if(collider.tag.Equals("HurricaneEnd")){
			_playerController.blockLoop = false;
		}
		
		if(_collisionIgnor){  // if dust has been removed earlier or EggDestroy animation has already begun, ignore any future collision events
			return;			
		}
		
		if(collider.tag.Equals("Obstacle") && !isGodModeOn ){

			// Obstacle proofing or a shield cancels the point loss; the obstacle's isHit flag
			// makes the shield sound play once per obstacle.
			if(isObstackleProff || isShieldOn){
				if(!collider.GetComponent<ObstacleController>().isHit){
					collider.GetComponent<ObstacleController>().isHit = true;
					if(AppleBoost.IS_ON){
						_soundManager.playSfx(SoundNameConst.BOOST_HIT_OBJECT_WO_POINTS_APPLE);
					}else{
						_soundManager.playSfx(GameConst.SOUND_HIT_OBSTACKLE_SHIELD);
					}
				}
				return;
			}

			currentScore = normalScoreLabel;
			
			bool isHit = collider.GetComponent<ObstacleController>().isHit;
			// The player is flagged hit on every contact, but only an obstacle not already hit
			// costs points.
			_playerController.isHit = true;			
			
			if (!isHit) {
				collider.GetComponent<ObstacleController>().HitObject(true); //true: no random, always first particle
				showCurrentScore(score, -10);
				_playerController.hitObject(collider.GetComponent<ObstacleController>().hitAnimationTriger);
				// The label always shows -10 while the score is clamped at zero; for example, a
				// score of 7 drops to 0 and ends the game below.
				score = Mathf.Max(0, score-10);
				
				// dust changed - Listened by DustController and DustbottleController
				_eventManager.DispatchEvent(new DustEvent(score));
				
				// Zero dust ends play: removing the Rigidbody2D stops physics contact, and
				// _collisionIgnor makes every later trigger return early. Otherwise the player
				// gets timed god mode.
				if(score == 0){
					Destroy(this.gameObject.GetComponent<Rigidbody2D>());
					_soundManager.stopAllSfxByName(GameConst.SOUND_WINGS);
					_playerController.stopFogMode();
					_playerController.gameOver = true;	
					_collisionIgnor = true;
					heartAnimation.SetActive(false);
					heartAnimation.SetActive(false);
					
					_eventManager.DispatchEvent(new EggDestroy());					
				}else{
					StartCoroutine(setGodMode(GameConst.GOD_MODE_TIME_AFTER_HITTING_OBSTACKLE));
				}				
			}
		
		}else if(collider.tag.Equals(GameConst.DUST_TAG) && !collider.GetComponent<DustController>().Collect){
			
			specialScoreLabel.SetActive(false);
			currentScore = normalScoreLabel;

			int dustGroup = collider.GetComponent<DustController>().dustGroup;
			bool isLastDustInGroup = false;

			// Group 0 means the dust belongs to no group. Otherwise the group's remaining count
			// drops, and the dust that empties it is the last one.
			if(dustGroup != 0){
				_poolManager.dustGroupCount[dustGroup]--;
				if(_poolManager.dustGroupCount[dustGroup] == 0){
					isLastDustInGroup = true;
				}
			}
			int scorePoints = 1;

				if(isLastDustInGroup){
					hudX2.animate();

					collider.GetComponent<DustController>().CollectDust(true); // true - last dust in a group
					// The last dust in a group is worth the group's full size. In a group of 5,
					// the first four give 1 point each and the last gives 5, 9 in all before
					// boosts.
					scorePoints = _poolManager.dustGroupCountAll[dustGroup]; // get group size as points
					_playerController.HappyMia();
					_soundManager.playSfx(GameConst.SOUND_COLLECT_DUST, 1.0f); // collect normal dust noise 
					_soundManager.playSfx(GameConst.SOUND_COLLECT_DUST_GROUP, 1.0f); // met the last dust in group: extra sound!
					_soundManager.playSfx(GameConst.SOUND_COLLECT_LAST_DUST_VERBAL, 1.0f); // extra verbal message for completed dust group
				}else{
						collider.GetComponent<DustController>().CollectDust(false); // true: order to destroy dust-object with animation
						_playerController.CollectDustMia();
						if(dustGroup == 0){
							_soundManager.playSfx(GameConst.SOUND_COLLECT_DUST, 0.6f); // low-volume: random collect dust noise when not in group
						}else{
							_soundManager.playSfx(GameConst.SOUND_COLLECT_DUST, 1.0f); // regular collect dust noise shall be played when collecting from group
						}

				}

			// The boost manager's return value replaces the points, so boosts decide the final
			// amount; AppleBoost.boostItemHit, for one, returns dust points unchanged only while
			// its credits last.
			scorePoints = _boostManager.boostItemHit(collider.gameObject, scorePoints);

			// NORMAL POINTS COLLECTED...
			
			showCurrentScore(score, scorePoints);
			score = score + scorePoints;
			
			// dust changed - Listened by DustController and DustbottleController in UI
			_eventManager.DispatchEvent(new DustEvent(score)); 
			
		
		}else if(collider.tag.Equals("Munculus") && !isGodModeOn && MunculusController.SLOWER_MUNCULUS_SHOOTS <= 0){

			if(isShieldOn){
				if(!collider.GetComponent<MoveObstacleController>().isHit){
					collider.GetComponent<MoveObstacleController>().isHit = true;
					_soundManager.playSfx(GameConst.SOUND_HIT_MUNCH_SHIELD);
				}
				return;
			}

			if(_playerController.playerIsCaught){
				return;
			}

			// A first touch only plays the hit animation and turns god mode on. Touching one whose
			// isHit is set costs 30 points when it carries a PantheaController and 15 otherwise.
			if(collider.GetComponent<MoveObstacleController>().isHit){
				if(collider.GetComponent<PantheaController>() != null){
					updatePlayerScore(-30);
				}else{
					updatePlayerScore(-15);
				}
				_playerController.CollisionWithMunculus(true);
			}else{
				if(collider.GetComponent<PantheaController>() != null){
					_playerController.startSnakeHitAnimation(true);
					_soundManager.playSfx(SoundNameConst.MIA_FLYING_INTO_QUEEN);
				}else{
					_playerController.startSnakeHitAnimation(false);
				}
				isGodModeOn = true;
			}				
			
		}else if(collider.tag.Equals("WildDragon") && !isGodModeOn){
			if(isShieldOn){
				if(!collider.GetComponent<MoveObstacleController>().isHit){
					collider.GetComponent<MoveObstacleController>().isHit = true;
					_soundManager.playSfx(GameConst.SOUND_HIT_MUNCH_SHIELD);
				}
				return;
			}

			_playerController.CollisionWithMunculus(false);
			updatePlayerScore(-15);
			
		}else if(collider.tag.Equals(GameConst.HURRICANE_TAG)){ // THIS IS THE FIRST HURRICAN TRIGGER - STARTS EFFECT AND CLOUD WALL
			// Turning off isTrigger makes the collider solid, so this start trigger fires once and
			// then acts as a wall.
			collider.GetComponent<BoxCollider2D>().isTrigger = false;
			_playerController.startHurricaneMode();
		}else if(collider.tag.Equals(GameConst.END_GAME_TAG)){ // all kills are bebind the player - mia reached the end line!!!
			// Reaching the end line disables that collider and removes the player's Rigidbody2D
			// before announcing the end of the game.
			collider.collider2D.enabled = false;
			Destroy(this.gameObject.GetComponent<Rigidbody2D>());			
			
			_eventManager.DispatchEvent(new EndGameEvent());
		}else if(collider.tag.Equals(GameConst.HEART_BLACK_TAG)){
			// Each heart colour is counted on the HUD and handed, with the collected object, to
			// the animation controller.
			_playerController.HappyMia();
			_hudHearts.addBlack();
			_heartAnimationController.addBlack(collider.gameObject);
			_soundManager.playSfx(GameConst.SOUND_COLLECT_TEAR);
		}else if(collider.tag.Equals(GameConst.HEARTS_BLUE_TAG)){
			_playerController.HappyMia();
			_hudHearts.addBlue();
			_heartAnimationController.addBlue(collider.gameObject);
			_soundManager.playSfx(GameConst.SOUND_COLLECT_TEAR);
		}else if(collider.tag.Equals(GameConst.HEARTS_RED_TAG)){
			_playerController.HappyMia();
			_hudHearts.addRed();
			_heartAnimationController.addRed(collider.gameObject);
			_soundManager.playSfx(GameConst.SOUND_COLLECT_TEAR);
		}else if(collider.tag.Equals(GameConst.HEARTS_YELLOW_TAG)){
			_playerController.HappyMia();
			_hudHearts.addYellow();
			_heartAnimationController.addYellow(collider.gameObject);
			_soundManager.playSfx(GameConst.SOUND_COLLECT_TEAR);
		}else if(collider.tag.Equals(GameConst.TRUMPTUS_TAG)){	
			_trumptusCounter.trumptusCollected(collider.gameObject);	
			_playerController.collectTrumptus();
		}else if(collider.tag.Equals("EnemyBullet") && !isGodModeOn && !collider.gameObject.GetComponent<SnakeBullet>().isSlower()){
			if(!_playerController.playerIsCaught){

				if(isShieldOn){
					_soundManager.playSfx(GameConst.SOUND_HIT_MUNCH_SHIELD);
					Destroy(collider.gameObject);
					return;
				}
				_playerController.startSnakeHitAnimation(collider.GetComponent<SnakeBullet>().phanteaBullet);
				isGodModeOn = true;
				Destroy(collider.gameObject);
			}
		}else	
		if(collider.tag.Equals("FogStart")){
			// A shield keeps fog mode from starting, though FogEnd still stops it.
			if(!isShieldOn){
				_playerController.startFogMode();
			}
			
		}else if(collider.tag.Equals("FogEnd")){
			_playerController.stopFogMode();
		}else if(collider.tag.Equals(GameConst.SHOOTING_STAR_TAG)){
			if(isShieldOn){
				_soundManager.playSfx(GameConst.SOUND_HIT_OBSTACKLE_SHIELD);
			}else{
				_playerController.CollisionWithShootingStar();
			}
		}else if(collider.tag.Equals(GameConst.WATER_CANNON_TAG)){
			collider.gameObject.GetComponent<WaterCanonController>().StartShootAnimation();
		}else if(collider.tag.Equals(GameConst.APPLE_TAG)){
			// Apples give no points here; the boost manager's return value is discarded.
			_boostManager.boostItemHit(collider.gameObject, 0);
			_playerController.CollectDustMia();
			_soundManager.playSfx(GameConst.SOUND_COLLECT_APPLE);

		}else if(collider.tag.Equals(GameConst.BUTTERFLY_TAG) || collider.tag.Equals(GameConst.STAR_TAG) || collider.tag.Equals(GameConst.X2_RAINBOW_TAG)){

			// Butterfly, star and rainbow points come entirely from the boost manager, starting
			// from 0.
			int scorePoints = _boostManager.boostItemHit(collider.gameObject, 0);
			
			showCurrentScore(score, scorePoints);
			_playerController.HappyMia();
			
			if(collider.tag.Equals(GameConst.BUTTERFLY_TAG)){
				_soundManager.playSfx(GameConst.SOUND_COLLECT_BUTTERFLY);
			}else if(collider.tag.Equals(GameConst.STAR_TAG)){
				_soundManager.playSfx(GameConst.SOUND_COLLECT_STAR);
			}else if(collider.tag.Equals(GameConst.X2_RAINBOW_TAG)){
				_soundManager.playSfx(GameConst.SOUND_COLLECT_X2);
			}
			
			score = score + scorePoints;
			
			// dust changed - Listened by DustController and DustbottleController
			_eventManager.DispatchEvent(new DustEvent(score));			
		}
		
	}
	

	private IEnumerator setGodMode(float waitTime) {
		_soundManager.playSfx(GameConst.SOUND_COLLECT_DUST);
		isGodModeOn = true;
		yield return new WaitForSeconds(waitTime);
		isGodModeOn = false;
	}


	/// <summary>
	/// Applies a score change clamped at zero: for example, 10 with -15 becomes 0 and triggers the
	/// same game-over steps as an obstacle hit. Any nonzero result, even after a gain, starts timed
	/// god mode.
	/// </summary>
	public void updatePlayerScore(int value){
	
		showCurrentScore(score, value);
		score = Mathf.Max(0, score + value);
		
		// dust changed - Listened by DustController and DustbottleController
		_eventManager.DispatchEvent(new DustEvent(score));
		
		if(score == 0){
			Destroy(this.gameObject.GetComponent<Rigidbody2D>());
			_soundManager.stopAllSfxByName(GameConst.SOUND_WINGS);
			_playerController.stopFogMode();
			_playerController.gameOver = true;	
			_collisionIgnor = true;
			heartAnimation.SetActive(false);
			heartAnimation.SetActive(false);
			_eventManager.DispatchEvent(new EggDestroy());					
		}else{
			StartCoroutine(setGodMode(GameConst.GOD_MODE_TIME_AFTER_HITTING_OBSTACKLE));				
		}			
	}
	
	/// <summary>
	/// Only positive bonuses get a plus sign, since negative numbers carry their own minus. +5
	/// shows green, while -10 and 0 show red and play the dust-loss sound. The label and its first
	/// child both get the text, only the child is recoloured, and the label hides after 0.3
	/// seconds.
	/// </summary>
	public void showCurrentScore(int score, int bonus){
		
		string sign = (bonus > 0)?"+":string.Empty;
		currentScore.GetComponent<TextMesh>().text = sign + bonus.ToString();
		currentScore.transform.GetChild(0).GetComponent<TextMesh>().text = sign + bonus.ToString();
		
		if(bonus > 0){	
			currentScore.transform.GetChild(0).GetComponent<TextMesh>().color = Color.green;
		}else{
			currentScore.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
			_soundManager.playSfx(SoundNameConst.LOOS_DUST);
		}
		currentScore.SetActive(true);
		Invoke("hideScore", 0.3f);
	}
	
	private void hideScore(){
		currentScore.SetActive(false);
	}
	
	void OnDestroy () {
		CancelInvoke("hideScore");
		if(_eventManager){
			_eventManager = null;
		}
	}
}
