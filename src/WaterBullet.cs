/*
 * A projectile that homes on a target when GameConst.FIRE_ON_TAP is false, or is pushed right when
 * it is true, and is destroyed two seconds after Shoot.
 */
using UnityEngine;

public class WaterBullet : MonoBehaviour 
{
	private GameObject _target;
	public bool moveStraight;
	public void Shoot (GameObject target)
	{
		if (!GameConst.FIRE_ON_TAP)
		{
			// Update reads the target every frame in homing mode, so Shoot must be called first.
			_target = target;
			// This vector points from the target to the bullet, and the negative multiplier turns
			// the force toward the target.
			Vector3 force = (gameObject.transform.position - target.transform.position).normalized;
			gameObject.rigidbody2D.AddForce(new Vector2 (force.x,force.y)* -1000);
			gameObject.transform.Translate(Vector3.forward * 2 * Time.deltaTime);
		}
		
		else
		{
			gameObject.rigidbody2D.AddForce(new Vector2 (10,0)* 10);
		}
		
		Destroy (gameObject, 2f);
	}
	
	void Update()
	{
		if (!GameConst.FIRE_ON_TAP)
		{
			Vector3 force = (gameObject.transform.position - _target.transform.position).normalized;
            gameObject.rigidbody2D.AddForce(new Vector2(force.x, force.y) * -100f);
            
			Quaternion rotation = Quaternion.LookRotation(_target.transform.position - transform.position, transform.TransformDirection(Vector3.up));
            // Only the z and w parts of the look rotation are kept.
            transform.rotation = new Quaternion(0,0,rotation.z, rotation.w);
			
		}
		
		else
		{
			gameObject.rigidbody2D.AddForce(new Vector2 (10,0)* 10);
			gameObject.transform.rotation = Quaternion.identity;
		}
		
	}
}
