using UnityEngine;

// The scope slider MouseLook turns about z (rotTol per drag unit, between lowZRot and topZRot):
// its angle sets the look's zoom level.
public class ScopeZoomScript : MonoBehaviour
{
	public MouseLook mouseLook;
	public float rotTol = 10f;
	public float lowZRot = 0f;
	public float topZRot = 90f;

	public void UpdateZoomLevel ()
	{
		mouseLook.zoomLevel = Mathf.InverseLerp(lowZRot, topZRot, transform.localEulerAngles.z);
		Constants.ZoomControllerPressed = true;
	}
}
