/*
 * Drives a six-wheeled tracked tank by running the two sides at different torques. The movement
 * methods only set speedLeft and speedRight. FixedUpdate applies those speeds as motor torque to
 * the three wheel colliders on each side, halving them first when either middle wheel exceeds
 * speedMax rpm. FixedUpdate also scrolls the track textures, spins the visible tires and sets the
 * backward flag that moveLeft and moveRight read. Speeds stay set until another call changes them,
 * so callers use setIdle to stop the tank. Update rights a player tank that has had no wheel
 * grounded for NO_WHEEL_LIMIT seconds.
 */
using UnityEngine;

public class TankController : MonoBehaviour {
	
	private const float steerTorque = 1.2f;
	private const float steerBiasHigh = 1.05f;
	private const float steerBiasLow = 1f;
	private const float tireDispTorque = 10f;
	private const float turretTorque = 0.2f;
	private const float speedMax = 70;
	private const float NO_WHEEL_LIMIT = 5f;
	
	
	
	private float currentOffsetYRight = 0;
	private float currentOffsetYLeft = 0;
	
	public float forwardTorque = 50f;
	private float backwardTorque = 40f;
	private float speedLeft = 0;
	private float speedRight = 0;
	
	public float chainBias = 0.1f;
	private bool backward = false;
	
	public WheelCollider leftFront;
	public WheelCollider leftMiddle;
	public WheelCollider leftBack;
	public WheelCollider rightFront;
	public WheelCollider rightMiddle;
	public WheelCollider rightBack;
	
	public GameObject rightChain;
	public GameObject leftChain;
	
	public GameObject[] rightTires;
	public GameObject[] leftTires;
	
	public GameObject TankTurret;
	public RocketController rocketController;
	
	private Vector3 locPosOld;
	private float oldSpeed;
	private float no_Wheel_Time;
	
	void Start ()
	{
		locPosOld = transform.localPosition;
		// Reverse torque is two thirds of forward torque: with the default of 50, backwardTorque
		// is about 33.3.
		backwardTorque = forwardTorque * 2 / 3;
		speedLeft = 0;
		speedRight = 0;
		backward = false;
		currentOffsetYRight = 0;
		currentOffsetYLeft = 0;
		// Unless the RocketController sets OverrideDamage, rocket damage is copied from this
		// object's HealthController, so one must be attached here.
		if (!rocketController.OverrideDamage)
		{
			rocketController.damage = gameObject.GetComponent<HealthController>().damage;
		}
	}
	
	public void setIdle()
	{
		speedLeft = 0;
		speedRight = 0;
	}
	
	public void followTurret()
	{
		// Both yaws are brought into the range 0–360 and their difference is wrapped to −180..180.
		// After the subtraction turretAngle is zero, so the choice of move depends on angle alone.
		float angle = (transform.rotation.eulerAngles.y + 360) % 360;
		float turretAngle = (TankTurret.transform.rotation.eulerAngles.y + 360) % 360;
		angle -= turretAngle;
		turretAngle -= turretAngle;
		if (angle < -180) angle += 360;
		if (angle > 180) angle -= 360;
		// Example: with the hull at 350° and the turret at 10°, angle is −20. Since 20 exceeds 5
		// and −20 < 0, the left track drives forward and the right track backward. Within 5° the
		// tank drives straight.
		if (turretAngle + NO_WHEEL_LIMIT > Mathf.Abs(angle))
		{
			moveForward();
		}
		else if (angle > turretAngle)
		{
			// With forwardTorque 50, the left track gets −60 and the right track gets 50 × 1.2 ×
			// 1.05 × 1.1 = 69.3.
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		else if (angle < turretAngle)
		{
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
	}
	
	
	public void moveForward()
	{
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
	}
	
	public void moveBackward()
	{
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
	}
	
	public void moveLeft()
	{
		// FixedUpdate sets backward only while both middle wheels turn below −2 rpm. While
		// backward is set, the signs of the two track speeds are swapped.
		if (!backward)
		{
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		else
		{
			speedLeft = forwardTorque * steerTorque * steerBiasLow;
			speedRight = -forwardTorque * steerTorque * steerBiasHigh * 1.1f;			
		}
	}

	public void moveRight()
	{
		if (!backward)
		{
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
		else
		{
			speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
			speedRight = forwardTorque * steerTorque * steerBiasLow;
		}
	}
	
	/// <summary>
	/// Rotates the turret a fixed 0.2 about its local Y axis on each call, so when called every
	/// frame the turn rate follows the frame rate.
	/// </summary>
	public void turnTurretLeft()
	{
		TankTurret.transform.Rotate(new Vector3(0, -turretTorque, 0));
	}
	
	public void turnTurretRight()
	{
		TankTurret.transform.Rotate(new Vector3(0, turretTorque, 0));
	}
	
	public void fireRocket()
	{


		if (gameObject.CompareTag("PlayerTank")) FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.TankFire);

		RaycastHit hit;
		Vector3 forward = new Vector3(0,0,100);
		forward = rocketController.transform.TransformDirection(forward);
		Debug.DrawLine(rocketController.transform.position, forward*1000);
	// When exactly one enemy remains, a raycast along the launcher's forward axis checks whether
	// this shot would kill an enemy tank or SAM, and only logs the result. The rocket fires in
	// either case.
	if (FindObjectOfType<Tank3DLevelController>().RemainingEnemies() == 1)
	{
		if (Physics.Raycast(rocketController.transform.position, forward, out hit)) {
			if (hit.collider.CompareTag("EnemyTank") || hit.collider.CompareTag("SAM")) {
				if (hit.collider.GetComponentInChildren<HealthController>().health - rocketController.damage <= 0) {
					print (hit.collider.name);
					Debug.Log("{{{{{{{{{{{{{{{{{{{{{KILLSHOT}}}}}}}}}}}}}}}}}}}}}");
				}
			}
		}
	}
		rocketController.fire();



	}

	public void FireRocket (RocketController controller, Transform player)
	{
		controller.fire(player);
	}
	
	public void FireCannon()
	{
		rocketController.fireBullets();
	}

	void Update()
	{
		if (CompareTag("PlayerTank"))
		{
        // Any grounded wheel resets the airborne timer. After 5 s with no wheel grounded, a player
        // tank is lifted 1 unit and its pitch and roll are cleared, keeping its heading.
        if (leftFront.isGrounded || leftMiddle.isGrounded || leftBack.isGrounded ||
            rightFront.isGrounded || rightMiddle.isGrounded || rightBack.isGrounded)
		{
			 no_Wheel_Time = 0;
		}
		else
		{
			 no_Wheel_Time += Time.deltaTime;
			if (no_Wheel_Time >= NO_WHEEL_LIMIT)
			{
				transform.Translate(0, 1, 0, Space.World);
				 transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);	
		       		 no_Wheel_Time = 0;
			}
		}
		}		
	}

	void FixedUpdate()
	{
		//checking the between speed to restrict the Tank to be crazy
		if (Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax)
		{
			// The halving changes the stored speeds themselves. It therefore compounds on every
			// physics step while a middle wheel stays above 70 rpm, until a movement method sets
			// the speeds again.
			speedLeft /= 2;
			speedRight /= 2;
		}

        leftFront.motorTorque = speedLeft;
        leftMiddle.motorTorque = speedLeft;
        leftBack.motorTorque = speedLeft;
        rightFront.motorTorque = speedRight;
        rightMiddle.motorTorque = speedRight;
        rightBack.motorTorque = speedRight;

		//spinning the chain
		currentOffsetYLeft += -leftMiddle.rpm * Time.deltaTime * chainBias;
		// Each step adds −rpm × deltaTime × chainBias to the offset. For example, 100 rpm over a
		// 0.02 s step with a bias of 0.1 moves it by −0.2. Either chain can be left unassigned.
		if (leftChain != null)
			leftChain.renderer.material.mainTextureOffset = new Vector2(0, currentOffsetYLeft);
		currentOffsetYRight += -rightMiddle.rpm * Time.deltaTime * chainBias;
		if (rightChain != null)
			rightChain.renderer.material.mainTextureOffset = new Vector2(0, currentOffsetYRight);

		//spinning the tires
		foreach (GameObject tire in rightTires)
		{
			tire.transform.Rotate(rightMiddle.rpm * tireDispTorque * Time.deltaTime, 0, 0);
		}
		foreach (GameObject tire in leftTires)
		{
			tire.transform.Rotate(leftMiddle.rpm * tireDispTorque * Time.deltaTime, 0, 0);
		}

		backward = false;
		// backward requires both middle wheels to turn below −2 rpm, so a pivot turn, where the
		// tracks turn in opposite directions, never counts as reversing.
		if (rightMiddle.rpm < -2 && leftMiddle.rpm < -2)
		{
			backward = true;
		}

		//adding Down force
		rigidbody.AddForce(transform.up * - 100 * Time.deltaTime);

	}

}
