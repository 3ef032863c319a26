/*
 * Tracks how many enemy tanks and SAM sites remain, keeps the HUD's enemy counter and the player's
 * health bar up to date, and ends the mission. The mission fails when the player dies and succeeds
 * when enough enemies die, and each outcome is logged through GAManager. Start waits one
 * fixed-update step, finds the tagged objects and subscribes PlayerDied and EnemyDied to their
 * HealthControllers' onDeath events. totalEnemies stays fixed, while enemyCount falls by one on
 * every enemy death.
 */
using UnityEngine;
using System.Collections;

public class Tank3DLevelController : MonoBehaviour
{	
	[SerializeField]
	private HudScript hudscript;
	
	private int enemyCount;
	private int totalEnemies;
	
	private HealthController playerHealthController;

    public int TotalEnemies
    {
        get { return totalEnemies; }
    }

    #region MonoBehaviour

    IEnumerator Start ()
	{
		yield return new WaitForFixedUpdate();
		playerHealthController = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<HealthController>();
		playerHealthController.onDeath += PlayerDied;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyTank");
		GameObject[] sams = GameObject.FindGameObjectsWithTag("SAM");
		totalEnemies = enemyCount = enemies.Length + sams.Length;

	    // If no tagged enemies are found, the three tanks referenced by Tank3DGamePlayTutorial are
	    // used instead, and the total is fixed at 3.
	    if (totalEnemies == 0)
		{
			totalEnemies = enemyCount = 3;
			if (enemies == null || enemies.Length == 0)
			{
				Tank3DGamePlayTutorial gameplayTutorial = FindObjectOfType<Tank3DGamePlayTutorial>();
				enemies = new GameObject[3];
				enemies.SetValue(gameplayTutorial.Tank1.gameObject, 0);
				enemies.SetValue(gameplayTutorial.Tank2.gameObject, 1);
				enemies.SetValue(gameplayTutorial.Tank3.gameObject, 2);
			}
		}

        foreach (var enemy in enemies)
        {
            enemy.GetComponent<HealthController>().onDeath += EnemyDied;
        }
        foreach (var sam in sams)
        {
            sam.GetComponent<HealthController>().onDeath += EnemyDied;
        }
        hudscript.UpdateEnemyCountAndBar((totalEnemies - enemyCount), totalEnemies);
    }
	
	/// <summary>
	/// EnemiesCount returns the fixed total, so RemainingEnemies equals enemyCount. For example, 5
	/// in total with 2 eliminated leaves 3.
	/// </summary>
	public int EnemiesEliminated
	{
		get
		{
			return totalEnemies - enemyCount;
		}
	}
	public int EnemiesCount
	{
		get
		{
			return totalEnemies;
		}
	}
	public int RemainingEnemies()
	{
		return EnemiesCount - EnemiesEliminated;
	}
	
	void Update()
	{
		if (playerHealthController != null)
        {
            // Passes the player's health divided by TotalHealth to the HUD's health bar.
            hudscript.updateHealthBar(playerHealthController.health / playerHealthController.TotalHealth);
        }
	}

    #endregion

    private void PlayerDied ()
	{
		GAManager.LogDesignEvent ("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack () + ":Fail");
	    hudscript.gameOver ();
	}
	
	private void EnemyDied ()
	{
		enemyCount -= 1;
		hudscript.UpdateEnemyCountAndBar (totalEnemies - enemyCount, totalEnemies);

        // The success event and lvlComplete are triggered when the count reaches zero or below.
        if (enemyCount <= 0)
	    {
			GAManager.LogDesignEvent ("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack () + ":Success");
	        hudscript.lvlComplete ();
	    }

		// Logs the running kill count. For example, the third kill out of 5 logs
		// "Mission…:TankDestroyed3".
		GAManager.LogDesignEvent ("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack () + ":TankDestroyed" + (totalEnemies - enemyCount));
	}
}
