/*
 * Obstacle that, while shown, drifts left at 2 units per second and bobs between y = -5 and y =
 * 5.5, reversing at each bound. Its starting direction is random, both on Start and on each
 * activation. setObjectState turns the drift and the animator on or off, and Update does nothing
 * while the game is paused.
 */
using System;
using UnityEngine;

public class WildDragonController : MoveObstacleController {

	bool _moveDragon;

    public override void Start()
    {
        base.Start();
        _moveUp = getRandomBool();
		_maxUpValue = 5.5f;
		_minDownValue = -5f;
    }

    void Update()
    {
        if (GameConst.GAME_PAUSE)
        {
            return;
        }
        if (_moveDragon)
        {
			transform.position = transform.position - new Vector3(2 * Time.smoothDeltaTime, 0, 0);
        }
        if (activeObstacle)
        {
            moveUpDown();
        }
    }

    private void moveUpDown()
    {
		// Both checks run in the same frame. At y = 5.6 while moving up, the first check flips
		// _moveUp to false, and the second moves the dragon down right away.
		if (_moveUp && transform.position.y < _maxUpValue) {
			transform.position = transform.position + new Vector3 (0, 2 * Time.smoothDeltaTime, 0);
		} else {
			_moveUp = false;
		}

		if (!_moveUp && transform.position.y > _minDownValue) {
			transform.position = transform.position - new Vector3 (0, 2 * Time.smoothDeltaTime, 0);
		} else {
			_moveUp = true;
		}
    }

    protected override void activeObjectOnScene()
    {
        base.activeObjectOnScene();
        _moveUp = getRandomBool();        
                
        _soundManager.playSfx(SoundNameConst.DRAGONS_FLYING);
    }

    protected override void setObjectState(bool state)
    {
        base.setObjectState(state);
        if (state)
        {
            showElements();
        }
        else
        {
            hideElements();
        }
    }

    void hideElements()
    {
		// The flying sound stops even when no animator is present. Movement flags are cleared only
		// for an active obstacle that has an animator.
		if (_soundManager != null) 
		{
			_soundManager.stopSfx (SoundNameConst.DRAGONS_FLYING);
		}


		if (_animator != null && activeObstacle)
        {
            this._moveDragon = false;
            activeObstacle = false;
            _animator.enabled = false;
        }
    }

    void showElements()
    {
        if (_animator != null)
        {
            this._moveDragon = true;
            _animator.enabled = true;
        }
    }

    private bool getRandomBool()
    {
        string[] array = { "false", "true" };

        // Picks index 0 or 1, because the int version of Random.Range excludes its upper bound.
        return bool.Parse(array[UnityEngine.Random.Range(0, 2)]);
    }
}
