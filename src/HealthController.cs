using UnityEngine;
using System.Collections;

/// <summary>
/// Hit points of a tank or SAM. Each hit sends HealthControllerHitHook to this object; reaching 0
/// sends HealthControllerDeathHook and raises onDeath, once. A dead enemy is removed, a SAM only
/// after the rocket its cannons have in flight is over. The player tank stays.
/// </summary>
public class HealthController : MonoBehaviour {

	public float health = 100;
	public float damage = 10;
	public event System.Action onDeath;

	private float totalHealth;

	public float TotalHealth
	{
		get { return totalHealth; }
	}

	void Start ()
	{
		totalHealth = health;
	}

	public void setDamage (float amount)
	{
		if (health <= 0)
			return;
		health = Mathf.Max(health - amount, 0);
		Tank3DSoundManager soundManager = FindObjectOfType<Tank3DSoundManager>();
		if (soundManager != null)
			soundManager.Play(Tank3DSoundManager.Sound.HitExplosion);
		SendMessage("HealthControllerHitHook", SendMessageOptions.DontRequireReceiver);
		if (health > 0)
			return;
		SendMessage("HealthControllerDeathHook", SendMessageOptions.DontRequireReceiver);
		if (onDeath != null)
			onDeath();
		if (!CompareTag("PlayerTank"))
			StartCoroutine(Remove());
	}

	IEnumerator Remove ()
	{
		foreach (Tank3DSAMCannon cannon in GetComponentsInChildren<Tank3DSAMCannon>())
		{
			while (cannon.IsFiring)
				yield return null;
		}
		Destroy(gameObject);
	}
}
