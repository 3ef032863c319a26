using UnityEngine;
using System;

// A pooled enemy: holds and fires at the player (StandAndDeliver) or heads for its exit (PointAtoB),
// firing on the way. Killed or escaped, it goes back to its pool (deactivated).
public class EnemyScript : MonoBehaviour
{
	public static event Action OnEnemyKilled;
	public static event Action OnEnemyExit;

	public EnemyAnimScript animScript;
	public float speed = 4f;
	public float fireInterval = 3f;
	[HideInInspector]
	public bool isSoldier;

	public LMC.ENEMY_UNIT unit;
	float health;
	float damage;
	float fireTimer;
	Transform exit;
	PlayerScript player;

	protected void spawn (SADLevelManager.EnemyData data, Transform exitPoint)
	{
		unit = data.unit;
		health = data.health;
		damage = data.damage;
		isSoldier = unit == LMC.ENEMY_UNIT.Soldier || unit == LMC.ENEMY_UNIT.Commando;
		exit = exitPoint;
		fireTimer = fireInterval;
		player = FindObjectOfType<PlayerScript>();
		Constants.totalSpawn++;
		Constants.totalEnemies++;
	}

	void Update ()
	{
		if (exit != null)
		{
			face(exit.position);
			transform.position = Vector3.MoveTowards(transform.position, exit.position, speed * Time.deltaTime);
			if (transform.position == exit.position)
			{
				leave();
				if (OnEnemyExit != null)
					OnEnemyExit();
				return;
			}
		}
		else
			face(player.transform.position);

		fireTimer -= Time.deltaTime;
		if (fireTimer <= 0f)
		{
			fireTimer = fireInterval;
			if (!LMC.gameplayOver && !player.isShieldOn)
				player.setDamage(damage);
		}
	}

	void face (Vector3 target)
	{
		target.y = transform.position.y;
		if (target != transform.position)
			transform.LookAt(target);
	}

	// True when this damage kills the enemy.
	public bool setDamage (float amount)
	{
		if (health <= 0f)
			return false;
		health -= amount;
		if (health > 0f)
			return false;

		LMC.g_enemyUnitsRemaining--;
		switch (unit)
		{
		case LMC.ENEMY_UNIT.Soldier: Constants.kill_count_soldier++; break;
		case LMC.ENEMY_UNIT.Commando: Constants.kill_count_commando++; break;
		case LMC.ENEMY_UNIT.HUMV: Constants.kill_count_humv++; break;
		case LMC.ENEMY_UNIT.Copter: Constants.kill_count_copter++; break;
		case LMC.ENEMY_UNIT.Tank: Constants.kill_count_tank++; break;
		}
		leave();
		if (OnEnemyKilled != null)
			OnEnemyKilled();
		return true;
	}

	void leave ()
	{
		if (exit != null)
			LMC.totalEnemyUnitsInScene--;
		gameObject.SetActive(false);
	}
}
