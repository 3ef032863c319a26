using UnityEngine;

// The rating prompt: rate now (opens the store page, never asks again) or later.
public class RateUsScript : MonoBehaviour
{
	public string storeUrl = "https://play.google.com/store/apps";

	void OnRateNowPressed()
	{
		PreferenceManager.HasRatedUs = true;
		Application.OpenURL(storeUrl);
		Close();
	}

	void OnRateLaterPressed()
	{
		Close();
	}

	// In the menu the prompt slides out and gives input back; elsewhere it is hidden.
	void Close()
	{
		AnimateTweenUsingPositionArray tween = GetComponent<AnimateTweenUsingPositionArray>();
		MainMenu menu = FindObjectOfType<MainMenu>();
		if (menu != null)
			menu.SetIgnoreInput(false);
		if (tween != null)
			tween.MoveToPostion(1);
		else
			gameObject.SetActive(false);
	}
}
