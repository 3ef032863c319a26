using UnityEngine;

// Its children are the mines: deployMines arms them all; an armed mine blows up (and disarms) when
// an enemy comes within radius, dealing damage to it.
public class PowerMineScript : MonoBehaviour
{
	public float radius = 5f;
	public float damage = 100f;

	public void deployMines ()
	{
		gameObject.SetActive(true);
		foreach (Transform mine in transform)
			mine.gameObject.SetActive(true);
	}

	void Update ()
	{
		foreach (Transform mine in transform)
		{
			if (!mine.gameObject.activeSelf)
				continue;
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
			{
				if (Vector3.Distance(enemy.transform.position, mine.position) < radius)
				{
					enemy.GetComponent<EnemyScript>().setDamage(damage);
					mine.gameObject.SetActive(false);
					break;
				}
			}
		}
	}
}
