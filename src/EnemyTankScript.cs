using UnityEngine;

public class EnemyTankScript : EnemyScript
{
	public void onTankSpawnSAD (SADLevelManager.EnemyData data)
	{
		spawn(data, null);
	}

	public void onTankSpawnPAB (SADLevelManager.EnemyData data, Transform exit)
	{
		spawn(data, exit);
	}
}
