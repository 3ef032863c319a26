using UnityEngine;

// Picks which unit spawns next from the level's enemy counts.
public class SADLevelManager
{
	public class EnemyData
	{
		public LMC.ENEMY_UNIT unit;
		public float health;
		public float damage;
	}

	// by LMC.ENEMY_UNIT: soldier, commando, HUMV, copter, tank
	static readonly float[] unitHealth = { 10, 20, 60, 80, 150 };
	static readonly float[] unitDamage = { 2, 4, 6, 8, 12 };

	LevelData levelData;
	int[] remaining;

	public SADLevelManager(LevelData data)
	{
		levelData = data;
		remaining = (int[])data.enemyCount.Clone();
		LMC.gameplayOver = false;
		LMC.g_enemiesEscaped = 0;
		LMC.totalEnemyUnitsInScene = 0;
	}

	public int getTotalEnemies()
	{
		return Methods.calculateSum(levelData.enemyCount);
	}

	// A unit not yet spawned, 404 when all are out.
	public int generateSADEnemyId()
	{
		int id = pick(remaining);
		if (id != 404)
			remaining[id]--;
		return id;
	}

	// Units keep crossing the map (escaped ones are replaced) until enough are killed; 404 after.
	// Only kinds with units left to beat are drawn: the level's count less those killed and those on their way.
	public int generatePABEnemyId()
	{
		int[] killed = Constants.getKillCounts();
		for (int i = 0; i < remaining.Length; i++)
			remaining[i] = levelData.enemyCount[i] - killed[i];
		foreach (EnemyScript enemy in Object.FindObjectsOfType(typeof(EnemyScript)))
			remaining[(int)enemy.unit]--;
		return LMC.g_enemyUnitsRemaining > 0 ? pick(remaining) : 404;
	}

	public EnemyData getEnemyData(int unit)
	{
		EnemyData data = new EnemyData();
		data.unit = (LMC.ENEMY_UNIT)unit;
		data.health = unitHealth[unit];
		data.damage = unitDamage[unit];
		return data;
	}

	// A unit drawn by weight of the counts, 404 when they are all 0.
	int pick(int[] counts)
	{
		int r = Random.Range(0, Methods.calculateSum(counts));
		for (int i = 0; i < counts.Length; i++)
		{
			if (r < counts[i])
				return i;
			r -= counts[i];
		}
		return 404;
	}
}
