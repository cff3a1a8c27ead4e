/*
 * A boost for X2 rainbow pickups. If the boost is not available, initGameplay removes the
 * "X2Rainbow" entry from the pool manager's dictionary. When a hit object has the X2 rainbow tag,
 * boostItemHit collects it, animates the HUD marker and returns the player's current score.
 */
using UnityEngine;

public class X2Boost : Boost
{

    private PlayerController _playerController;
    private GameObject _x2Go;
    private bool tweenInProgress;

    public X2Boost(BoostModel model, bool isAvailable, PlayerController playerController, GameObject x2Go) :
        base(model, isAvailable)
    {
        _playerController = playerController;
        _x2Go = x2Go;
    }

    public override void initGameplay(PoolManager poolManager)
    {
        if (!_isAvailable)
        {
            poolManager._poolDictionary.Remove("X2Rainbow");
        }
    }

    public override int boostItemHit(GameObject gameObject, int score)
    {
        if (gameObject.tag == GameConst.X2_RAINBOW_TAG)
        {
            gameObject.GetComponent<BoostCollectibleObject>().collect();

            _x2Go.GetComponent<HudX2>().animate();
            return _playerController.playerManager.score;

        }
        // Objects with any other tag contribute 0.
        return 0;

    }

}
