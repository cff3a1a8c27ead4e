/*
 * Propels a trumptus bullet in one of two modes, depending on GameConst.FIRE_ON_TAP. With it off,
 * Shoot stores the target and gives an impulse of 1000 toward it. Each Update then adds 100 more
 * toward the target and turns the bullet to face it. With it on, the bullet is pushed along +x by
 * a force of 100 and kept unrotated. Either way the bullet is destroyed after 2 s.
 */
using UnityEngine;

public class TrumptusBullet : MonoBehaviour {

    private GameObject _target;
    
    public bool moveStraight = false;

    public void Shoot ( GameObject target ) {
        if (!GameConst.FIRE_ON_TAP) {
            _target = target;
            Vector3 direction = (gameObject.transform.position - target.transform.position).normalized;
            // direction points from target to bullet, so the negative factor pushes toward the
            // target.
            gameObject.rigidbody2D.AddForce(new Vector2(direction.x , direction.y) * -1000);
            // A one-off nudge along local forward by 2 * deltaTime at firing.
            gameObject.transform.Translate(Vector3.forward *2* Time.deltaTime);
        }
        else {
            // 10 * 10 gives a force of 100 along +x.
            gameObject.rigidbody2D.AddForce(new Vector2(10f , 0f) * 10f);
        }

        Destroy (gameObject, 2.0f);
    }
    
    void Update () {
        if (!GameConst.FIRE_ON_TAP) {
            // Relies on _target having been set by Shoot while FIRE_ON_TAP was off.
            Vector3 direction = (gameObject.transform.position - _target.transform.position).normalized;
            gameObject.rigidbody2D.AddForce(new Vector2(direction.x , direction.y) * -100f);
            
            Quaternion rot_target = Quaternion.LookRotation(_target.transform.position - transform.position,
                                                            transform.TransformDirection(Vector3.up));
            // Only the z and w components of the look rotation are kept and x and y are dropped,
            // so any turn is about the z axis only.
            transform.rotation = new Quaternion(0,0,rot_target.z,rot_target.w);
        }
        else{
            gameObject.rigidbody2D.AddForce(new Vector2(10f , 0f) * 10f);
            gameObject.transform.rotation = Quaternion.identity;
            
        }
    }
}
