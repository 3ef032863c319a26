/*
 * Forwards a play press to target by sending message; the first press also plays the camera's menu
 * start animation, while later presses, or any after ForceSetHasPlayed, skip it. At start it loops
 * a tween moving depthMask to local x 0.
 */
using UnityEngine;

public class MenuDoorOpenPlayButtonHook : MonoBehaviour {
    public GameObject target;
    public string message;

    public AnimateTweenUsingPositionArray door;
    public AnimateTweenUsingPositionArray bottomBar;
    public Animation cameraAnim;

    public GameObject depthMask;

    /// <summary>
    /// Set by any press or by ForceSetHasPlayed and never cleared.
    /// </summary>
    bool hasPlayed;

    public float shineAnimTime = 1.0f;

	// Use this for initialization
	void Start () {

        
        LeanTween.moveLocalX(depthMask, 0, shineAnimTime).setLoopClamp().setEase(LeanTweenType.easeInOutExpo).setDelay(0.5f);

	}

    void OnPlayHook()
    {
        if (hasPlayed)
        { 
            ButtonPressed();
        }
        else
        {
            cameraAnim.Play("MenuStartCameraAnimation");

            ButtonPressed();
        }
        
    }

    void ButtonPressed()
    {
        hasPlayed = true;
        target.SendMessage(message);
    }

    public void ForceSetHasPlayed()
    {
        hasPlayed = true;
    }
	
}
