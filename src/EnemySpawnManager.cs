/*
 * Runs one level's enemy spawning from the static level state in LMC. Awake must run before
 * startSpawning: it builds SADLevelManager from LMC.currentLevelData, sets the remaining-enemy
 * count and spawn interval, fills the object pools, and collects spawn points for the mission
 * type. startSpawning then starts a coroutine that repeatedly picks an enemy id and spawns a
 * pooled enemy at the next round-robin start point; PointAtoB enemies also receive a paired exit
 * point. Kill and escape events from EnemyScript end the level through the shared flag
 * LMC.gameplayOver. A kill that empties the count raises OnLevelCompleted after a delay, and
 * enough escapes kill the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemySpawnManager : MonoBehaviour {
	
	/// <summary>
	/// Indexed by the level's SADLevelPosition or PABLevelPosition. Each entry supplies the parent
	/// objects whose children are the spawn points.
	/// </summary>
	public LevelPositionData[] SADlevelPositionData;
	public LevelPositionData[] PABlevelPositionData;
	
	float mStartSpawnDelay = 3.0f;
	/// <summary>
	/// Awake overwrites this with levelTime divided by the total enemy count; a 120 second level
	/// with 40 enemies spawns one every 3 seconds.
	/// </summary>
	float spawnTimer = 1.0f; 
			
	/// <summary>
	/// Wait applied after the last kill, or after the StandAndDeliver loop ends, before
	/// OnLevelCompleted is raised.
	/// </summary>
	public float levelCompleteOrBossShowDelay;
	
	public static event Action OnLevelCompleted;
	
	public EnemySoldierScript simpleSoldierPrefab;
	public EnemyCommandoScript commandoPrefab;
	public EnemyHUMVScript humVPrefab;
	public EnemyTankScript tankPrefab;
	public EnemyCopterScript helicopterPrefab;

	public GameObject LevelCompleteFailPrefab;

	LevelManager levelManagerScript;
	
	List<GameObject> soldierStartSpawnPointList;
	List<GameObject> tankStartSpawnPointList;
	List<GameObject> copterStartSpawnPointList;
	
	List<GameObject> soldierExitSpawnPointList;
	List<GameObject> tankExitSpawnPointList;
	List<GameObject> copterExitSpawnPointList;
	
	
	public LevelData lvlData;
	
	public PlayerScript player;
	
	/// <summary>
	/// These are static events, so unsubscribing in OnDisable stops a disabled or destroyed manager
	/// from still receiving calls.
	/// </summary>
	void OnEnable()
	{
		EnemyScript.OnEnemyExit += enemyExitPAB;
		EnemyScript.OnEnemyKilled += enemyKilled;
	}
	
	void OnDisable()
	{
		EnemyScript.OnEnemyExit -= enemyExitPAB;
		EnemyScript.OnEnemyKilled -= enemyKilled;
	}
	
	public HudScript hud;
	
	void enemyExitPAB()
	{
		// Escapes count only while gameplay runs. Once the player is dead, escapes are still
		// counted and logged, but the HUD is not updated.
		if(LMC.gameplayOver == false)
		{
			LMC.g_enemiesEscaped++;
			
			GA.API.Design.NewEvent("Level"+Constants.Selected_Level+":EnemyEscaped"+LMC.g_enemiesEscaped);
			
			if(player.isPlayerDead()==true)
			{
				return;
			}
			
			// With a PABEscapeCount of 5, the fifth escape kills the player. Setting gameplayOver
			// also stops PointAtoBpawnRoutine from spawning.
			if(LMC.g_enemiesEscaped>=LMC.currentLevelData.PABEscapeCount)
			{
				player.setDamage(999999);
				LMC.gameplayOver = true;
			}
			
			hud.updateHUD();
		}
	}
	
	void enemyKilled()
	{
		// Kills are worked out as total minus remaining, and this runs before the gameplayOver
		// check, so the analytics event is sent even after the level has ended.
		int kills = getLevelManager().getTotalEnemies() - LMC.g_enemyUnitsRemaining;
		
		GA.API.Design.NewEvent("Level"+Constants.Selected_Level+":EnemyKilled"+kills);
		
		if(LMC.gameplayOver == false)
		{
			if(LMC.g_enemyUnitsRemaining<=0)
			{
				// gameplayOver is set at once so later kills don't schedule completion again. It
				// also makes SADSpawnRoutine skip its own OnLevelCompleted, so the event is raised
				// once.
				Invoke("showLevelComplete",levelCompleteOrBossShowDelay);
				LMC.gameplayOver = true;
			}
		}
	}
	
	SADLevelManager sadLvlManager;
		
	void Awake()
	{
		// In test mode the level comes from the lvlData field set in the inspector instead of the
		// level already chosen.
		if(LMC.isTestMode == true)
			LMC.currentLevelData = lvlData;
		
		// LMC.currentLevelData must be final here, because the manager, counts, timer and pools
		// built below all read it.
		sadLvlManager = new SADLevelManager(LMC.currentLevelData);
		levelManagerScript = new LevelManager();
		
		LMC.g_enemyUnitsRemaining = sadLvlManager.getTotalEnemies();
		
		spawnTimer = LMC.currentLevelData.levelTime / sadLvlManager.getTotalEnemies(); 
			
		createPools();
		
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			saveSpawnPoints(LMC.currentLevelData.SADLevelPosition);
			break;
		case LevelData.MissionType.PointAtoB:
			saveSpawnPoints(LMC.currentLevelData.PABLevelPosition);
			break;
		}
	}
	
	void createPools()
	{
		if(LMC.currentLevelData.unitType == LevelData.UnitType.Cop)
		{
			simpleSoldierPrefab.animScript.eClass = LMC.EnemyClass.Cop;
			commandoPrefab.animScript.eClass = LMC.EnemyClass.Cop;
			humVPrefab.animScript.eClass = LMC.EnemyClass.Cop;
			tankPrefab.animScript.eClass = LMC.EnemyClass.Cop;
		}
		else
		{
			simpleSoldierPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
			commandoPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
			humVPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
			tankPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
		}
		
		
		// enemyCount must hold at least five sizes, in this order: soldier, commando, HUMV, copter
		// (index 3), tank (index 4).
		ObjectPool.CreatePool<EnemySoldierScript>(simpleSoldierPrefab,
		                                          LMC.currentLevelData.enemyCount[0]);
		
		ObjectPool.CreatePool<EnemyCommandoScript>(commandoPrefab,
		                                           LMC.currentLevelData.enemyCount[1]);
		
		ObjectPool.CreatePool<EnemyHUMVScript>(humVPrefab,
		                                       LMC.currentLevelData.enemyCount[2]);
		
		ObjectPool.CreatePool<EnemyCopterScript>(helicopterPrefab,
		                                         LMC.currentLevelData.enemyCount[3]);
		
		ObjectPool.CreatePool<EnemyTankScript>(tankPrefab,
		                                         LMC.currentLevelData.enemyCount[4]);
	}
	
	/// <summary>
	/// The coroutines are started by name, so these strings must match the method names exactly.
	/// </summary>
	public void startSpawning()
	{
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			StartCoroutine("SADSpawnRoutine");
			break;
		case LevelData.MissionType.PointAtoB:
			StartCoroutine("PointAtoBpawnRoutine");
			break;
		}
	}
	
	IEnumerator spawnRoutine()
	{
		yield return new WaitForSeconds(mStartSpawnDelay);
		
		while(LMC.g_enemyUnitsRemaining>0)
		{
			// While paused nothing spawns, but the wait still runs, so pausing delays spawns
			// instead of queuing them.
			if(Methods.isPaused()==false)
			{
				spawnEnemy(levelManagerScript.generateEnemySpawnId());
				// The next wait is random, for example 425 / 100 gives 4.25 seconds. This routine
				// is not started by startSpawning.
				spawnTimer = (Methods.getRandomNumber(300,550)/100.0f);
			}
			
			yield return new WaitForSeconds(spawnTimer);
		}
		
		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
		if(OnLevelCompleted != null)
			OnLevelCompleted();
	}
	
	void showLevelComplete()
	{
		if(OnLevelCompleted != null)
			OnLevelCompleted();
	}
	
	IEnumerator SADSpawnRoutine()
	{
		yield return new WaitForSeconds(LMC.currentLevelData.startDelay);
		
		// The loop ends only when LMC.g_enemyUnitsRemaining drops to zero.
		while(LMC.g_enemyUnitsRemaining>0)
		{
			if(Methods.isPaused()==false)
			{
				spawnEnemy(sadLvlManager.generateSADEnemyId());
			}
			yield return new WaitForSeconds(spawnTimer);
		}
		
		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
		if(OnLevelCompleted != null && LMC.gameplayOver == false)
			OnLevelCompleted();
	}
	
	IEnumerator PointAtoBpawnRoutine()
	{
		yield return new WaitForSeconds(LMC.currentLevelData.startDelay);
		
		// This loop never exits on its own. After gameplayOver it keeps waiting but spawns
		// nothing, until the coroutine is stopped or its GameObject is deactivated or destroyed.
		while(true)
		{
			// At most 12 units are kept in the scene. This method only ever increments the
			// counter.
			if(Methods.isPaused()==false && LMC.gameplayOver == false && LMC.totalEnemyUnitsInScene < 12)
			{
				spawnEnemy(sadLvlManager.generatePABEnemyId());
				LMC.totalEnemyUnitsInScene++;
			}
				
			yield return new WaitForSeconds(spawnTimer);
		}
	}

	private void spawnEnemy(int pEnemyType)
	{
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			spawnEnemySAD(pEnemyType);
			break;
		case LevelData.MissionType.PointAtoB:
			spawnEnemyPAB(pEnemyType);
			break;
		}
	}
	
	private void spawnEnemySAD(int pEnemyType)
	{
		// An id of 404 spawns nothing.
		if(pEnemyType == 404)
			return;
		
		switch(pEnemyType)
		{
		case (int)LMC.ENEMY_UNIT.Soldier:
		
			EnemySoldierScript soldier = ObjectPoolExtensions.Spawn(
				                                               simpleSoldierPrefab,
				                                               getSoldierStartFixedSpawnPoint());
			soldier.playStepSound();
		
			soldier.onSoldierSpawnSAD(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Soldier));
			break;
		case (int)LMC.ENEMY_UNIT.Commando:
			
			EnemyCommandoScript rocket = ObjectPoolExtensions.Spawn(commandoPrefab,getSoldierStartFixedSpawnPoint());
		
			rocket.onRocketSpawnSAD(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Commando));
			break;
		case (int)LMC.ENEMY_UNIT.HUMV:
			
			EnemyHUMVScript humv = ObjectPoolExtensions.Spawn(humVPrefab,getTankStartFixedSpawnPoint());
			
			humv.onHUMVSpawnSAD(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.HUMV));
			
			break;
		case (int)LMC.ENEMY_UNIT.Tank:
			
			EnemyTankScript tank = ObjectPoolExtensions.Spawn(tankPrefab,getTankStartFixedSpawnPoint());
			
			tank.onTankSpawnSAD(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Tank));
			
			break;
		case (int)LMC.ENEMY_UNIT.Copter:
			
			EnemyCopterScript copter = ObjectPoolExtensions.Spawn(helicopterPrefab,getCopterStartFixedSpawnPoint());
			
			copter.onCopterSpawnSAD(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Copter));
			break;
		case (int)LMC.ENEMY_UNIT.Squad:
			
			// A squad spawns each member id through spawnEnemy and stops early once
			// Constants.totalSpawn exceeds the level's total. In PointAtoB a squad id spawns
			// nothing.
			int [] squadArr = levelManagerScript.getEnemySquad();
			
			for (int i = 0; i < squadArr.Length; i++) {
				
				if(Constants.totalSpawn>levelManagerScript.getCurrentLevelTotalEnemies())
					return;
				
				spawnEnemy(squadArr[i]);
			}
			
			break;
		default:
			break;
		}
	}
	
		
	private void spawnEnemyPAB(int pEnemyType)
	{
		if(pEnemyType == 404)
			return;
		
		switch(pEnemyType)
		{
		case (int)LMC.ENEMY_UNIT.Soldier:
		
			EnemySoldierScript soldier = ObjectPoolExtensions.Spawn(
				                                               simpleSoldierPrefab,
				                                               getSoldierStartFixedSpawnPoint());
			soldier.playStepSound();
		
			soldier.onSoldierSpawnPAB(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Soldier),
				                          							   getSoldierExitFixedSpawnPoint());
			break;
		case (int)LMC.ENEMY_UNIT.Commando:
			
			EnemyCommandoScript rocket = ObjectPoolExtensions.Spawn(commandoPrefab,getSoldierStartFixedSpawnPoint());
		
			rocket.onRocketSpawnPAB(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Commando),getSoldierExitFixedSpawnPoint());
			break;
		case (int)LMC.ENEMY_UNIT.HUMV:
			
			EnemyHUMVScript humv = ObjectPoolExtensions.Spawn(humVPrefab,getTankStartFixedSpawnPoint());
			
			humv.onHUMVSpawnPAB(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.HUMV),getTankExitFixedSpawnPoint());
			
			break;
		case (int)LMC.ENEMY_UNIT.Tank:
			
			EnemyTankScript tank = ObjectPoolExtensions.Spawn(tankPrefab,getTankStartFixedSpawnPoint());
			
			tank.onTankSpawnPAB(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Tank),getTankExitFixedSpawnPoint());
			
			break;
		case (int)LMC.ENEMY_UNIT.Copter:
			
			EnemyCopterScript copter = ObjectPoolExtensions.Spawn(helicopterPrefab,getCopterStartFixedSpawnPoint());
			
			copter.onCopterSpawnPAB(sadLvlManager.getEnemyData((int)LMC.ENEMY_UNIT.Copter),getCopterExitFixedSpawnPoint());
			break;
		case (int)LMC.ENEMY_UNIT.Squad:
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Each cursor walks its list round-robin: with three points the order is 0, 1, 2, 0. A list
	/// must be non-empty, because index 0 is read after the reset.
	/// </summary>
	int spc = 0;
	Vector3 getSoldierStartFixedSpawnPoint()
	{
		if(spc == soldierStartSpawnPointList.Count)
			spc = 0;
		
		return soldierStartSpawnPointList[spc++].transform.position;
	}
	
	int tpc = 0;
	Vector3 getTankStartFixedSpawnPoint()
	{
		if(tpc == tankStartSpawnPointList.Count)
			tpc = 0;
		
		return tankStartSpawnPointList[tpc++].transform.position;
	}

	int cpc = 0;
	Vector3 getCopterStartFixedSpawnPoint()
	{
		if(cpc == copterStartSpawnPointList.Count)
			cpc = 0;
		
		return copterStartSpawnPointList[cpc++].transform.position;
	}
	
	int espc = 0;
	/// <summary>
	/// Returns the Transform rather than a position, because the PAB spawn calls take it as the
	/// exit. Only PABSavePoint fills the exit lists, so these getters work only in PointAtoB.
	/// </summary>
	Transform getSoldierExitFixedSpawnPoint()
	{
		if(espc == soldierExitSpawnPointList.Count)
			espc = 0;
		
		return soldierExitSpawnPointList[espc++].transform;
	}
	
	int etpc = 0;
	Transform getTankExitFixedSpawnPoint()
	{
		if(etpc == tankExitSpawnPointList.Count)
			etpc = 0;
		
		return tankExitSpawnPointList[etpc++].transform;
	}

	int ecpc = 0;
	Transform getCopterExitFixedSpawnPoint()
	{
		if(ecpc == copterExitSpawnPointList.Count)
			ecpc = 0;
		
		return copterExitSpawnPointList[ecpc++].transform;
	}
	
	void saveSpawnPoints(int lvlPos)
	{
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			SADSavePoint(lvlPos);
			break;
		case LevelData.MissionType.PointAtoB:
			PABSavePoint(lvlPos);
			break;
		}
	}

	/// <summary>
	/// The spawn points are the direct children of each parent, kept in hierarchy order.
	/// </summary>
	void SADSavePoint(int lvlPos)
	{
		soldierStartSpawnPointList = new List<GameObject>();
		foreach (Transform item in SADlevelPositionData[lvlPos].SoldierSpawnPointParent.transform) {
			soldierStartSpawnPointList.Add(item.gameObject);
		}
		
		tankStartSpawnPointList = new List<GameObject>();
		foreach (Transform item in SADlevelPositionData[lvlPos].TankSpawnPointParent.transform) {
			tankStartSpawnPointList.Add(item.gameObject);
		}
		
		copterStartSpawnPointList = new List<GameObject>();
		foreach (Transform item in SADlevelPositionData[lvlPos].CopterSpawnPointParent.transform) {
			copterStartSpawnPointList.Add(item.gameObject);
		}
	}
	
	/// <summary>
	/// Each parent must have children named "Start" and "Exit". A missing one makes FindChild
	/// return null, and reading .gameObject then throws.
	/// </summary>
	void PABSavePoint(int lvlPos)
	{
		GameObject startPoint = null;
		GameObject endPoint = null;
		
		#region Soldier
		soldierStartSpawnPointList = new List<GameObject>();
		soldierExitSpawnPointList = new List<GameObject>();
		
		startPoint = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild("Start").gameObject;
		endPoint = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild("Exit").gameObject;
		
		saveStartAndExitPoints(startPoint,endPoint,soldierStartSpawnPointList,soldierExitSpawnPointList);
		
		#endregion Soldier
		
		#region Tank
		
		tankStartSpawnPointList = new List<GameObject>();
		tankExitSpawnPointList = new List<GameObject>();
		
		startPoint = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild("Start").gameObject;
		endPoint = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild("Exit").gameObject;
		
		saveStartAndExitPoints(startPoint,endPoint,tankStartSpawnPointList,tankExitSpawnPointList);
		
		#endregion Tank
		
		#region Copter
		copterStartSpawnPointList = new List<GameObject>();
		copterExitSpawnPointList = new List<GameObject>();
		
		startPoint = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.FindChild("Start").gameObject;
		endPoint = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.FindChild("Exit").gameObject;
		
		saveStartAndExitPoints(startPoint,endPoint,copterStartSpawnPointList,copterExitSpawnPointList);
		
		#endregion Copter
	}
	
	/// <summary>
	/// Start child "s" + i is paired with exit child "e" + i at the same index, for as many pairs
	/// as Start has children. Exit therefore needs e0 through e(n-1). spawnEnemyPAB calls each
	/// start getter together with its exit getter, so both cursors advance in step and every enemy
	/// leaves by the exit paired with its start.
	/// </summary>
	void saveStartAndExitPoints(GameObject start,GameObject exit,List<GameObject> startList, List<GameObject> endList)
	{
		for (int i = 0; i < start.transform.childCount; i++) {
				startList.Add(start.transform.FindChild("s"+i).gameObject);
				endList.Add(exit.transform.FindChild("e"+i).gameObject);
		}
	}
	
	/// <summary>
	/// One SADLevelManager serves both mission types, and enemyKilled reads its total to work out
	/// kills.
	/// </summary>
	public SADLevelManager getLevelManager()
	{
		return sadLvlManager;
	}
}
