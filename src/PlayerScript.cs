using UnityEngine;
using System;

// The shooter's player: its health is the saved HealthManager health, shown on the HUD bar.
public class PlayerScript : MonoBehaviour
{
	public static event Action OnGameOver;
	public static event Action OnShieldDisaled;

	public MouseLook controlScript;
	public HudScript hud;
	public GameObject shield;
	public float shieldTime = 10f;
	public LevelTimer timer = new LevelTimer();
	[HideInInspector]
	public bool isShieldOn;

	bool isDead;

	public float getHealth ()
	{
		return HealthManager.HealthValue;
	}

	public void setHealth (float health)
	{
		HealthManager.HealthValue = health;
		hud.updateHealthBar();
	}

	public void setDamage (float amount)
	{
		if (isDead)
			return;
		setHealth(getHealth() - amount);
		if (getHealth() > 0f)
			return;
		isDead = true;
		if (OnGameOver != null)
			OnGameOver();
	}

	public bool isPlayerDead ()
	{
		return isDead;
	}

	// Enemies hold their fire while the shield is on.
	public void enableShield ()
	{
		isShieldOn = true;
		shield.SetActive(true);
		Invoke("disableShield", shieldTime);
	}

	void disableShield ()
	{
		isShieldOn = false;
		shield.SetActive(false);
		if (OnShieldDisaled != null)
			OnShieldDisaled();
	}

	public void hideGuns ()
	{
		controlScript.Guns.SetActive(false);
	}

	public void directStart (Vector3 position)
	{
		transform.position = position;
		timer.startTime();
	}

	public void updatePlayerDetails ()
	{
		hud.updateHealthBar();
	}

	// Turns the player (the look's parent) to an enemy and the look straight ahead.
	public void seeAtEnemy ()
	{
		GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
		if (enemy == null)
			return;
		Vector3 target = enemy.transform.position;
		target.y = transform.position.y;
		transform.LookAt(target);
		controlScript.resetRotations();
		controlScript.transform.localEulerAngles = Vector3.zero;
	}
}
