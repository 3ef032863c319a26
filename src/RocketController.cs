using UnityEngine;
using System.Collections;

/// <summary>
/// The tank's gun, placed at the muzzle of the turret. A shot is a ray: the first collider it meets
/// loses damage from its HealthController (TankController copies damage from the tank's own
/// HealthController unless OverrideDamage).
/// </summary>
public class RocketController : MonoBehaviour {

	private const int burstBullets = 5;
	private const float burstInterval = 0.1f;

	public bool OverrideDamage;
	public float damage = 10;

	public void fire ()
	{
		shoot(transform.forward, damage);
	}

	public void fire (Transform target)
	{
		shoot(target.position - transform.position, damage);
	}

	/// <summary>
	/// A burst of bullets along the turret, sharing one shot's damage.
	/// </summary>
	public void fireBullets ()
	{
		StartCoroutine(Burst());
	}

	IEnumerator Burst ()
	{
		for (int i = 0; i < burstBullets; i++)
		{
			shoot(transform.forward, damage / burstBullets);
			yield return new WaitForSeconds(burstInterval);
		}
	}

	void shoot (Vector3 direction, float amount)
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, direction, out hit))
		{
			HealthController target = hit.collider.GetComponentInChildren<HealthController>();
			if (target != null)
				target.setDamage(amount);
		}
	}
}
