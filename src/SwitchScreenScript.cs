using UnityEngine;

// LoadingScene's script: loads Target. On the game's first start it logs in, loads the weapon
// tables, requests the first ad and keeps the in-app and Upsight handlers for the whole run.
public class SwitchScreenScript : MonoBehaviour
{
	public static string Target = "Menu";

	void Start()
	{
		if (FindObjectOfType<InAppHandler>() == null)
		{
			ServerCallHandler.LoginIMEI(this, (code, msg) => ServerCallHandler.GetWeapons(this, (c, m) => { }));
			AdManager.RequestAdMobInterstitial();
			DontDestroyOnLoad(new GameObject("InAppHandler").AddComponent<InAppHandler>().gameObject);
		}
		if (GameObject.FindGameObjectWithTag("UpsightManager") == null)
		{
			GameObject upsight = new GameObject("UpsightManager");
			upsight.tag = "UpsightManager";
			upsight.AddComponent<UpsightAdmanager>();
			DontDestroyOnLoad(upsight);
		}
		Application.LoadLevel(Target);
	}
}
