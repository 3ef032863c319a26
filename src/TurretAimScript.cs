/*
 * After the frame's updates, casts a ray along this object's forward axis. When the ray hits an
 * enemy tank or SAM, AimSprite moves to that target's screen position; otherwise the sprite is
 * parked at x = −200.
 */
using UnityEngine;

public class TurretAimScript : MonoBehaviour {
	
	private float targetRetireTime;
	public GameObject AimSprite;
	private Camera MainCameraObject;
	private Vector3 screenPos;
	public bool isTargeted;
	private float resetTime = .2f;
	
	void Start () {
		targetRetireTime = 0;
		isTargeted = false;
		MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();
	}

	void LateUpdate () {
		targetRetireTime += 1*Time.deltaTime;
		RaycastHit hit;
		Vector3 forward = gameObject.transform.TransformDirection(Vector3.forward);
		if (Physics.Raycast(gameObject.transform.position, forward, out hit))
		{
			if(hit.collider.gameObject.CompareTag("EnemyTank") || hit.collider.gameObject.CompareTag("SAM"))
			{
				screenPos = MainCameraObject.WorldToScreenPoint(hit.collider.gameObject.transform.position); 
				targetRetireTime = 0;
				isTargeted = true;
			}
			else
			{
				// A lock holds for resetTime (0.2 s) after the last enemy hit. A ray that hits
				// nothing leaves isTargeted unchanged.
				if (targetRetireTime > resetTime)
				{
					targetRetireTime = 0;
					isTargeted = false;
				}
			}
		}
		if (isTargeted)
		{
			AimSprite.transform.localPosition = new Vector3(screenPos.x,screenPos.y , 0);
		}
		else
		{
			AimSprite.transform.localPosition =  new Vector3(-200, 0, 0);
		}
	}
}
