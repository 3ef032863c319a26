using UnityEngine;

/// <summary>
/// The SAM rocket. Tank3DSAMCannon moves it and enables this script only for the dive. Then the
/// first solid collider it touches stops it; one with a HealthController takes the damage.
/// </summary>
public class RocketScript : MonoBehaviour {

	public float damage = 10;

	void OnTriggerEnter (Collider other)
	{
		// Trigger messages reach disabled scripts too.
		if (!enabled || other.isTrigger)
			return;
		HealthController target = other.GetComponent<HealthController>();
		if (target != null)
			target.setDamage(damage);
		Destroy(gameObject);
	}
}
