/*
 * Places the player at the mission's start point and relays level events. While enabled it
 * subscribes to EnemySpawnManager.OnLevelCompleted and LevelCompleteFailScript.OnContinuePressed,
 * and it unsubscribes on disable so the static events hold no reference to a disabled handler.
 * setStartingPosition must run before startMovement or onContinuePressed, because both read the
 * currentStartPos it sets.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {
	public PlayerScript player;
	public HudScript hud;
	public Transform[] SADstartingPos;
	public Transform[] PABstartingPos;
	
	public EnemySpawnManager levelSpawnManager;
	
	public LevelData lvlData;
	
	int posNumber;
	
	Transform currentStartPos;
	
	void OnEnable () {
		// When LMC.isTestMode is set, the inspector-assigned lvlData is written into
		// LMC.currentLevelData.
		if(LMC.isTestMode) {
	        LMC.currentLevelData = lvlData;
		}
	    EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
        LevelCompleteFailScript.OnContinuePressed += onContinuePressed;
	}
	
	void OnDisable() {
	    EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
        LevelCompleteFailScript.OnContinuePressed -= onContinuePressed;
    }
	
	// used for initialization
	void Start () {	
		
	}
	
	public void setStartingPosition() {
		// The mission type selects the position array, and the level data's index must be within
		// its bounds. Other mission types leave the player and currentStartPos unchanged.
		switch (LMC.currentLevelData.missionType) {
			case LevelData.MissionType.StandAndDeliver:
				posNumber = LMC.currentLevelData.SADLevelPosition;
				currentStartPos = SADstartingPos[posNumber];
                player.transform.position = currentStartPos.transform.position;
                player.transform.eulerAngles = currentStartPos.transform.eulerAngles;
			break;
			
			case LevelData.MissionType.PointAtoB:
				posNumber = LMC.currentLevelData.PABLevelPosition;
				currentStartPos = PABstartingPos[posNumber];
			
                player.transform.position = currentStartPos.transform.position;
                player.transform.eulerAngles = currentStartPos.transform.eulerAngles;
			break;
		}
	}
	
	public void startMovement() {
		player.directStart(currentStartPos.transform.position);
		levelSpawnManager.startSpawning();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnLevelComplete()
    {
        player.hideGuns();
        // Saves Constants.Selected_Level as the level number, which LevelSelection reads to choose
        // its current slot.
        PreferenceManager.setLevelNumber(Constants.Selected_Level);      
        player.controlScript.enabled = false;
        hud.lvlComplete();
    }

    /// <summary>
    /// Resets shared Constants, hides the used start marker and gives control back to the player.
    /// </summary>
    public void onContinuePressed()
    {
        Constants.reset();
        
        currentStartPos.gameObject.SetActive(false);
        player.controlScript.enabled = true;
    }
}
