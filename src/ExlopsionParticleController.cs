/*
 * Plays a short explosion on both modern ParticleSystems and legacy particle emitters. Start moves
 * them all to the Effects sorting layer and turns the legacy emitters off. StartExplosion bursts
 * ten particles per system and lets the legacy emitters run for 0.6 seconds.
 */
using UnityEngine;
using System.Collections;

public class ExlopsionParticleController : MonoBehaviour {

	public GameObject[] _particles;
	private ParticleSystem[] pSystems;

	// Use this for initialization
	private void Start () {
		pSystems = GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < pSystems.Length; i++) {
			pSystems[i].renderer.sortingLayerName = "Effects";
		}
		
		for (int i = 0; i <_particles.Length; i++){
			_particles[i].GetComponent <ParticleRenderer>().renderer.sortingLayerName = "Effects";
			_particles[i].GetComponent <ParticleRenderer>().particleEmitter.emit = false;
		}
	}
	
	public void StartExplosion(){
		for (int i = 0; i <_particles.Length; i++){
			_particles[i].GetComponent <ParticleRenderer>().particleEmitter.emit = true;
		}
		for (int i = 0; i < pSystems.Length; i++) {
			// These bursts need no stop; only the legacy emitters keep running until they are
			// switched off.
			pSystems[i].Emit(10);
		}
		StartCoroutine(StopEmitParticle(0.6f));
	}
	
	private IEnumerator StopEmitParticle(float waitTime){
		yield return new WaitForSeconds(waitTime);
		for (int i = 0; i <_particles.Length; i++){
			_particles[i].GetComponent <ParticleRenderer>().particleEmitter.emit = false;
		}
	}
}
