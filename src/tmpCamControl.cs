/*
 * Shows the follow camera's height and distance every frame rounded to one decimal, so 2.46 shows
 * as 2.5.
 */
using UnityEngine;

public class tmpCamControl : MonoBehaviour {

	public GameObject heightLabel;
	public GameObject distanceLabel;

	
	void LateUpdate () {
		heightLabel.GetComponent<UILabel>().text = "height: " + Mathf.Round(SmoothFollow.localHeight*10.0f)/10.0f;
		distanceLabel.GetComponent<UILabel>().text = "dist: " + Mathf.Round(SmoothFollow.distance*10.0f)/10.0f;
	}
}
