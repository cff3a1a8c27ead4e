/*
 * Pooled dust collectible with idle, explosion and star-explosion particle effects. CollectDust
 * marks it collected, turns off its colliders and idle effect, and bursts one explosion variant. A
 * second later endDustAnimation hides the effects and sends the dust back to the pool.
 * setObjectState resets the effects and the Collect flag when the pool shows or hides it.
 */
using UnityEngine;
using System.Collections;

public class DustController : PoolObjectController  {
	
	public ParticleSystem idleState;
	public ParticleSystem explosionState;
	public ParticleSystem explosionStarsState;
	[HideInInspector] public bool pulseEffectActive = false;
	
	private Sprite _initSprite;
	public bool Collect {get; set;}
	public int dustGroup {get; set;}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	protected override void Init (){
		// Assigned before base.Init is called.
		_minRange = GameObject.Find("-DustToPool").transform;
		base.Init ();
	}
	
	public void CollectDust(bool starsExplosion = false) {
		Collect = true;
		
		// Disabled so that no further collisions reach this dust while its explosion plays.
		foreach (Collider2D c in _colliders) {
			c.enabled = false;
		}
		if (idleState != null) {
			idleState.renderer.enabled = false;
			idleState.Stop(true);
		}
		
		if(starsExplosion)
		{
			if(explosionStarsState != null)
			{
				explosionStarsState.renderer.enabled = true;
				explosionStarsState.Emit(1);
			}
		}
		else
		{
			if (explosionState != null) {
				explosionState.renderer.enabled = true;
				explosionState.Emit(1);
			}
		}
		
		Invoke ("endDustAnimation", 1f);
	}
	
	public void pulseEffect(){
		// The flag blocks a new pulse until BackToNormal restores size 1.2 after 0.2 seconds.
		if (!pulseEffectActive){
			if (idleState != null) {
				idleState.startSize = 1.45f;
			}
			pulseEffectActive = true;
			StartCoroutine(BackToNormal());
		}
	}
	
	private IEnumerator BackToNormal(){
		yield return new WaitForSeconds(0.2f);
		if (idleState != null) {
			idleState.startSize = 1.2f;
		}
		pulseEffectActive = false;
	}
	
	public void endDustAnimation () {
		
		if (explosionState != null) {
			explosionState.renderer.enabled = false;
			explosionState.Stop ();
		}
		if (explosionStarsState != null)
		{
			explosionStarsState.renderer.enabled = false;
			explosionStarsState.Stop ();
		}
		
		backToPool ();
	}
	
	protected override void setObjectState (bool state)
	{
		base.setObjectState (state);
		
		if (state) {
			idleState.renderer.enabled = state;
			idleState.Play (true);
			// Dust reused from the pool starts uncollected again.
			Collect = false;
		} else {
			idleState.renderer.enabled = state;
			idleState.Stop ();
			explosionStarsState.renderer.enabled = state;
			explosionStarsState.Stop ();
			explosionState.renderer.enabled = state;
			explosionState.Stop ();
		}
	}
}
