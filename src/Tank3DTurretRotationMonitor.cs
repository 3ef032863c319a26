/*
 * Detects the turret lesson from the joystick's turret turn events. Left angles are summed until
 * the total falls below -20, which fires OnLeftDone once. Only after that are right angles summed,
 * and when their total exceeds 20, OnRightDone fires once.
 */
using UnityEngine;

public class Tank3DTurretRotationMonitor : MonoBehaviour 
{
	public static System.Action OnLeftDone;
	public static System.Action OnRightDone;
	private float Left, Right;
	private bool IsLeftDone, IsRightDone;
	private float LearnThreshold = 20;

	private void OnEnable()
	{
		SingleJoyStickController.OnTurnTurretLeft += OnTurnTurretLeft;
		SingleJoyStickController.OnTurnTurretRight += OnTurnTurretRight;
	}

	private void OnDisable()
	{
		SingleJoyStickController.OnTurnTurretLeft -= OnTurnTurretLeft;
		SingleJoyStickController.OnTurnTurretRight -= OnTurnTurretRight;
	}

	// Use this for initialization
	void Start() 
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}

	void OnTurnTurretLeft(float angle)
	{
		if (IsLeftDone)
		{
			return;
		}
		// Positive angles reduce the progress. For example, -8, -8 and -5 sum to -21, which passes
		// the -20 threshold.
		Left += angle;
		if (Left < -1 * LearnThreshold)
		{
			IsLeftDone = true;
			Right = 0;
			OnLeftDone();
		}
	}

	void OnTurnTurretRight(float angle)
	{
		// Right turns made before the left step is done are discarded and do not count later.
		if (!IsLeftDone)
		{
			return;
		}
		if (IsRightDone)
		{
			return;
		}
		Right += angle;
		if(Right > LearnThreshold)
		{
			IsRightDone = true;
			OnRightDone();
		}
	}
}
