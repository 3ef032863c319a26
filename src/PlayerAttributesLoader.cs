/*
 * Sets up the player's tank when the scene loads. Awake logs mission design events and picks one
 * tank by the stored gun choice or a promo weapon. It then activates that tank, points the follow
 * camera at it, and copies the saved stats onto the tank and the HUD's tempEvent. Start enables
 * one joystick controller and its widget and disables the other, relying on Awake having set tank
 * first.
 */
using UnityEngine;

public class PlayerAttributesLoader : MonoBehaviour {
	
	public GameObject[] tanks;
	public GameObject SingleJoystick; 
	public GameObject DoubleJoystick;

	private static bool isSingleJoystick = true;

	GameObject tank;
	// Use this for initialization
	void Awake () {
        GAManager.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString());
        GAManager.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":Start");
		// Stored gun ids start at 1 while the array is zero-based, so gun 3 selects tanks[2]. A
		// promo retry overrides this with the discounted weapon's id, offset the same way.
		int selectedGun = PreferenceManager.getSelectedGun() - 1;
		if(Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null)
			selectedGun = Constants.discountedWeaponInfo.id - 1;
		 
		tank = tanks[selectedGun];
		tank.SetActive(true);
		
		FindObjectOfType<SmoothFollow>().target = tank.GetComponentInChildren<CameraRotation>().transform;
		
		print("Armor: " + PreferenceManager.getAirGunStability(selectedGun));
		tank.GetComponent<HealthController>().health = PreferenceManager.getAirGunStability(selectedGun);
		
		print("Fire Speed: " + PreferenceManager.getAirGunZoom(selectedGun));
		GameObject.Find("HUDCamera").GetComponent<tempEvent>().rateOfFire = PreferenceManager.getAirGunZoom(selectedGun);
		
		print("Damage: " + PreferenceManager.getAirGunDamage(selectedGun));
		tank.GetComponent<HealthController>().damage = PreferenceManager.getAirGunDamage(selectedGun);
		
		print("Movment: " + PreferenceManager.getAirGunCapacity(selectedGun));
		// Adds to the torque already set on the tank rather than replacing it.
		tank.GetComponent<TankController>().forwardTorque += PreferenceManager.getAirGunCapacity(selectedGun);
	}
	
	void Start() {
		if(isSingleJoystick) {
			tank.GetComponent<DoubleJoyStickController>().enabled = false;
			NGUITools.SetActive(DoubleJoystick, false);
			
			tank.GetComponent<SingleJoyStickController>().enabled = true;
			NGUITools.SetActive(SingleJoystick, true);
		}
		else {
			tank.GetComponent<SingleJoyStickController>().enabled = false;
			NGUITools.SetActive(SingleJoystick, false);
			
			tank.GetComponent<DoubleJoyStickController>().enabled = true;
			NGUITools.SetActive(DoubleJoystick, true);
		}
  	}
}
