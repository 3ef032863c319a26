/*
 * Handles HUD buttons for firing, zoom and reset, and runs the reload cooldown between shots.
 * fireButton fires each player tank's rocket and shakes the main camera. It then blocks further
 * shots until Update has counted rateOfFire seconds, filling reloadBar meanwhile.
 */
using UnityEngine;

public class tempEvent : MonoBehaviour {

	[SerializeField]
	private UISprite reloadBar;
	/// <summary>
	/// Seconds per reload; PlayerAttributesLoader overwrites it from the saved gun stats.
	/// </summary>
	public 	float rateOfFire = 3.0f;
	float reloadTime = 3.0f;
	bool canFire = true;

	void OnClick(){
		if(name.Equals("fireBTN"))
		{
			GameObject[] playerTanks;
			playerTanks = GameObject.FindGameObjectsWithTag("PlayerTank");
			foreach(GameObject playerTank in playerTanks)
			{
				if(playerTank.name.Equals("PlayerTank"))
				{
					playerTank.GetComponent<TankController>().fireRocket();
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
				}
			}
		}
		if(name.Equals("ZoomButton"))
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().changeZoom();
		}
		else if(name.Equals("ResetButton"))
		{
			Application.LoadLevel(0);
		}
	}

	
	public void fireButton(){
		if(!canFire)
			return;		
		
		canFire = false;
		reloadTime = 0.0f;
		reloadBar.fillAmount = 0.0f;
		GameObject[] playerTanks;
		playerTanks = GameObject.FindGameObjectsWithTag("PlayerTank");
		foreach(GameObject playerTank in playerTanks)
		{
			// Unlike OnClick's exact match, Contains also accepts names such as
			// "PlayerTank(Clone)".
			if(playerTank.name.Contains("PlayerTank"))
			{
				playerTank.GetComponent<TankController>().fireRocket();
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
			}
		}
	}

	void Update () {
	
		if(!canFire)
		{
			reloadTime += Time.deltaTime;
			// With rateOfFire 3, the bar is half full after 1.5 seconds. At 3 seconds it is set to
			// full and firing is allowed again.
			reloadBar.fillAmount = reloadTime / rateOfFire;
			
			if(reloadTime >= rateOfFire)
			{
				canFire = true;
				reloadBar.fillAmount = 1.0f;
			}
		}
	}
	
	public void reset(){
		Application.LoadLevel("LevelScene");
	}

	public void zoom()
	{
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().changeZoom();
	}
}
