/*
 * Lets the player switch between single and double joystick control. Start applies the current
 * mode to the tank's controllers and both NGUI widgets, and each click flips the mode and applies
 * it again.
 */
using UnityEngine;

public class TmpJoyControl : MonoBehaviour {

	public GameObject tank;
	public GameObject SingleJoystick; 
	public GameObject DoubleJoystick;
	
	/// <summary>
	/// Static, so the mode is shared by every instance and outlives a scene reload, and Start
	/// reapplies it.
	/// </summary>
	private static bool isSingleJoystick = true;
	
	void Start () {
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
	
	void OnClick () {
		// Flip first, then enable the new mode's controller and widget while disabling the
		// other's.
		if(isSingleJoystick) 
			isSingleJoystick = false;
		else 
			isSingleJoystick = true;
		

		if(isSingleJoystick) {
			tank.GetComponent<SingleJoyStickController>().enabled = true;
			NGUITools.SetActive(SingleJoystick, true);
			
			tank.GetComponent<DoubleJoyStickController>().enabled = false;
			NGUITools.SetActive(DoubleJoystick, false);
		}
		else {
			tank.GetComponent<SingleJoyStickController>().enabled = false;
			NGUITools.SetActive(SingleJoystick, false);
			
			tank.GetComponent<DoubleJoyStickController>().enabled = true;
			NGUITools.SetActive(DoubleJoystick, true);
			
		}
	}
}
