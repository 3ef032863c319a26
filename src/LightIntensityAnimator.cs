/*
 * Tweens the intensity of every light in lights between minVal and maxVal over time seconds,
 * ping-ponging back and forth without end.
 */
using UnityEngine;

public class LightIntensityAnimator : MonoBehaviour
{
    public Light[] lights;
    public float minVal = 0.5f;
    public float maxVal = 5.0f;
    public float time = 1.0f;

	// Use this for initialization
	void Start ()
	{
        LeanTween.value(gameObject, (float val) =>
        {
            for (int i=0; i<lights.Length; i++)
            {
               lights[i].intensity = val;
            }
        }, minVal, maxVal, time).setLoopPingPong();
	}
	

}
