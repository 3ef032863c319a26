/*
 * Nudges the shared follow-camera distance or height by 0.1 per click, choosing which by the
 * clicked object's name.
 */
using UnityEngine;

public class TempCamEventList : MonoBehaviour {

	void OnClick()
	{
		if(name.Equals("decD"))
			SmoothFollow.distance -= 0.1f;
		else if(name.Equals("incD"))
			SmoothFollow.distance += 0.1f;
		else if(name.Equals("decH"))
			SmoothFollow.localHeight -= 0.1f;
		else if(name.Equals("incH"))
			SmoothFollow.localHeight += 0.1f;		
	}
}
