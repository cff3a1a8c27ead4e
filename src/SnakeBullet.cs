/*
 * Moves a snake bullet left at its given speed every frame. Shoot treats exactly SHOOT_SPEED as a
 * normal shot: no label, particles stopped, removed after 4 s. Any other speed shows
 * SLOWER_MUNCULUS_SHOOTS + 1 and lasts 6 s. isSlower is true for any speed below 6.5.
 */
using UnityEngine;

public class SnakeBullet : MonoBehaviour {

    public const float SHOOT_SPEED  = 6.5f;
    public const float SLOW_SHOOT_SPEED = 3.5f;

    public bool phanteaBullet = false;
    public ParticleSystem zzzParticle;
    public TextMesh valueLabel;

    private float _speed;

    public void Shoot ( float speed ) {
        _speed = speed;
        if (speed == SHOOT_SPEED){
            valueLabel.text = string.Empty;
            zzzParticle.Stop();
            Destroy(gameObject, 4.0f);
        } else {
            valueLabel.text = (MunculusController.SLOWER_MUNCULUS_SHOOTS + 1).ToString();
            Destroy(gameObject, 6.0f);
        }
    }

    public bool isSlower() {
        return _speed < SHOOT_SPEED;
    }

    void Update () {
        transform.position -= new Vector3 (_speed * Time.smoothDeltaTime, 0f, 0f);
    }
}
