using UnityEngine;

// Counts RemainingSeconds down to 0, showing it on text when set.
public class GenericTimer : MonoBehaviour
{
	public float RemainingSeconds;
	public TextMesh text;

	void Update()
	{
		RemainingSeconds = Mathf.Max(RemainingSeconds - Time.deltaTime, 0f);
		if (text != null)
			text.text = System.TimeSpan.FromSeconds(Mathf.Ceil(RemainingSeconds)).ToString();
	}
}
