/*
 * Maps keyboard input to the assigned TankController every frame: Space shakes the camera and
 * fires, A and D turn the turret, and the arrow keys drive.
 */
using UnityEngine;
using System.Timers;

public class KeyBoardController : MonoBehaviour
{	
	public TankController Tank;
	
	private void Update()
	{

		if(Input.GetKeyDown(KeyCode.Space)) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
			Tank.fireRocket();
		}
		if (Input.GetKey(KeyCode.A)){
			Tank.turnTurretLeft();
		}
		if (Input.GetKey(KeyCode.D)){
			Tank.turnTurretRight();
		}
		// Releasing any arrow key stops the tracks before the held-key checks below, so an arrow
		// key still held sets its speed again in the same frame.
		if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow))
		{
			Tank.setIdle();
		}
		
		if (Input.GetKey(KeyCode.UpArrow)){
			Tank.moveForward();
		}
		
		if (Input.GetKey(KeyCode.DownArrow)){
			Tank.moveBackward();
		}
		
		if (Input.GetKey(KeyCode.RightArrow)){
			Tank.moveRight();
		}

		if (Input.GetKey(KeyCode.LeftArrow)){
			Tank.moveLeft();
		}

	}
}
