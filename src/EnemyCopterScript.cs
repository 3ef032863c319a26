using UnityEngine;

public class EnemyCopterScript : EnemyScript
{
	public void onCopterSpawnSAD (SADLevelManager.EnemyData data)
	{
		spawn(data, null);
	}

	public void onCopterSpawnPAB (SADLevelManager.EnemyData data, Transform exit)
	{
		spawn(data, exit);
	}
}
