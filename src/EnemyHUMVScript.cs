using UnityEngine;

public class EnemyHUMVScript : EnemyScript
{
	public void onHUMVSpawnSAD (SADLevelManager.EnemyData data)
	{
		spawn(data, null);
	}

	public void onHUMVSpawnPAB (SADLevelManager.EnemyData data, Transform exit)
	{
		spawn(data, exit);
	}
}
