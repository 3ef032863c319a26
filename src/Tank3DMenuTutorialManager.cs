/*
 * Chooses which menu tutorial to show from three PlayerPrefs integers. On Start it enables the
 * pre-play tutorial if that has not been finished. Otherwise it enables the post-play tutorial
 * when that is unfinished, the level track is exactly 3, and MainMenu allows tutorials. When
 * neither applies it allows the back action. RunTutorialAfterCheck repeats only the post-play
 * check, so the upgrades tutorial can start after Start has run.
 */
using UnityEngine;

public class Tank3DMenuTutorialManager : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs keys; the helpers below read and write all three.
	/// </summary>
	public static string TANK3D_PREPLAY_TUTORIAL_IS_DONE = "TANK3D_PREPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_POSTPLAY_TUTORIAL_IS_DONE = "TANK3D_POSTPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_TUTORIAL_LEVEL_TRACK = "TANK3D_TUTORIAL_LEVEL_TRACK";
	public static bool IsGameplayDone;
	public Tank3DBeforePlayTutorial PrePlayTutorial;
	public Tank3DPostPlayTutorial PostPlayTutorial;
	public static class PlayStep { public const int COIN_UPGRADE = 1; }

	// Use this for initialization
	void Start() 
	{
		if (!IsPrePlayTutorialDone())
		{
			Constants.IsBackAllowed = false;
			PrePlayTutorial.gameObject.SetActive(true);
		}
		else if (!IsPostPlayTutorialDone() && GetTutorialLevelTrack() == 3 && MainMenu.IsTutorialAllowed)
		{
			Constants.IsBackAllowed = false;
			PostPlayTutorial.gameObject.SetActive(true);

			GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades");
		}
		else
		{
			Constants.IsBackAllowed = true;

		}
	}

	/// <summary>
	/// Unlike Start, this skips the pre-play check and leaves Constants.IsBackAllowed as it is when
	/// the condition fails.
	/// </summary>
	public void RunTutorialAfterCheck()
	{
		if (!IsPostPlayTutorialDone() && GetTutorialLevelTrack() == 3 && MainMenu.IsTutorialAllowed)
		{
			Constants.IsBackAllowed = false;
			GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades");
			PostPlayTutorial.gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update() 
	{
	
	}

	public static void SetPrePlayTutorialDone(int val)
	{
		PlayerPrefs.SetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, val);
	}

	public static int GetPrePlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0);
	}

	/// <summary>
	/// An unset key reads as 0, and any nonzero stored value counts as done.
	/// </summary>
	public static bool IsPrePlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0) != 0;
	}

	public static void SetPostPlayTutorialDone(int val)
	{
		PlayerPrefs.SetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, val);
	}
	
	public static int GetPostPlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0);
	}	
	
	public static bool IsPostPlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0) != 0;
	}

	public static void SetTutorialLevelTrack(int val)
	{
		PlayerPrefs.SetInt(TANK3D_TUTORIAL_LEVEL_TRACK, val);
	}
	
	/// <summary>
	/// Returns 0 when the key was never written, which fails the level 3 test in Start and
	/// RunTutorialAfterCheck.
	/// </summary>
	public static int GetTutorialLevelTrack()
	{
		return PlayerPrefs.GetInt(TANK3D_TUTORIAL_LEVEL_TRACK, 0);
	}
}
