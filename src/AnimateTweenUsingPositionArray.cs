using UnityEngine;

// Slides the object between the local positions set in positionTarget.
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positionTarget;
	public float time = 0.5f;

	// After delay (unscaled, so it runs while paused) tweens to positionTarget[index]; once there
	// hides the object when hide is set, then calls onComplete.
	public virtual void MoveToPostion(int index, bool hide = false, float delay = 0f, System.Action onComplete = null)
	{
		LeanTween.moveLocal(gameObject, positionTarget[index], time).setDelay(delay).setUseEstimatedTime(true).setOnComplete(() =>
		{
			if (hide)
				gameObject.SetActive(false);
			if (onComplete != null)
				onComplete();
		});
	}
}
