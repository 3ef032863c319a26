using UnityEngine;

// Also turns the object to the matching local rotation (Euler angles) in rotationTarget.
public class AnimateTweenUsingPositionRotationArray : AnimateTweenUsingPositionArray
{
	public Vector3[] rotationTarget;

	public override void MoveToPostion(int index, bool hide = false, float delay = 0f, System.Action onComplete = null)
	{
		LeanTween.rotateLocal(gameObject, rotationTarget[index], time).setDelay(delay).setUseEstimatedTime(true);
		base.MoveToPostion(index, hide, delay, onComplete);
	}
}
