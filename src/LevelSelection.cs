/*
 * Lays out a 12-slot level map each time the panel is enabled, styling every slot from the saved
 * level number. It slides in to a height that depends on whether it was opened from the menu.
 * Earlier slots are disabled, the current slot is clickable and pulses, and later slots are
 * disabled with another sprite. onLevelButton either loads the loading scene on the menu path or
 * continues in the current scene through LevelCompleteFailScript.OnNext.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;
	public float tweenTime;	
    int currentLevel;
	
	public LevelCompleteFailScript LevelScript;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		
		if(Constants.LevelSwitchFromMenu){
			LeanTween.moveLocalY(gameObject, 0f, tweenTime).setEase(LeanTweenType.easeOutBack);			
		}else{
			LeanTween.moveLocalY(gameObject, -270, tweenTime).setEase(LeanTweenType.easeOutBack);	
		}
		
		
		// The current slot is currentLevel % 12 - 1. For level 14 that is slot 1: slot 0 counts as
		// earlier and slots 2 to 11 as later. For level 12 it is -1, so every slot falls into the
		// later branch, and the block after the loop re-enables slot 11.
		currentLevel = PreferenceManager.getLevelNumber();
		
		// Assumes levels holds at least 12 entries.
		for(int i=0; i< 12; i++){
			if(i < currentLevel % 12 - 1){		
				levels[i].collider.enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(2);
				levels[i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
				// Cancels any pulse left on this slot from a previous showing.
				LeanTween.cancel(levels[i]);
			}else if(i == currentLevel % 12 - 1){
				levels[i].collider.enabled = true;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
				levels[i].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
				LeanTween.scale(levels[i].gameObject, new Vector3(1.2f,1.2f,1f), 0.3f).setLoopPingPong();
			}else if(i > currentLevel % 12 - 1){
				levels[i].collider.enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(5);	
				levels[i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
				LeanTween.cancel(levels[i]);
			}
		}
		
		// Multiples of 12 map to slot -1 in the loop, so the last slot is made the current one
		// here instead.
		if(currentLevel % 12  == 0) {
			levels[11].collider.enabled = true;
			levels[11].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
			Debug.Log("CurrentLevel" + currentLevel);
			levels[11].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
			LeanTween.scale(levels[11].gameObject, new Vector3(1.2f,1.2f,1f), 0.3f).setLoopPingPong();
		}
		
		
	}
	
	/// <summary>
	/// The return height depends on the entry path: 538.4 when opened from the menu, 270.4 when
	/// opened from the result panel.
	/// </summary>
	public void onBack(){
		
		gameObject.SetActive(false);
		if(Constants.LevelSwitchFromMenu){
			LeanTween.moveLocalY(gameObject, (270 + 268.4f), tweenTime).setEase(LeanTweenType.easeOutBack);				
		}else{
			LeanTween.moveLocalY(gameObject, (0 + 270.4f), tweenTime).setEase(LeanTweenType.easeOutBack);			
		}
		
		
	}
	
	/// <summary>
	/// From the menu it loads LoadingScene. Otherwise it continues the current scene through OnNext
	/// and re-shows OtherRoot, which onLevelSelection had hidden.
	/// </summary>
	public void onLevelButton(){
		if(Constants.LevelSwitchFromMenu){
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			Application.LoadLevel("LoadingScene");			
		}else{
			
			LeanTween.moveLocalY(gameObject, (0 + 270.4f), tweenTime).setEase(LeanTweenType.easeOutBack);
			LevelScript.OnNext();
			LevelScript.OtherRoot.SetActive(true);
			
			gameObject.SetActive(false);
		}
		
	}
		
}
