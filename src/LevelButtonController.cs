/*
 * A level-select button finds its three state children, looks up its level's data, and shows the
 * level's computed KP on every KPCount label. It shows the current state when the player's XP
 * reaches unlockXP and the locked state otherwise. A press is handed back to the
 * LevelButtonsInitializer that called init.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour 
{

	public int Episode = 1;
	public int level = 1;
	public int unlockXP = 1;
	public string message = "Kill 2 Dragons.";
	public int reward = 10;
	
	public MissionType type;
	public int xp;
	public bool isSniperLevel = true;
	public int kp;
	public GameObject currentState;
	public GameObject lockedState;
	public GameObject previosState;
	private LevelButtonsInitializer initHandler;
	public TextMesh[] missionNoTxt ;
	public TextMesh[] KPCount;
	public Transform bar;

	/// <summary>
	/// The children "SerialCurrent", "SerialNew" and "SerialOld" must exist, or .gameObject fails.
	/// The level is passed zero-based, so level 1 reads index 0. With unlockXP 5, a currentXP of 4
	/// shows the locked state and a currentXP of 5 shows the current one.
	/// </summary>
	public void init(int currentXP,LevelButtonsInitializer initalizer)
	{
		initHandler = initalizer;
		currentState = transform.FindChild ("SerialCurrent").gameObject;
		lockedState = transform.FindChild ("SerialNew").gameObject;
		previosState = transform.FindChild ("SerialOld").gameObject;
		LevelData levelData = LevelDataLoader.Instance.getLevelData (Episode,level - 1);
		// One computed value fills both xp and kp.
		xp = kp = LMC.calculateKp (levelData);
		foreach (TextMesh t in KPCount)
			t.text = kp.ToString ();
		if (unlockXP <= currentXP) {
			currentState.SetActive (true);
			lockedState.SetActive (false);
		}
		else {
			currentState.SetActive (false);
			lockedState.SetActive (true);
		}
	}

	public enum MissionType
	{
		StandAndDeliever=0,
		AtoB= 1
	}

	void OnSerialHuntPressed()
	{
		initHandler.LevelSelected(this);
	}
}
