// The running level's shared state.
public static class LMC
{
	public enum EnemyClass { Cop, Gangster }
	public enum ENEMY_UNIT { Soldier = 0, Commando = 1, HUMV = 2, Copter = 3, Tank = 4, Squad = 5 }

	// Kill points per unit, by ENEMY_UNIT
	public static readonly int[] unitKp = { 1, 2, 3, 4, 5 };

	public static LevelData currentLevelData;
	public static bool isTestMode;
	public static bool gameplayOver;
	public static int g_enemiesEscaped;
	public static int g_enemyUnitsRemaining;
	public static int totalEnemyUnitsInScene;

	public static int calculateKp(LevelData levelData)
	{
		int kp = 0;
		for (int i = 0; i < unitKp.Length; i++)
			kp += levelData.enemyCount[i] * unitKp[i];
		return kp;
	}
}
