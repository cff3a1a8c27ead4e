/*
 * Reports a player hit by the water particles to the player manager at most once every 3 seconds.
 * A hit clears collisionsEnabled, and reenableCollider, invoked 3 seconds later, sets it again.
 */
using UnityEngine;

public class WaterCannonWaterParticles : MonoBehaviour
{
	private PlayerManager _playerManager;

	private bool collisionsEnabled = true;

	// Use this for initialization
	void Start ()
	{
		_playerManager = GameObject.Find ("-Managers").GetComponent<GameplayManager> ().playerManager;
	}
	

	void OnParticleCollision (GameObject player)
	{
		if (player.tag == GameConst.PLAYER_TAG && collisionsEnabled) 
		{
			collisionsEnabled = false;

			_playerManager.waterParticlesHit ();

			Invoke ("reenableCollider", 3f);
		}
	}

	void reenableCollider ()
	{
		collisionsEnabled = true;
	}

	void OnDestroy ()
	{
		// Drops the pending re-enable call if the object is destroyed within the 3 seconds.
		CancelInvoke ("reenableCollider");
	}
}
