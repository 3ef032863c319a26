using UnityEngine;
using System;
using System.Collections;

// Kept inactive until launched: strikeTime later it deals damage to every enemy in the scene.
public class AirStrikeScript : MonoBehaviour
{
	public static event Action OnAirstrikeComplete;

	public float strikeTime = 2f;
	public float damage = 1000f;

	public void launchStrike ()
	{
		gameObject.SetActive(true);
		StartCoroutine(strike());
	}

	IEnumerator strike ()
	{
		yield return new WaitForSeconds(strikeTime);
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
			enemy.GetComponent<EnemyScript>().setDamage(damage);
		gameObject.SetActive(false);
		if (OnAirstrikeComplete != null)
			OnAirstrikeComplete();
	}
}
