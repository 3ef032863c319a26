/*
 * Drives the in-battle tutorial as a chain of stages. Encounter markers raise events, the turret
 * monitor reports left and right turns, the camera reports zoom, and coroutines poll enemy health.
 * Each stage swaps which hints, buttons, tanks and markers are active and types new guidance into
 * TutorialText. The order is: joystick move, then marker 0 starts the turret turn lesson, then
 * Tank1 is killed, then marker 2 starts the zoom lesson and Tank2 is killed, and finally Tank3 is
 * killed and the text panel is hidden.
 */
using UnityEngine;
using System.Collections;

public class Tank3DGamePlayTutorial : MonoBehaviour 
{
	public Transform ButtonFire;
	public Transform ButtonZoom;
	public Transform ButtonPause;
	public Transform Tank1;
	public Transform Tank2;
	public Transform Tank3;
	public Transform TankEncounter1;
	public Transform TankEncounter2;
	public Transform TankEncounter3;
	public Transform TankEncounter0;
	public Transform ArrowAnimator;

	public Tank3DTurretRotationMonitor TurretMonitor;
	public TextMesh TutorialText;
	public Transform FireButton, ZoomButton;
	public Transform Left, Right;

	public Transform JoystickPressArrow;
	public Transform ZoomArrow;
	
	/// <summary>
	/// Makes OnZoomChanged act only on the first zoom-in. Later zoom changes are ignored.
	/// </summary>
	private bool ZoomDone;
	/// <summary>
	/// Holds the running text coroutine so SetText can stop it before starting another; without
	/// this, two coroutines would keep overwriting TutorialText.
	/// </summary>
	private IEnumerator routine;

	public Tank3DGamePlayTutorial()
	{

	}

	void OnEnable()
	{
		Tank3DEncounter.OnTankEncounter += OnTankEncounter;
		CameraEffects.OnZoomChanged += OnZoomChanged;
	}

	void OnDisable()
	{
		Tank3DEncounter.OnTankEncounter -= OnTankEncounter;
		CameraEffects.OnZoomChanged -= OnZoomChanged;
	}

	void Start()
	{
		SetText("Use Joystick to maneuvre tank along the arrow trail");
		ButtonFire.gameObject.SetActive(false);
		ButtonZoom.gameObject.SetActive(false);
		JoystickPressArrow.gameObject.SetActive(true);
		StartCoroutine(MoveJoystick());
	}

	/// <summary>
	/// Each loop is one 2.5 s cycle: the hint shrinks over 0.5 s, rises 90 units over 1.5 s, and
	/// grows back over 0.5 s. It is then moved down 90 units to its start. The loop ends once the
	/// hint is deactivated, which is checked only at the start of each cycle.
	/// </summary>
	IEnumerator MoveJoystick()
	{
		while(JoystickPressArrow.gameObject.activeSelf)
		{
			LeanTween.scale(JoystickPressArrow.gameObject, Vector2.one * 0.7f, 0.5f).setOnComplete(()=>
            {
               LeanTween.moveLocalY(JoystickPressArrow.gameObject, JoystickPressArrow.transform.localPosition.y + 90, 1.5f).setOnComplete(()=>
               {
                   LeanTween.scale(JoystickPressArrow.gameObject, Vector2.one, 0.5f);
               });
            });
			yield return new WaitForSeconds(2.5f);
			JoystickPressArrow.transform.localPosition = new Vector3(JoystickPressArrow.transform.localPosition.x, JoystickPressArrow.transform.localPosition.y - 90, JoystickPressArrow.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Works like MoveJoystick, but moves the Left hint 90 units left and back, and runs until Left
	/// is deactivated.
	/// </summary>
	IEnumerator TurnJoystick()
	{
		while(Left.gameObject.activeSelf)
		{
			LeanTween.scale(Left.gameObject, Vector2.one * 0.7f, 0.5f).setOnComplete(()=>
			                                                                         {
				LeanTween.moveLocalX(Left.gameObject, Left.transform.localPosition.x - 90, 1.5f).setOnComplete(()=>
				{
					LeanTween.scale(Left.gameObject, Vector2.one, 0.5f);
				});
			});
			yield return new WaitForSeconds(2.5f);
			Left.transform.localPosition = new Vector3(Left.transform.localPosition.x + 90, Left.transform.localPosition.y, Left.transform.localPosition.z);
		}
	}

	void Update()
	{

	}

	/// <summary>
	/// Marker 0 starts the turret lesson, marker 1 may skip it, and marker 2 starts the zoom
	/// lesson; marker 3 has no effect. Marker 0 also activates Tank3 and marker 1 ahead of time.
	/// </summary>
	void OnTankEncounter(int id)
	{
		if (id == 0)
		{
			TankEncounter0.gameObject.SetActive(false);
			TurretMonitor.gameObject.SetActive(true);
			// These handlers are removed again in OnLeftDone, OnRightDone or
			// ByPassLeftRightTurret.
			Tank3DTurretRotationMonitor.OnLeftDone += OnLeftDone;
			Tank3DTurretRotationMonitor.OnRightDone += OnRightDone;
			JoystickPressArrow.gameObject.SetActive(false);
			SetText("Move the joystick leftwards to rotate turret to its left");
			Left.gameObject.SetActive(true);
			StartCoroutine(TurnJoystick());
			Tank3.gameObject.SetActive(true);
			TankEncounter1.gameObject.SetActive(true);
		}
		if (id == 1)
		{
			TankEncounter1.gameObject.SetActive(false);
			// If Tank1 still exists with health above zero when this marker is reached, the turret
			// lesson is cut short and the fire lesson starts. A Transform tests false here once it
			// has been destroyed.
			if(Tank1 && Tank1.GetComponent<HealthController>().health > 0)
			{
				ByPassLeftRightTurret();
			}
		}
		if (id == 2)
		{
			ButtonZoom.gameObject.SetActive(true);
			TankEncounter2.gameObject.SetActive(false);
			IntroduceZoom();
		}
		if (id == 3)
		{

		}
	}

	void OnLeftDone()
	{
		Left.gameObject.SetActive(false);
		Right.gameObject.SetActive(true);
		Tank3DTurretRotationMonitor.OnLeftDone -= OnLeftDone;
		// Ping-pongs the Right hint 20 units to the right and back, so it keeps pointing
		// rightwards.
		LeanTween.moveLocal(Right.gameObject, Right.localPosition + (Vector3.right * 20f) , 0.5f).setLoopPingPong();
		SetText("Move the joystick rightwards to rotate turret to its right");

		GAManager.LogDesignEvent("Welcome:Play:Battle:Joystick");
	}

	void OnRightDone()
	{
		Right.gameObject.SetActive(false);
		Tank3DTurretRotationMonitor.OnRightDone -= OnRightDone;
		TurretMonitor.gameObject.SetActive(false);
		// Tank1 may have been destroyed by now, so it is checked before use.
		if (Tank1)
		{
			Tank1.gameObject.SetActive(true);
		}
		StartCoroutine(WaitTankKill(1));
		ButtonFire.gameObject.SetActive(true);
		SetText("Aim and hit fire button to eliminate enemy");
		FireButton.gameObject.SetActive(true);
		LeanTween.scale(FireButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
	}

	/// <summary>
	/// Leaves the same state as OnRightDone, but does not activate Tank1. Removing a handler that
	/// was never added leaves a C# delegate unchanged, so calling this before or after OnLeftDone
	/// is harmless.
	/// </summary>
	void ByPassLeftRightTurret()
	{
		Left.gameObject.SetActive(false);
		Right.gameObject.SetActive(false);
		Tank3DTurretRotationMonitor.OnLeftDone -= OnLeftDone;
		Tank3DTurretRotationMonitor.OnRightDone -= OnRightDone;
		TurretMonitor.gameObject.SetActive(false);
		StartCoroutine(WaitTankKill(1));
		ButtonFire.gameObject.SetActive(true);
		SetText("Aim and hit fire button to eliminate enemy");
		FireButton.gameObject.SetActive(true);
		LeanTween.scale(FireButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
	}
	
	/// <summary>
	/// Checks the given tank every 2 s until it is destroyed or its HealthController health drops
	/// to zero or below. Tank 1 then reveals marker 2. Tank 2 then brings in Tank3 and starts
	/// waiting on id 3. Tank 3 then ends the tutorial.
	/// </summary>
	IEnumerator WaitTankKill(int id)
	{
		if(id == 1)
		{
			while(Tank1 && Tank1.GetComponent<HealthController>().health > 0)
			{
				yield return new WaitForSeconds(2f);
			}
			FireButton.gameObject.SetActive(false);
			TankEncounter2.gameObject.SetActive(true);

			// The concatenation yields "Welcome:Play:Battle:Joystick:FireTank1".
			GAManager.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + 1);
			ContinuePath();
		}
		if (id == 2)
		{
			while(Tank2 && Tank2.GetComponent<HealthController>().health > 0)
			{
				yield return new WaitForSeconds(2f);
			}

			GAManager.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + 1 + ":Zoom:" + "FireTank" + 2);

			FireButton.gameObject.SetActive(false);
			ButtonFire.gameObject.SetActive(true);
			SetText("Eliminate the incoming tank as well");
			// Tank3 was already activated at marker 0; this activation covers the case where it
			// was turned off in between.
			TankEncounter3.gameObject.SetActive(false);
			Tank3.gameObject.SetActive(true);
			StartCoroutine(WaitTankKill(3));
		}
		if (id == 3)
		{
			while(Tank3 && Tank3.GetComponent<HealthController>().health > 0)
			{
				yield return new WaitForSeconds(2f);
			}

			GAManager.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + 1 + ":Zoom:" + "FireTank" + 2 + ":" + "FireTank" + 3);
			GAManager.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + 1 + ":Zoom:" + "FireTank" + 2 + ":" + "FireTank" + 3 + ":Result");

			ZoomArrow.gameObject.SetActive(false);
			FireButton.gameObject.SetActive(false);
			// Hides the parent of TutorialText, which closes the whole text panel.
			TutorialText.transform.parent.gameObject.SetActive(false);
		}
	}

	void ContinuePath()
	{
		SetText("Good Job! Continue following the arrow trail");
	}

	/// <summary>
	/// The wait on Tank2 starts here, before the player has zoomed. The fire hint stays hidden
	/// until OnZoomChanged reports a zoom-in.
	/// </summary>
	void IntroduceZoom()
	{
		StartCoroutine(WaitTankKill(2));
		ZoomArrow.gameObject.SetActive(true);
		LeanTween.scale(ZoomArrow.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
		SetText("Hit Zoom button to target farther enemies");
		FireButton.gameObject.SetActive(false);
	}

	void OnZoomChanged(bool isZoomed)
	{
		if (ZoomDone)
		{
			return;
		}

		if (isZoomed)
		{
			ButtonFire.gameObject.SetActive(true);
			SetText("While in zoom, aim and press fire button to eliminate enemy threat");
			ZoomArrow.gameObject.SetActive(false);
			FireButton.gameObject.SetActive(true);
			Vector3 firePosition = FireButton.localPosition;
			// Moves the fire hint to local x = -150 and keeps its y and z.
			firePosition.Set(-150, FireButton.localPosition.y, FireButton.localPosition.z);
			FireButton.localPosition = firePosition;
			LeanTween.scale(FireButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
			ZoomDone = true;

			GAManager.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + 1 + ":Zoom");
		}
	}

	void SetText(string text)
	{
		if (routine != null)
		{
			StopCoroutine(routine);
		}
		// The text is resolved with width 28 and typed at 28 characters per second.
		routine = AnimateText(Constants.ResolveTextSize(text, 28), 28);
		StartCoroutine(routine);
	}
	
	/// <summary>
	/// Reveals prefixes of length 1 to n, each 1/speed seconds apart. An empty string leaves
	/// TutorialText unchanged.
	/// </summary>
	IEnumerator AnimateText(string text, int speed)
	{
		for(int i = 1; i<=text.Length; ++i) 
		{
			TutorialText.text = text.Substring(0, i);
			yield return new WaitForSeconds(1f / speed);
		}
	}
}
