/*
 * Rotates this object about its local y axis by turning horizontal drag gestures into torque on
 * its rigidbody. Drags are ignored while the game is paused or after disableTouchHandler, which
 * also hides workShopCam; enableTouchHandler reverses both.
 */
using UnityEngine;

public class WorkshopTouchHandler : MonoBehaviour
{
    private bool isMovementDisabled = false;
    public DragRecognizer drag;

    float tempX = 0.0f;
    float tempY = 0.0f;

    float rotationX = 0.0f;

    float currentSensitivity = 7;

    public GameObject workShopCam;
    
	// Use this for initialization
	void Start () {
        rotationX = this.transform.localEulerAngles.y;
	}

    void Update()
    {
	
	}

    void OnDrag(DragGesture gesture) 
	{
        if (Methods.isPaused())
        {
            return;
        }
        if (isMovementDisabled)
        {
            return;
        }
        // Torque scales with drag distance, frame time and sensitivity: a 20-unit drag at 0.02
        // seconds per frame gives 20 × 0.14 = 2.8.
        tempX = gesture.DeltaMove.x * (Time.deltaTime * currentSensitivity);
        this.rigidbody.AddRelativeTorque(0.0f, tempX, 0.0f);
    }

    void OnEnable() 
	{
        // Removing the handler in OnDisable keeps the recognizer from calling a disabled
        // component.
        drag.OnGesture += OnDrag;
    }

    void OnDisable() 
	{
        drag.OnGesture -= OnDrag;
    }

    public void enableTouchHandler()
    {
        isMovementDisabled = false;
        workShopCam.SetActive(true);
    }

    public void disableTouchHandler()
    {
        isMovementDisabled = true;
        workShopCam.SetActive(false);
    }
}
