[System.Serializable]
public class LevelData
{
	public enum MissionType { StandAndDeliver, PointAtoB }
	public enum UnitType { Cop, Gangster }

	public MissionType missionType;
	public UnitType unitType;
	public int SADLevelPosition;
	public int PABLevelPosition;
	public int PABEscapeCount;
	// soldier, commando, HUMV, copter, tank (LMC.ENEMY_UNIT order)
	public int[] enemyCount = new int[5];
	public float levelTime;
	public float startDelay;
}
