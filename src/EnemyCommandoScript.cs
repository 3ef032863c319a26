using UnityEngine;

public class EnemyCommandoScript : EnemyScript
{
	public void onRocketSpawnSAD (SADLevelManager.EnemyData data)
	{
		spawn(data, null);
	}

	public void onRocketSpawnPAB (SADLevelManager.EnemyData data, Transform exit)
	{
		spawn(data, exit);
	}
}
