using UnityEngine;

// The (scaled) time the player takes for a level.
[System.Serializable]
public class LevelTimer
{
	float startedAt;

	public void startTime ()
	{
		startedAt = Time.time;
	}

	public float stopTime ()
	{
		return Time.time - startedAt;
	}
}
