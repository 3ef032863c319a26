/*
 * Drives the tank from a touch joystick. The joystick's move event stores the latest drag vector,
 * and Update turns it into track commands, turret yaw and the engine sound. Update then clears the
 * vector, so a frame with no event reads as no input. Turret yaw is kept in turretY and is set
 * again each frame together with the hull's pitch and roll. The turret's local pitch and roll are
 * then zeroed, so it sits flat on the hull. Start reads Tank.TankTurret, so the TankController's
 * turret must already be assigned by then.
 */
using UnityEngine;

public class SingleJoyStickController : MonoBehaviour {

	private const float touchForce = 0.1f;
	private const float touchX = 60;
	private const float touchY = 50;
	private const float turretTorque = 15f;
	
	public CNJoystick joystick;
	public TankController Tank;
	public GameObject TankBody;
	private GameObject turret;
	private float turretY;
	

	/// <summary>
	/// Each frame the turret turns, this is raised with that frame's yaw step, which is positive to
	/// the right and negative to the left; it is null when nothing has subscribed.
	/// </summary>
	public static System.Action<float> OnTurnTurretLeft;
	public static System.Action<float> OnTurnTurretRight;
	private Vector3 DragVector;
	
	float PreviousY;
	float PreviousX;
	float DirectionX;
	float DirectionY;

	private Tank3DSoundManager soundManager;
	
	void OnFingerLifted()
	{
	}
	
	/// <summary>
	/// Subscribes while enabled and unsubscribes on disable, so joystick must be assigned before
	/// this component is enabled.
	/// </summary>
	void OnEnable()
	{
		joystick.JoystickMovedEvent += OnMove;
		joystick.FingerLiftedEvent += OnFingerLifted;
	}
	
	void OnDisable()
	{
		joystick.JoystickMovedEvent -= OnMove;
		joystick.FingerLiftedEvent -= OnFingerLifted;
	}

	

	void OnMove (Vector3 dragVector) {
		DragVector = dragVector;
	}
	
	void Start () {
		turret = Tank.TankTurret;
		turretY = turret.transform.rotation.eulerAngles.y;
		soundManager = FindObjectOfType<Tank3DSoundManager>();
	}

	private float lastVal;
	void Update () 
	{
		// The move sound stops only when the vertical drag equals last frame's value and lies
		// within ±0.1. Any other frame calls Play, which ignores the call if TankMove is already
		// playing.
		if (lastVal == DragVector.y && lastVal < 0.1f && lastVal > -0.1f)
		{
			soundManager.Stop(Tank3DSoundManager.Sound.TankMove);		
		}
		else
		{
			soundManager.Play(Tank3DSoundManager.Sound.TankMove);		
		}
		lastVal = DragVector.y;
		
		// A drag shorter than touchForce (0.1) counts as no input: the tracks stop and the turret
		// is levelled again at its stored yaw.
		if (DragVector.magnitude < touchForce)
		{
			Tank.setIdle();
			turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, turretY, TankBody.transform.rotation.eulerAngles.z);
			turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
		}
		else
		{
			// Vertical drag beyond ±0.3 moves the tank; between those limits it only aims. Pushing
			// forward steers the hull toward the turret instead of straight ahead.
			if (DragVector.y > 0.3)
			{
				Tank.followTurret();
				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, turretY, TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}
			if (DragVector.y < -0.3)
			{
				Tank.moveBackward();
				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, turretY, TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}
			
			if (DragVector.x > 0)
			{
				// Example: x = 0.5 at 60 fps adds 0.5 × 15 × 1/60 = 0.125 to turretY.
				turretY += DragVector.x * turretTorque * Time.deltaTime;

				if(OnTurnTurretRight != null)
					OnTurnTurretRight(DragVector.x * turretTorque * Time.deltaTime);

				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, turretY, TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}
			if (DragVector.x < 0)
			{
				turretY += DragVector.x * turretTorque * Time.deltaTime;

				if(OnTurnTurretLeft != null)
					OnTurnTurretLeft(DragVector.x * turretTorque * Time.deltaTime);

				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, turretY, TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}
			
		}
		DragVector = Vector3.zero;
	}

}
