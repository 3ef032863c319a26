using UnityEngine;

/// <summary>
/// Keeps the camera distance behind and localHeight above the target, in the target's own axes,
/// looking at it. Both are static so the tuning buttons' values carry over between levels.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public static float distance = 8;
	public static float localHeight = 3;

	public Transform target;
	public float damping = 5;

	void LateUpdate ()
	{
		if (target == null)
			return;
		Vector3 wanted = target.position + target.TransformDirection(new Vector3(0, localHeight, -distance));
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
