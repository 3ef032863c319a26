/*
 * On Start, ping-pongs either the object's scale to ScaleFactor or its local position by
 * TranslationVector, with 0.5 s legs. Scale takes precedence if both flags are set, and nothing
 * moves if neither is set.
 */
using UnityEngine;

public class Tank3DTutorialPointerAnimation : MonoBehaviour 
{
	public bool IsScaleAnimation;
	public bool IsTranslationAnimation;
	public Vector3 TranslationVector;
	public float ScaleFactor;

	// Use this for initialization
	void Start() 
	{
		if (IsScaleAnimation)
		{
			LeanTween.scale(gameObject, Vector2.one * ScaleFactor, 0.5f).setLoopPingPong();
		}
		else if (IsTranslationAnimation)
		{
			LeanTween.moveLocal(gameObject, transform.localPosition + TranslationVector, 0.5f).setLoopPingPong();
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}
}
