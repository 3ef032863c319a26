/*
 * Guides the player through the upgrades menu as a sequence of event handlers. Start shows the
 * store hint. A store press moves to the turret hint, and a turret press or a clip-size press
 * moves to the upgrade hint. A cash upgrade moves to the back hint, a back press moves to the
 * battle hint, and a play press or a level 2 press records the tutorial as done. The id and
 * AvoidTurret fields change how later presses behave. Each hint's message is typed into its first
 * empty TextMesh.
 */
using UnityEngine;
using System.Collections;

public class Tank3DPostPlayTutorial : MonoBehaviour 
{
	public Transform CoinUpgrade;
	public Transform ORButton;
	public Transform CashButton;
	public Transform UpgradePanelDismissButton;

	public Transform StoreEnforcer;
	public Transform TurretEnforcer;
	public Transform EngineEnforcer;
	public Transform UpgradeEnforcer;
	public Transform BackEnforcer;
	public Transform LevelsEnforcer;
	public Transform Level2Enforcer;

	/// <summary>
	/// Set to 0 by a store press and to 1 after any clip-size press. It starts at 0, so the turret
	/// path applies even before the store is pressed.
	/// </summary>
	private int id;
	/// <summary>
	/// Set after an upgrade made while id is 0. The next turret press then skips reopening the
	/// upgrade hint, and the flag is cleared on that press.
	/// </summary>
	private bool AvoidTurret;

	void OnEnable()
	{
		MainMenu.OnUpgradePressedEvent += OnStorePressed;
		NewStoreScript.OnDamageEvent += OnTurretPressed;
		NewStoreScript.OnClipSizeEvent += OnEnginePressed;
		NewStoreScript.UpgradeWithCashEvent += OnUpgradePressed;
		MainMenu.OnBackPressed += OnBackPressed;
		MainMenu.OnBackButtonRevoke += RevokeBackOption;
		MainMenu.OnPlayPressed += OnLevelsPressed;
		LevelButtonsInitializer.OnLevel2Selected += Level2Pressed;
	}

	void OnDisable()
	{
		MainMenu.OnUpgradePressedEvent -= OnStorePressed;
		NewStoreScript.OnDamageEvent -= OnTurretPressed;
		NewStoreScript.OnClipSizeEvent -= OnEnginePressed;
		NewStoreScript.UpgradeWithCashEvent -= OnUpgradePressed;
		MainMenu.OnBackPressed -= OnBackPressed;
		MainMenu.OnBackButtonRevoke -= RevokeBackOption;
		MainMenu.OnPlayPressed -= OnLevelsPressed;
		LevelButtonsInitializer.OnLevel2Selected -= Level2Pressed;
	}

	void OnStorePressed()
	{
		ORButton.gameObject.SetActive(false);
		CoinUpgrade.gameObject.SetActive(false);
		CashButton.gameObject.SetActive(false);
		StoreEnforcer.gameObject.SetActive(false);
		ActivateObject(TurretEnforcer, "Select Turret for upgrades", 28);
		id = 0;
	}

	void OnTurretPressed()
	{
		UpgradePanelDismissButton.gameObject.SetActive(false);
		// The flag is cleared after every turret press, so it skips at most one press.
		if(!AvoidTurret)
		{
			CoinUpgrade.gameObject.SetActive(false);
			ORButton.gameObject.SetActive(false);
			TurretEnforcer.gameObject.SetActive(false);
			CashButton.gameObject.SetActive(true);
			EngineEnforcer.gameObject.SetActive(false);
			ActivateObject(UpgradeEnforcer, "Select upgrade for upgrades", 28);
		}
		AvoidTurret = false;

		GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret");
	}

	void OnEnginePressed()
	{
		UpgradePanelDismissButton.gameObject.SetActive(false);
		CashButton.gameObject.SetActive(true);
		ORButton.gameObject.SetActive(false);
		CoinUpgrade.gameObject.SetActive(false);
		// Only a clip-size press made while id is 0 shows the upgrade hint. Because id then
		// becomes 1, a later upgrade does not reach the back step.
		if(id == 0)
		{
			EngineEnforcer.gameObject.SetActive(false);
			ActivateObject(UpgradeEnforcer, "Select upgrade for upgrades", 28);
		}
		id = 1;
	}

	void OnUpgradePressed()
	{
		UpgradeEnforcer.gameObject.SetActive(false);
		// The back hint appears only if no clip-size press came after the last store press. For
		// example, store, then clip size, then upgrade leaves id at 1, and the back hint does not
		// appear.
		if(id == 0)
		{
			AvoidTurret = true;
			CashButton.gameObject.SetActive(false);
			// Re-enables back navigation for the back step. RevokeBackOption turns it off again
			// whenever MainMenu raises OnBackButtonRevoke.
			Constants.IsBackAllowed = true;
			ActivateObject(BackEnforcer, "Hit back button to go back", 28);
		}

		GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret:UpgradeSuccess");
	}

	void RevokeBackOption()
	{
		Constants.IsBackAllowed = false;
	}

	void OnBackPressed()
	{
		BackEnforcer.gameObject.SetActive(false);
		ActivateObject(LevelsEnforcer, "Select Battle button to continue", 28);
	}

	void OnLevelsPressed()
	{
		LevelsEnforcer.gameObject.SetActive(false);
		// Stores 1, so IsPostPlayTutorialDone reads true from now on. Level2Pressed stores the
		// same value.
		Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);

		GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret:UpgradeSuccess:Battle");
		GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret:UpgradeSuccess:Battle:MissionScreen");
	}

	void Level2Pressed()
	{
		Level2Enforcer.gameObject.SetActive(false);
		Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
	}

	void Start()
	{
		ActivateObject(StoreEnforcer, "Lets do some upgrades!", 28);
	}

	void Update()
	{

	}

	/// <summary>
	/// Only the first child TextMesh with empty text gets the message. If none is empty, the object
	/// is shown without typing.
	/// </summary>
	void ActivateObject(Transform objectToActivate, string str, int width)
	{
		objectToActivate.gameObject.SetActive(true);
		TextMesh[] components = objectToActivate.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh text in components)
		{
			if (text.text.Equals(string.Empty))
			{
				SetText(text, str, width);
				break;
			}
		}
	}

	void SetText(TextMesh text, string str, int width)
	{
		StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28));
	}
	
	/// <summary>
	/// Types at speed characters per second; for example, 28 gives 1/28 s per letter.
	/// </summary>
	IEnumerator AnimateText(TextMesh text, string str, int speed)
	{
		for(int i = 1; i<=str.Length;++i)
		{
			text.text = str.Substring(0, i);
			yield return new WaitForSeconds(1f / speed);
		}
	}
}
