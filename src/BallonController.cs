/*
 * Moves a balloon obstacle left and bobs it up and down between fixed heights, reversing at the
 * bounds and at random times. Start runs the base setup first and then sets the vertical bounds.
 * activeObjectOnScene starts a self-rescheduling timer that rerolls the direction. Hiding the
 * elements stops both the movement and that timer.
 */
using UnityEngine;

public class BallonController : MoveObstacleController
{
    private bool _moveBallon;

    public override void Start()
    {
        base.Start();
        // These assignments come after base.Start(), so they replace any bounds the base class
        // set.
        _maxUpValue = 15.5f;
        _minDownValue = -15f;
    }

    void Update()
    {
        if (GameConst.GAME_PAUSE)
            return;
        // The horizontal drift runs at 2 units per second and does not depend on activeObstacle.
        if (_moveBallon)
            transform.position -= new Vector3(2 * Time.smoothDeltaTime, 0f, 0f);
        if (activeObstacle)
        {
            moveUpDown();
        }
    }

    private void moveUpDown()
    {
        if (_moveUp)
        {
            if (transform.position.y < _maxUpValue)
            {
                transform.position += new Vector3(0, 2 * Time.smoothDeltaTime, 0);
            }
            else
            {
                _moveUp = false;
            }
        }
        // This is a separate if, not an else, so a flip at a bound takes effect in the same call.
        // At y = 15.5 while rising, _moveUp becomes false and the egg starts moving down on that
        // frame.
        if (!_moveUp)
        {
            if (transform.position.y > _minDownValue)
            {
                transform.position -= new Vector3(0, 2 * Time.smoothDeltaTime, 0);
            }
            else
            {
                _moveUp = true;
            }
        }
    }

    protected override void activeObjectOnScene()
    {
        _moveBallon = true;
        base.activeObjectOnScene();
        // The int overload of Random.Range excludes the maximum, so this picks 0..9. Five of those
        // ten values are even, which gives an even chance of moving up.
        _moveUp = Random.Range(0, 10) % 2 == 0;
        // With int arguments Random.Range(1, 2) is always 1, so the first reroll comes after one
        // second.
        Invoke("getRandomBool", Random.Range(1, 2));
    }

    protected override void setObjectState(bool state)
    {
        base.setObjectState(state);
        if (state)
            showElements();
        else
            hideElements();
    }

    private void hideElements()
    {
        if (activeObstacle)
        {
            _moveBallon = false;
            // Stops the reroll chain so a hidden balloon no longer changes direction.
            CancelInvoke("getRandomBool");
            activeObstacle = false;
        }
    }

    private void showElements()
    {
        _moveBallon = true;
    }

    private void getRandomBool()
    {
        // Clears any pending call first, so only one chain of rerolls is ever scheduled. The next
        // reroll comes after 2 or 3 seconds, since the int maximum is excluded.
        CancelInvoke("getRandomBool");
        _moveUp = Random.Range(0, 10) % 2 == 0;
        Invoke("getRandomBool", Random.Range(2, 4));
    }
}
