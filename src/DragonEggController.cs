/*
 * Controls a dragon egg that stays hidden and kinematic at y = -6 until its box trigger meets an
 * "EggActivator" collider. After that it becomes a physics body that runs beside the player and
 * hops at random intervals. After a random 5–10 s delay it chases the player and leaps when close,
 * then slows, falls back and starts the cycle again. If it touches the player, it flees at high
 * speed until it has passed more than 8 "ObstacleBack" triggers, then hides and waits for the
 * player to pull ahead before popping out again. Update decides the modes and FixedUpdate sets the
 * velocity from them.
 */
using UnityEngine;
using System.Collections;

public class DragonEggController : MonoBehaviour
{
    private PlayerController _playerController;
    private Transform endPointTransform;

    private string defaultSortingLayer = "hiddeLayer";
    private string normalSortingLayer = "Egg";

    private float normalMoveSpeed = 4.0f;
    /// <summary>
    /// How far, in x, the player should be ahead of the egg during normal running.
    /// </summary>
    private float offsetToPlayer = 3.45f;
    /// <summary>
    /// Gap in x at or below which a chasing egg leaps.
    /// </summary>
    private float offsetInAttackMode = 0.7f;

    /// <summary>
    /// Added to normalMoveSpeed and changed a little on each physics step. It is reset or
    /// sign-flipped when modes change.
    /// </summary>
    private float speedMultiplier;

    private bool _playerLoopMode;
    private bool _playerEndGame;
    private GameObject _player;

    private bool eggAttackMode = false;
    private bool startAttack = false;
    private bool reductionSpeed = false;
    private float activeRegisterTime;
    private float attackDelay;
    private bool activeEggMode;
    private bool prepareToAttack = false;

    private bool activeEggInGame;

    private float jumpRegisterTime;
    private float timeToNextJump;
    private bool canJump;

    private bool findHidingPlace = false;
    private bool hideEgg = false;

    private bool _hitPlayer;

    private CircleCollider2D eggCollider;
    private BoxCollider2D activatorCollider;
    private SpriteRenderer _renderer;
    private bool _endGame;
    private EventManager _eventManager;
    /// <summary>
    /// Counts ObstacleBack triggers while fleeing and is reset on each contact with the player.
    /// </summary>
    private int countCollisionBackObstacle; 

    // Use this for initialization
    void Start()
    {
        // The object named "part" is used as the player, both for its controller and for its x
        // position.
        _player = GameObject.Find("part");
        _playerController = _player.GetComponent<PlayerController>();

        eggCollider = gameObject.GetComponent<CircleCollider2D>();
        activatorCollider = gameObject.GetComponent<BoxCollider2D>();
        rigidbody2D.isKinematic = true;
        transform.position = new Vector3(transform.position.x, -6, 0);
        // The egg starts non-solid, and only the box activator can detect the trigger that wakes
        // it.
        eggCollider.enabled = false;
        activatorCollider.enabled = true;
        _renderer = gameObject.GetComponentInChildren<SpriteRenderer>();
        _renderer.sortingLayerName = defaultSortingLayer;
        _eventManager = GameObject.Find("-GameController").GetComponent<EventManager>();

        GameObject endPoint = GameObject.Find("EndLevel");
        endPointTransform = endPoint != null ? endPoint.transform : null;
        if (endPointTransform == null) _eventManager.AddHandler("EggDestroy", endGameHandler);
    }

    
   protected void endGameHandler(IEvent evt){
    }

    /// <summary>
    /// Swaps to the circle collider for physics and turns off the activator, so waking happens
    /// once. It then starts both the attack timer and the hop timer.
    /// </summary>
    void activeEggInGameHandler(){
        activeEggInGame = true;
        eggCollider.enabled = true;
        activatorCollider.enabled = false;
        rigidbody2D.isKinematic = false;
        _renderer.sortingLayerName = normalSortingLayer;
        activeEgg();
        activeIdleJump();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (GameConst.GAME_PAUSE || !activeEggInGame)
            return;
        if (hideEgg){
            if (!_playerEndGame)
                waitingForPlayer();
        } else {
            // Cached here for FixedUpdate, which stops the horizontal run while the player is in
            // loop mode.
            _playerLoopMode = _playerController.loopMode;
            if (activeEggMode){
                // Once attackDelay has passed, the egg switches to chasing. activeEggMode becomes
                // false, so idle hops stop until the attack ends.
                if (Time.time - activeRegisterTime > attackDelay && !prepareToAttack){
                    prepareEggToAttack();
                }
                // addRandomYImpuls resets jumpRegisterTime, so hops repeat at the same
                // timeToNextJump until activeIdleJump picks a new interval.
                if (Time.time - jumpRegisterTime > timeToNextJump && canJump){
                    addRandomYImpuls();
                }
            }
            // Within 22 units of the end point's x, end-game mode begins: FixedUpdate then
            // accelerates steadily and hops come faster.
            if (transform.position.x + 22f > endPointTransform.position.x && !_endGame){
                _endGame = true;
            }
        }
    }

    void FixedUpdate(){
        if (hideEgg || GameConst.GAME_PAUSE || !activeEggInGame)
            return;
        if (_playerLoopMode && !findHidingPlace && !_endGame){
            rigidbody2D.velocity = new Vector2(0f,rigidbody2D.velocity.y);
        } else {
            if (_endGame){
                // The speed gains 0.15 on every physics step. After 10 steps the velocity is
                // localScale.x * (4 + 1.5) = 5.5 times the scale.
                speedMultiplier += 0.15f;
                rigidbody2D.velocity = new Vector2(transform.localScale.x * (normalMoveSpeed + speedMultiplier), rigidbody2D.velocity.y);
            } else {
                // Chasing adds 0.01 per step while the gap is above 0.7, then leaps.
                if (prepareToAttack){
                    float distance = _player.transform.position.x - transform.position.x;
                    if (distance > offsetInAttackMode){
                        speedMultiplier += 0.01f;
                        rigidbody2D.velocity = new Vector2(transform.localScale.x * (normalMoveSpeed + speedMultiplier), rigidbody2D.velocity.y);
                    } else {
                        eggAttackStart();
                    }
                } else {
                    float distansce = _player.transform.position.x - transform.position.x;
                    if (!findHidingPlace){
                        // The slowdown after a leap ends once the egg has dropped more than 3.3
                        // units behind (3.45 - 0.15).
                        if (reductionSpeed){
                            if (distansce > offsetToPlayer - 0.15f){
                                reductionSpeed = false;
                            }
                        }
                        // An attack ends when the egg lands, with vertical velocity exactly 0,
                        // while the slowdown is still active.
                        if (startAttack){
                            if (rigidbody2D.velocity.y == 0 && reductionSpeed){
                                eggAttackEnd();
                            }
                        }
                        // There are three cases, applied only on the ground. If the egg is more
                        // than 3.45 behind, it speeds up by 0.005 per step. If it is closer during
                        // the slowdown, it slows by 0.01 per step. Otherwise it resets to plain
                        // normalMoveSpeed.
                        if (distansce > offsetToPlayer && rigidbody2D.velocity.y == 0){
                            speedMultiplier += 0.005f;
                            rigidbody2D.velocity = new Vector2(transform.localScale.x * (normalMoveSpeed + speedMultiplier), rigidbody2D.velocity.y);
                        } else if (distansce < offsetToPlayer && rigidbody2D.velocity.y == 0 && reductionSpeed && !findHidingPlace){
                            speedMultiplier -= 0.01f;
                            rigidbody2D.velocity = new Vector2(transform.localScale.x * (normalMoveSpeed + speedMultiplier), rigidbody2D.velocity.y);
                        } else
                        {
                            speedMultiplier = 0;
                            rigidbody2D.velocity = new Vector2(transform.localScale.x * normalMoveSpeed, rigidbody2D.velocity.y);
                        }
                    } else
                    {
                        // A fleeing egg runs at a fixed 4 + 6.5 = 10.5 times its x scale.
                        rigidbody2D.velocity = new Vector2(transform.localScale.x * (normalMoveSpeed + 6.5f), rigidbody2D.velocity.y);
                    }
                }
            }
        }
    }

    private void prepareEggToAttack(){
        activeEggMode = false;
        prepareToAttack = true;

    }

    private void eggAttackStart(){
        // The int range gives an upward force of 620..719.
        float randomYImpuls = Random.Range(620, 720);
        rigidbody2D.AddForce(new Vector2(0, randomYImpuls));
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx("dragon_eeg_jump");

        startAttack = true;
        canJump = false;
        // Clearing the multiplier and setting reductionSpeed makes the egg slow down after
        // landing, so the player pulls ahead.
        speedMultiplier = 0;
        reductionSpeed = true;
        prepareToAttack = false;
    }

    private void eggAttackEnd(){
        startAttack = false;
        // The slowdown leaves the multiplier negative, so flipping it gives a catch-up boost. For
        // example, -0.2 becomes +0.2, and the egg resumes at 4.2.
        speedMultiplier *= -1;
        activeEgg();
        activeIdleJump();
    }

    void addRandomYImpuls(){
        float randomYImpuls = Random.Range(250f, 450f);
        rigidbody2D.AddForce(new Vector2(0, randomYImpuls));
        jumpRegisterTime = Time.time;
        canJump = true;
    }

    void activeIdleJump(){
        canJump = true;
        // Hops come about twice as often in end-game mode.
        if (_endGame)
            timeToNextJump = Random.Range(0.4f, 1.0f);
        else
            timeToNextJump = Random.Range(1.4f, 3f);
        jumpRegisterTime = Time.time;
    }

    void activeEgg(){
        attackDelay = Random.Range(5f, 10f);
        activeRegisterTime = Time.time;
        activeEggMode = true;
        prepareToAttack = false;
    }

    void OnTriggerEnter2D(Collider2D collider){
        if (!hideEgg){
            if (collider.gameObject.tag.Equals("EggActivator") && !activeEggInGame)
                activeEggInGameHandler();
            // On the ninth ObstacleBack trigger while fleeing, the egg freezes, turns kinematic
            // and moves to the hidden sorting layer.
            if (findHidingPlace && collider.gameObject.tag.Equals("ObstacleBack")){
                countCollisionBackObstacle++;
                if (countCollisionBackObstacle > 8){
                    rigidbody2D.velocity = Vector2.zero;
                    rigidbody2D.isKinematic = true;
                    _renderer.sortingLayerName = defaultSortingLayer;
                    hideEgg = true;
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // Only the first contact notifies the player. Later contacts while fleeing just restart
        // the obstacle count.
        if (collision.gameObject.tag.Equals("Player")){
            if (!findHidingPlace)
                _playerController.CollisionWithDragonEgg();
            findHidingPlace = true;
            countCollisionBackObstacle = 0;
        }
    }

    void waitingForPlayer(){
        float distansce = _player.transform.position.x - transform.position.x;
        // Once the player is more than 3.45 ahead, the egg wakes, restarts its timers and is
        // pushed forward and up. It stays on the hidden layer for one more second through the
        // coroutine.
        if (distansce > offsetToPlayer){
            findHidingPlace = hideEgg = false;
            rigidbody2D.isKinematic = false;
            activeEgg();
            activeIdleJump();
            float xImpuls = Random.Range(500, 600);
            float yImpuls = Random.Range(300, 500);
            rigidbody2D.AddForce(new Vector2(xImpuls, yImpuls));
            StartCoroutine(ChangeEggSortingLayer());
        }
    }

    IEnumerator ChangeEggSortingLayer(){
        yield return new WaitForSeconds(1.0f);
        _renderer.sortingLayerName = normalSortingLayer;
    }

    void OnDestroy(){
        if (_eventManager != null){
            _eventManager.RemoveHandler(GameConst.END_GAME_EVENT,endGameHandler);
            _eventManager = null;
        }
    }
}
