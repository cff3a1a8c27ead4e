using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// keeps the colored hearts next to the player and animates collected
/// black, blue, red and yellow items flying into their matching heart
/// </summary>
public class HeartAnimationController : MonoBehaviour
{
    public GameObject heartBlack;
    public GameObject heartBlue;
    public GameObject heartRed;
    public GameObject heartYellow;

    public GameObject player;

    private List<TweenTransform> blackTweenList;
    private List<TweenTransform> blueTweenList;
    private List<TweenTransform> redTweenList;
    private List<TweenTransform> yellowTweenList;

    private List<MoveProp> _movePropList;

    private bool isBlackCollected;
    private bool isBlueCollected;
    private bool isRedCollected;
    private bool isYellowCollected;

    private float animTime = 0.4f;

    private Vector3 _objectOffset = new Vector3(0f, 0.1f, 0.0f);

    /// <summary>
    /// creates the tween lists and the random movement values,
    /// hides all hearts and shows the ones already collected
    /// </summary>
    void Start()
    {
        blackTweenList = new List<TweenTransform>();
        blueTweenList = new List<TweenTransform>();
        redTweenList = new List<TweenTransform>();
        yellowTweenList = new List<TweenTransform>();


        // Only the y follows the player here; Update overwrites x each frame with the player's x
        // minus 3.
        transform.position = new Vector3(transform.position.x, player.transform.position.y, transform.position.z);

        // Every heart starts hidden, so a heart only shows once turnOnTear marked it collected or
        // a tween into it has finished.
        heartBlack.renderer.enabled = false;
        heartBlue.renderer.enabled = false;
        heartRed.renderer.enabled = false;
        heartYellow.renderer.enabled = false;

        // Thirty random orbit presets are made once. Update reads indexes from 0 up to 28, because
        // Random.Range(0, 26) gives at most 25 and three more are added after it.
        _movePropList = new List<MoveProp>();
        for (int i = 0; i < 30; i++)
        {
            _movePropList.Add(new MoveProp());
        }

        // turnOnTear must be called before Start runs, or these flags are still false and the
        // collected hearts stay hidden until a new item arrives.
        if (isBlackCollected)
        {
            heartBlack.renderer.enabled = true;
        }
        if (isBlueCollected)
        {
            heartBlue.renderer.enabled = true;
        }
        if (isRedCollected)
        {
            heartRed.renderer.enabled = true;
        }
        if (isYellowCollected)
        {
            heartYellow.renderer.enabled = true;
        }
    }

    /// <summary>
    /// marks which hearts are already collected
    /// </summary>
    /// <param name="black"></param>
    /// <param name="blue"></param>
    /// <param name="red"></param>
    /// <param name="yellow"></param>
    public void turnOnTear(bool black, bool blue, bool red, bool yellow)
    {
        if (black)
        {
            isBlackCollected = true;
        }
        if (blue)
        {
            isBlueCollected = true;
        }
        if (red)
        {
            isRedCollected = true;
        }
        if (yellow)
        {
            isYellowCollected = true;
        }
    }

    /// <summary>
    /// moves a collected item to the BLACK heart
    /// </summary>
    /// <param name="item"></param>
    public void addBlack(GameObject item)
    {
        //turn off the collider ,increase size
        item.GetComponent<BoxCollider2D>().enabled = false;
        // Each call adds 0.1 to x and y. A 1×1 item becomes 1.1×1.1, and z is left unchanged.
        item.transform.localScale = item.transform.localScale + new Vector3(0.1f, 0.1f, 0.0f);

        //move the game object to black
        Transform dest = heartBlack.transform;
        // The tween aims at the heart's Transform and not at a fixed point. Update also re-points
        // it each frame while the heart moves with the player.
        var tween = TweenTransform.Begin(item, animTime, dest);
        tween.eventReceiver = this.gameObject;
        // NGUI calls this method by name on eventReceiver, so renaming the handler silently stops
        // the cleanup.
        tween.callWhenFinished = "onBlackTweenFinished";
        // The tween is kept in the list only until it finishes, so Update retargets just the
        // tweens that are still in flight.
        blackTweenList.Add(tween);
    }

    /// <summary>
    /// removes the finished tween, recycles the item and shows the BLACK heart
    /// </summary>
    /// <param name="tween"></param>
    void onBlackTweenFinished(TweenTransform tween)
    {
        // The tween is removed before its object is destroyed, so Update never touches a destroyed
        // tween.
        blackTweenList.Remove(tween);
        backToPool(tween.gameObject);
        heartBlack.renderer.enabled = true;
    }


    public void addBlue(GameObject item)
    {
        //turn off the collider ,increase size
        item.GetComponent<BoxCollider2D>().enabled = false;
        item.transform.localScale = item.transform.localScale + new Vector3(0.1f, 0.1f, 0.0f);

        //move the game object to blue
        Transform dest = heartBlue.transform;
        var tween = TweenTransform.Begin(item, animTime, dest);
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "onBlueTweenFinished";
        blueTweenList.Add(tween);
    }

    /// <summary>
    /// removes the finished tween, recycles the item and shows the BLUE heart
    /// </summary>
    /// <param name="tween"></param>
    void onBlueTweenFinished(TweenTransform tween)
    {
        blueTweenList.Remove(tween);
        backToPool(tween.gameObject);
        heartBlue.renderer.enabled = true;
    }


    public void addRed(GameObject item)
    {
        //turn off the collider ,increase size
        item.GetComponent<BoxCollider2D>().enabled = false;
        item.transform.localScale = item.transform.localScale + new Vector3(0.1f, 0.1f, 0.0f);

        //move the game object to red
        Transform dest = heartRed.transform;
        var tween = TweenTransform.Begin(item, animTime, dest);
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "onRedTweenFinished";
        redTweenList.Add(tween);
    }

    /// <summary>
    /// removes the finished tween, recycles the item and shows the RED heart
    /// </summary>
    /// <param name="tween"></param>
    void onRedTweenFinished(TweenTransform tween)
    {
        redTweenList.Remove(tween);
        backToPool(tween.gameObject);
        heartRed.renderer.enabled = true;
    }


    public void addYellow(GameObject item)
    {
        //turn off the collider ,increase size
        item.GetComponent<BoxCollider2D>().enabled = false;
        item.transform.localScale = item.transform.localScale + new Vector3(0.1f, 0.1f, 0.0f);

        //move the game object to yellow
        Transform dest = heartYellow.transform;
        var tween = TweenTransform.Begin(item, animTime, dest);
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "onYellowTweenFinished";
        yellowTweenList.Add(tween);
    }

    /// <summary>
    /// removes the finished tween, recycles the item and shows the YELLOW heart
    /// </summary>
    /// <param name="tween"></param>
    void onYellowTweenFinished(TweenTransform tween)
    {
        yellowTweenList.Remove(tween);
        backToPool(tween.gameObject);
        heartYellow.renderer.enabled = true;
    }

    /// <summary>
    /// removes the collected item from the pool and destroys it
    /// </summary>
    /// <param name="go"></param>
    void backToPool(GameObject go)
    {
        PoolManager.Instance.removeFromPool(go.name);
        Destroy(go);
    }

    /// <summary>
    /// follows the player, keeps the running tweens aimed at their hearts
    /// and wobbles the visible hearts around their place
    /// </summary>
    void Update()
    {
        // When the game is paused (deltaTime is zero), the hearts neither follow the player nor
        // turn.
        if (Time.deltaTime <= 0)
            return;
        
        // x snaps to 3 units behind the player. y moves at most 0.4 units a frame toward a point
        // 0.1 above the player.
        transform.position = new Vector3(player.transform.position.x - 3f, Vector3.MoveTowards(transform.position, player.transform.position + _objectOffset, 0.4f).y, transform.position.z);//just alter the y-axis

        foreach (TweenTransform blackTween in blackTweenList)
        {
            blackTween.to = heartBlack.transform;
        }

        foreach (TweenTransform blueTween in blueTweenList)
        {
            blueTween.to = heartBlue.transform;
        }

        foreach (TweenTransform redTween in redTweenList)
        {
            redTween.to = heartRed.transform;
        }

        foreach (TweenTransform yellowTween in yellowTweenList)
        {
            yellowTween.to = heartYellow.transform;
        }

        // A new random start index is drawn every frame, so each heart takes a different preset
        // each frame. This gives a jitter, not a steady orbit.
        var i = Random.Range(0, 26);
        var nx = transform.position.x;
        var ny = transform.position.y;

        if(heartBlack.renderer.enabled)
        {
            // The first call spins the heart in place at angle degrees per second. The second call
            // swings it 2 degrees per frame around a point near the controller.
            heartBlack.transform.RotateAround(heartBlack.transform.position, Vector3.back, _movePropList[i].angle * Time.deltaTime);
            // The -0.2 and +0.2 x shifts for black and red spread the hearts apart. Blue and
            // yellow share the centre offset.
            heartBlack.transform.RotateAround(new Vector3(nx + _movePropList[i].offsetX - 0.2f, ny + _movePropList[i].offsetY, 0), Vector3.back, 2f);
        }

        i++;
        if(heartBlue.renderer.enabled)
        {
            // Blue and yellow spin the opposite way to black and red.
            heartBlue.transform.RotateAround(heartBlue.transform.position, Vector3.back, -1f * _movePropList[i].angle * Time.deltaTime);
            heartBlue.transform.RotateAround(new Vector3(nx + _movePropList[i].offsetX, ny + _movePropList[i].offsetY, 0), Vector3.back, 2f);
        }

        i++;
        if(heartRed.renderer.enabled)
        {
            heartRed.transform.RotateAround(heartRed.transform.position, Vector3.back, _movePropList[i].angle * Time.deltaTime);
            heartRed.transform.RotateAround(new Vector3(nx + _movePropList[i].offsetX + 0.2f, ny + _movePropList[i].offsetY, 0), Vector3.back, 2f);
        }

        i++;
        if(heartYellow.renderer.enabled)
        {
            heartYellow.transform.RotateAround(heartYellow.transform.position, Vector3.back, -1f * _movePropList[i].angle * Time.deltaTime);
            heartYellow.transform.RotateAround(new Vector3(nx + _movePropList[i].offsetX, ny + _movePropList[i].offsetY, 0), Vector3.back, 2f);
        }
    }
}

/// <summary>
/// Holds random values for one heart's wobble, fixed when the object is made.
/// </summary>
class MoveProp
{
    public float angle;
    public float offsetX;
    public float offsetY;

    public MoveProp()
    {

        // offsetAngle is in radians, between 1 and 1.1. The offset has a length of 0.4 to 0.5 at
        // that angle, for example about 0.24 on x and 0.38 on y.
        var offsetAngle = Random.Range(1f, 1.1f);
        offsetX = Random.Range(0.4f, 0.5f) * Mathf.Cos(offsetAngle);
        offsetY = Random.Range(0.4f, 0.5f) * Mathf.Sin(offsetAngle);

        // The int overload of Random.Range leaves out the maximum, so the spin is 270 to 359
        // degrees per second.
        angle = Random.Range(270, 360);
    }
}
