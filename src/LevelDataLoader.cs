public class LevelDataLoader
{
	public const int MissionsPerEpisode = 4;

	// One row per mission, episode after episode:
	// type (0 StandAndDeliver, 1 PointAtoB), unit (0 Cop, 1 Gangster), spawn position, escapes allowed,
	// soldiers, commandos, HUMVs, copters, tanks, level time (s), start delay (s)
	static readonly int[,] missions = {
		{0,1,0,0,  6,0,0,0,0,  60,3},
		{0,1,1,0,  8,2,0,0,0,  70,3},
		{1,1,0,3,  8,2,1,0,0,  80,3},
		{0,1,0,0, 10,3,2,0,0,  90,3},
		{1,0,1,3, 10,3,2,0,1,  90,3},
		{0,0,1,0, 12,4,2,1,1, 100,3},
		{1,0,0,4, 12,4,3,1,1, 110,3},
		{0,0,0,0, 14,5,3,2,2, 120,3},
		{0,1,1,0, 14,5,3,2,2, 120,3},
		{1,1,1,4, 16,5,3,2,2, 130,3},
		{0,1,0,0, 16,6,4,2,3, 140,3},
		{1,1,0,5, 18,6,4,3,3, 150,3},
		{0,0,1,0, 18,7,4,3,3, 150,3},
		{1,0,1,5, 20,7,5,3,4, 160,3},
		{0,0,0,0, 20,8,5,4,4, 170,3},
		{1,0,0,5, 22,8,6,4,5, 180,3},
	};

	static LevelDataLoader instance;
	public static LevelDataLoader Instance
	{
		get { return instance ?? (instance = new LevelDataLoader()); }
	}

	// episode is 1-based; levelIndex is 0-based, within the episode or counted over all missions
	public LevelData getLevelData(int episode, int levelIndex)
	{
		int r = (episode - 1) * MissionsPerEpisode + levelIndex % MissionsPerEpisode;
		LevelData data = new LevelData();
		data.missionType = (LevelData.MissionType)missions[r, 0];
		data.unitType = (LevelData.UnitType)missions[r, 1];
		data.SADLevelPosition = data.PABLevelPosition = missions[r, 2];
		data.PABEscapeCount = missions[r, 3];
		for (int i = 0; i < 5; i++)
			data.enemyCount[i] = missions[r, 4 + i];
		data.levelTime = missions[r, 9];
		data.startDelay = missions[r, 10];
		return data;
	}
}
