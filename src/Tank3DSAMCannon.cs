/*
 * Fires one surface-to-air shot each time the cannon is enabled. OnEnable starts FireRoutine,
 * which recoils the barrel, spawns a rocket and a muzzle effect, and lifts the rocket to
 * ShootHeight with its RocketScript off. The routine then points the rocket at the player, shows a
 * warning disc under the player and drives the rocket down at StrikeSpeed. Once the rocket is
 * destroyed or falls below y = -10, the disc is hidden and IsFiring clears. After TimeBetweenFire,
 * the cannon enables the other cannons under the same parent and disables itself. IsFiring keeps
 * OnEnable from starting a second shot and lets Deactivate wait for the current one.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSAMCannon : MonoBehaviour {
	
	public GameObject BulletPrefab;
	public float ShootHeight;
	public float TimeBetweenFire;
	public float LaunchSpeed;
	public float StrikeSpeed;
	public GameObject FireEffect;
	private Transform Player;
	public Transform WarningDisc;
	private Transform Target;
	
	public GameObject Barrel;
	
	public bool IsFiring;
	
	#region MonoBehaviour
	public GameObject temp;
	void Start ()
	{	
		temp = GameObject.FindGameObjectWithTag("PlayerTank");
		if (temp != null)
			Player = temp.transform;
	}

	void Update () 
	{
		
	}
	
    void OnEnable()
    {
        if (!IsFiring)
            StartCoroutine("FireRoutine");
    }

    #endregion

    // A shot in flight is finished; a cannon disabled then hands over to no sibling.
    void OnDisable()
    {
        if (!IsFiring)
            StopCoroutine("FireRoutine");
    }

    IEnumerator FireRoutine()
	{
		float Recoil = 1;
		float RecoilTime= 0.25f;
		IsFiring = true;
		
		// The barrel drops by Recoil over half of RecoilTime (0.125 s); the completion callback
		// then raises it by the same amount over the other half.
		LeanTween.moveLocalY(Barrel, Barrel.transform.localPosition.y - Recoil, RecoilTime / 2).setOnComplete( () => 
		                                                                                                    {
			LeanTween.moveLocalY(Barrel, Barrel.transform.localPosition.y + Recoil, RecoilTime / 2);
		});
		
		GameObject rocket = Instantiate(BulletPrefab, transform.position, Quaternion.Euler(Vector3.left *90)) as GameObject;
		GameObject fireEffect = Instantiate(FireEffect, transform.position, Quaternion.Euler(Vector3.right *90)) as GameObject;
		
		
		Vector3 targetHeightVector = rocket.transform.position + Vector3.up * ShootHeight;
		float targetAttainedThreshold = 2;
		// RocketScript stays off during the climb and is switched on only after the rocket has
		// been turned toward the player.
		rocket.GetComponent<RocketScript>().enabled = false;
		// The climb ends within 2 units of the point ShootHeight above the spawn position. Each
		// frame moves the rocket LaunchSpeed × deltaTime along its forward axis.
		while(Vector3.Distance(rocket.transform.position, targetHeightVector) > targetAttainedThreshold)
		{
			rocket.transform.Translate(rocket.transform.forward * LaunchSpeed * Time.deltaTime, Space.World);
			yield return new WaitForEndOfFrame();
		}
		rocket.transform.LookAt(Player);
		
		if (Player != null)
		{
			WarningDisc.gameObject.SetActive(true);
			WarningDisc.renderer.enabled = true;
			WarningDisc.position = new Vector3(Player.transform.position.x, WarningDisc.position.y, Player.transform.position.z);
			
		}
		
		rocket.GetComponent<RocketScript>().enabled = true;
		// Unity's null check becomes true once the rocket has been destroyed, so the dive ends
		// then or when the rocket drops below y = -10.
		while(rocket != null && rocket.transform.position.y > - 10)
		{
			rocket.transform.Translate(rocket.transform.forward * StrikeSpeed * Time.deltaTime, Space.World);
			yield return new WaitForEndOfFrame();
		}
		
		WarningDisc.gameObject.SetActive(false);
		
		IsFiring = false;
		if (!enabled)
			yield break;
		
		yield return new WaitForSeconds(TimeBetweenFire);
		EnableSiblingCannon();
	}
	
	private void EnableSiblingCannon()
	{
		// The search starts from the parent, so this cannon is also in the list and is skipped.
		// The other cannons are enabled before this one turns off, and each of them starts its own
		// FireRoutine in OnEnable.
		Tank3DSAMCannon[] cannons = transform.parent.GetComponentsInChildren<Tank3DSAMCannon>();
		foreach(Tank3DSAMCannon cannon in cannons)
		{
			if (cannon != this)
			{
				cannon.enabled = true;
			}
		}
		this.enabled = false;
	} 
	
	public void Deactivate()
	{
		StartCoroutine(DeactivateAfterFire());
	}
	
	/// <summary>
	/// Checks every frame until the current shot has finished, then deactivates the whole
	/// GameObject.
	/// </summary>
	private IEnumerator DeactivateAfterFire()
	{
		while(IsFiring)
		{
			yield return new WaitForEndOfFrame();
		}
		
		gameObject.SetActive(false);
	}
	
}
