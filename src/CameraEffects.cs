using UnityEngine;

/// <summary>
/// On the MainCamera-tagged object; acts on its Camera (itself or a child).
/// </summary>
public class CameraEffects : MonoBehaviour {

	public static event System.Action<bool> OnZoomChanged;

	public float zoomFieldOfView = 30;
	public Vector3 shakeAmount = new Vector3(1, 1, 0);
	public float shakeTime = 0.3f;

	private Camera cam;
	private float normalFieldOfView;
	private bool isZoomed;

	void Start ()
	{
		cam = GetComponentInChildren<Camera>();
		normalFieldOfView = cam.fieldOfView;
	}

	public void fireShakeCamera ()
	{
		iTween.ShakeRotation(cam.gameObject, shakeAmount, shakeTime);
	}

	public void changeZoom ()
	{
		isZoomed = !isZoomed;
		cam.fieldOfView = isZoomed ? zoomFieldOfView : normalFieldOfView;
		if (OnZoomChanged != null)
			OnZoomChanged(isZoomed);
	}
}
