using UnityEngine;

/// <summary>
/// Two sticks: the left one drives (up, down, pivot left or right), the right one turns the
/// turret. As with the single stick, a frame without a move event reads as a released stick.
/// </summary>
public class DoubleJoyStickController : MonoBehaviour {

	private const float deadZone = 0.3f;

	public CNJoystick moveJoystick;
	public CNJoystick turretJoystick;
	public TankController Tank;

	private Vector3 moveVector;
	private Vector3 turretVector;
	private Tank3DSoundManager soundManager;

	void OnEnable ()
	{
		moveJoystick.JoystickMovedEvent += OnMove;
		turretJoystick.JoystickMovedEvent += OnTurret;
	}

	void OnDisable ()
	{
		moveJoystick.JoystickMovedEvent -= OnMove;
		turretJoystick.JoystickMovedEvent -= OnTurret;
		Tank.setIdle();
	}

	void OnMove (Vector3 dragVector)
	{
		moveVector = dragVector;
	}

	void OnTurret (Vector3 dragVector)
	{
		turretVector = dragVector;
	}

	void Start ()
	{
		soundManager = FindObjectOfType<Tank3DSoundManager>();
	}

	void Update ()
	{
		if (moveVector.y > deadZone)
			Tank.moveForward();
		else if (moveVector.y < -deadZone)
			Tank.moveBackward();
		else if (moveVector.x > deadZone)
			Tank.moveRight();
		else if (moveVector.x < -deadZone)
			Tank.moveLeft();
		else
			Tank.setIdle();

		if (moveVector.magnitude > deadZone)
			soundManager.Play(Tank3DSoundManager.Sound.TankMove);
		else
			soundManager.Stop(Tank3DSoundManager.Sound.TankMove);

		if (turretVector.x > 0)
			Tank.turnTurretRight();
		else if (turretVector.x < 0)
			Tank.turnTurretLeft();

		moveVector = Vector3.zero;
		turretVector = Vector3.zero;
	}
}
