using UnityEngine;

// A failed server call's message with Retry and Close buttons.
public class ErrorScreenHandler : MonoBehaviour
{
	public TextMesh messageText;
	System.Action retry;

	public void ShowErrorScreen(string message, System.Action onRetry)
	{
		messageText.text = message;
		retry = onRetry;
		gameObject.SetActive(true);
	}

	void OnRetryPressed()
	{
		gameObject.SetActive(false);
		retry();
	}

	void OnClosePressed()
	{
		gameObject.SetActive(false);
	}
}
