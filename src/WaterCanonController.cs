/*
 * Drives a water cannon. StartShootAnimation fires the animator's shoot trigger. Shoot plays the
 * sound, turns on water and foam emission and starts the water system. 2 seconds later,
 * stopParticleEmmision stops the water and turns both emissions off again.
 */
using UnityEngine;

public class WaterCanonController : MonoBehaviour
{
	public ParticleSystem water;
	public ParticleSystem foam;
	public Animator anim;

	/// <summary>
	/// The trigger name is hashed once, so SetTrigger gets an int instead of a string on each shot.
	/// </summary>
	int shootTrigger = Animator.StringToHash ("shoot");

	// Use this for initialization
	void Start ()
	{

	}

	public void StartShootAnimation ()
	{
		anim.SetTrigger (shootTrigger);

	}

	public void Shoot ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.SOUND_WATER_CANNON_SHOOT);
		Debug.Log ("Shoot particles!");

		water.enableEmission = true;
		foam.enableEmission = true;
		water.Play ();

		Invoke ("stopParticleEmmision", 2f);
	}

	void stopParticleEmmision ()
	{
		water.Stop ();
		water.enableEmission = false;
		foam.enableEmission = false;
	
	}

}
