using UnityEngine;

// A pooled bullet: flies forward; on the first collider in its way it damages an enemy there,
// leaves a pooled explosion and goes back to its pool. Give the explosion a DestroyScript.
public class Bullet : MonoBehaviour
{
	public GameObject explosionPrefab;
	public float speed = 50f;
	public float damage = 10f;
	public float lifeTime = 3f;

	float age;

	void OnEnable ()
	{
		age = 0f;
	}

	void Update ()
	{
		float step = speed * Time.deltaTime;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, step))
		{
			EnemyScript enemy = hit.transform.GetComponent<EnemyScript>();
			if (enemy != null)
				enemy.setDamage(damage);
			explosionPrefab.Spawn(hit.point);
			gameObject.SetActive(false);
			return;
		}
		transform.position += transform.forward * step;
		age += Time.deltaTime;
		if (age > lifeTime)
			gameObject.SetActive(false);
	}
}
