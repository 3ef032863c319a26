/*
 * Sets the object's height to WarningDiscHeight when it starts. While enabled, it flips its
 * renderer on and off every BlinkTime seconds, so the object blinks.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour {

	public float BlinkTime;
	public static float WarningDiscHeight = -0.1f;
	
	void Start ()
	{
		transform.position = new Vector3(transform.position.x, WarningDiscHeight, transform.position.z);
	}

	void Update () 
	{
		
	}
	
    void OnEnable()
    {
        StartCoroutine("StartBlinking");
    }

   void OnDisable()
    {
      
    }

    IEnumerator StartBlinking()
    {
		while(true)
		{		
			yield return new WaitForSeconds(BlinkTime);
			renderer.enabled = !renderer.enabled;
		}
	}

}
