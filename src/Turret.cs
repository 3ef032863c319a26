using UnityEngine;

public class Turret : MonoBehaviour 
{
	public Bullet bulletPrefab;
	public Transform gun;

	// Use this for initialization
	void Start () 
	{
		ObjectPoolExtensions.CreatePool(bulletPrefab);
		ObjectPoolExtensions.CreatePool (bulletPrefab.explosionPrefab);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Creates a horizontal plane for intersecting with mouse ray
		Plane plane = new Plane(Vector3.up, transform.position);



		// Creates a ray from the camera to the mouse
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		float distance;

		// If the mouse ray intersects with the plane
		if (plane.Raycast(ray, out distance))
		{
			// Takes the 3D position where ray intersected at plane
			Vector3 targetPoint = ray.GetPoint(distance);

			Vector3 dir = targetPoint - transform.position;
			dir = Vector3.Normalize(dir);
			
			// Rotates towards this point over time
			Quaternion q = Quaternion.LookRotation(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, q, 10 * Time.deltaTime);

			// On mouse button down, spawn bullet and trigger fire
			if (Input.GetMouseButtonDown(0))
			{

				bulletPrefab.Spawn(gun.position, gun.rotation);
			}
		}
	}
}
