/*
 * Drives a body Animator's "up" flag and the playback speed of two wing Animators. Flying up and
 * idle flap at normal speed, while down halves the flap speed with "up" cleared. Start caches all
 * three animators, so it must run before any state method is called.
 */
using UnityEngine;

public class WingsController : MonoBehaviour {

	private Animator _animator;
	public GameObject firstWings;
	public GameObject secondWings;
	// Use this for initialization
	void Start () 
	{
		_animator = gameObject.GetComponent<Animator>();
		_firstWingsAnimator = firstWings.GetComponent<Animator>();
		_secondWingsAnimator = secondWings.GetComponent<Animator>();
	}
	
	public void FlyingUp ()
	{
		_animator.SetBool("up",true);
		_firstWingsAnimator.speed = 1;
		_secondWingsAnimator.speed = 1;
	}
	
	public void IdleState()
	{
		_firstWingsAnimator.speed = 1;
		_secondWingsAnimator.speed = 1;
		_animator.SetBool("up",false);
	}
	
	public void DownState()
	{
		_firstWingsAnimator.speed = 0.5f;
		_secondWingsAnimator.speed = 0.5f;
		_animator.SetBool("up",false);
	}
	
	private Animator _firstWingsAnimator;
	private Animator _secondWingsAnimator;
}
