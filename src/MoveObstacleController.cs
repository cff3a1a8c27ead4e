/*
 * Gives pooled enemies a trigger line and a vertical bob. Once an object is live and its x minus
 * _offset passes left of the "-ActivateEnemy" point, activateObstacl runs once. Subclasses then
 * call moveUpDownMunculus each frame.
 */
using UnityEngine;

public class MoveObstacleController : PoolObjectController
{

	protected PlayerController _playerController;

	protected bool moveObstacle;
	protected bool activeObstacle;
	protected bool _start;
	protected bool _isActive;
	protected float registerTime;

	[HideInInspector]
	public bool isHit;

	protected bool _moveUp = true;
	protected float _maxUpValue = 3.5f;
	protected float _minDownValue = -5f;

	protected Transform activatePoint;

	public override void Start(){

		activatePoint = GameObject.Find("-ActivateEnemy").transform;
		
		base.Start();

		_playerController = GameObject.Find("-Managers").GetComponent<GameplayManager>().playerController;
	}
	

	/// <summary>
	/// Moves 2 units per second between -5 and 3.5; after flipping at the top, the down branch runs
	/// in the same frame.
	/// </summary>
	protected virtual void moveUpDownMunculus() {
		if (_moveUp){
			if(transform.position.y < _maxUpValue){
				transform.position += new Vector3(0,2f * Time.smoothDeltaTime, 0);
			}else{
				_moveUp = false;
			}
		}
		
		if (!_moveUp){
			if (transform.position.y > _minDownValue){
				transform.position -=  new Vector3(0, 2f * Time.smoothDeltaTime, 0);
			}else{
				_moveUp = true;
			}
		}
	}

	protected virtual void activateObstacl() {
		activeObstacle = true;
	}

	protected override void PoolObjectUpdate () {
		base.PoolObjectUpdate ();
		if(!activeObstacle && activatePoint != null && _active) {
			if(trans.position.x - _offset < activatePoint.position.x){
				activateObstacl();
			}
		}
	}

	protected override void backToPool (){
		base.backToPool ();
	}
}
