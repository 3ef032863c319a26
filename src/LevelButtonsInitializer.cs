/*
 * Sets up the level-select list and handles a level choice. Start initialises every child button
 * with the player's XP. LevelSelected copies the chosen button's data into the static Constants,
 * loads its level data into LMC, and tells MainMenu to start play.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour 
{
	private int selectedLevel;
	public static int ButtonController;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	private ScaleAnimation anim;
	
	public static event System.Action OnLevel2Selected = delegate{};

	// Use this for initialization
	void Start () 
	{
		selectedLevel = PreferenceManager.getLevelNumber();
		int currentXP = Constants.getPlayerXp ();
		int totalChildrens = transform.childCount;
		for(int i=0; i<totalChildrens; i++)
		{
			// Each direct child must carry a LevelButtonController, or GetComponent returns null
			// and the call throws.
			transform.GetChild(i).GetComponent<LevelButtonController>().init( currentXP,this);
		}
	}
	


	public void LevelSelected(LevelButtonController info)
	{
		// The level number comes from the button's GameObject name, so a button named "3" selects
		// level 3. A non-numeric name makes int.Parse throw a FormatException.
		selectedLevel = int.Parse(info.gameObject.name);
		GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen:Mission"+selectedLevel);
		Tank3DMenuTutorialManager.SetTutorialLevelTrack(selectedLevel);
		if(selectedLevel==2)
			OnLevel2Selected();
		
		Constants.CashReward = info.reward;
		Constants.Level_Message = info.message;
		Constants.Level_XP = info.xp;
		Constants.Selected_Level = selectedLevel;
		Constants.CurrentLevelRequiresSniper=info.isSniperLevel;
		// Level data here is read from Constants.CURRENT_EPISODE at zero-based index selectedLevel
		// - 1, not from the button's own Episode field.
		LevelData levelData = LevelDataLoader.Instance.getLevelData (Constants.CURRENT_EPISODE,selectedLevel - 1);
		LMC.currentLevelData = levelData;

		FindObjectOfType<MainMenu>().SendMessage("OnPlayButtonPressed");
	}

	/// <summary>
	/// Uses only the x-distance between the content and the button, as a fraction of the content
	/// length. For a content x of 0, a button x of 3 and a ContentLength of 12, Value becomes 0.25.
	/// </summary>
	public void setScrollPos(LevelButtonController info)
	{
		Vector3 pos1 = content.position;
		Vector3 pos2 = info.transform.position;
		pos1.y=0;
		pos1.z=0;
		pos2.y=0;
		pos2.z=0;
		float dist = Vector3.Distance( pos1,pos2);
		scroll.Value = dist/(scroll.ContentLength);
	}
}
