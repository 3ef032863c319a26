using UnityEngine;

// Pulses the scale while enabled; back to the first scale when disabled.
public class ScaleAnimation : MonoBehaviour
{
	public float amount = 0.2f;
	public float speed = 6f;
	Vector3 baseScale;

	void Awake()
	{
		baseScale = transform.localScale;
	}

	void Update()
	{
		transform.localScale = baseScale * (1f + amount * Mathf.Abs(Mathf.Sin(Time.time * speed)));
	}

	void OnDisable()
	{
		transform.localScale = baseScale;
	}
}
