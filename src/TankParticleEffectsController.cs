/*
 * Stops the particle system at start and plays it whenever HealthControllerHitHook is called.
 */
using UnityEngine;

public class TankParticleEffectsController : MonoBehaviour {
	
	public ParticleSystem _ParticleSystem;
	
	void Start () {
		_ParticleSystem.Stop();
	}
	
	void HealthControllerDeathHook()
	{
	}
	
	void HealthControllerHitHook()
	{
		_ParticleSystem.Play();
	}
	
	void Update () {
	
	}
}
