using UnityEngine;

/// <summary>
/// The camera's pivot, a child of the turret: it turns with the turret but stays level when the
/// hull tilts.
/// </summary>
public class CameraRotation : MonoBehaviour {

	void LateUpdate ()
	{
		transform.rotation = Quaternion.Euler(0, transform.parent.eulerAngles.y, 0);
	}
}
