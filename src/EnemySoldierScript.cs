using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
	public void onSoldierSpawnSAD (SADLevelManager.EnemyData data)
	{
		spawn(data, null);
	}

	public void onSoldierSpawnPAB (SADLevelManager.EnemyData data, Transform exit)
	{
		spawn(data, exit);
	}

	public void playStepSound ()
	{
		Methods.playSound(audio);
	}
}
