using UnityEngine;

// The scenery objects are this object's children.
public class EnvironmentManager : MonoBehaviour
{
	public void SetEnvironmentActive(bool on)
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(on);
	}
}
