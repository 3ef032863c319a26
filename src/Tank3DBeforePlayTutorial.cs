/*
 * Runs the first menu tutorial while it is enabled, listening to two static MainMenu events. A
 * play press shows PlayEnforcer and types a message into it one letter at a time, and a level 1
 * press hides PlayEnforcer again. Enabling also sets the static GoToGameplay flag, which is not
 * cleared here. Each step logs a design event through GAManager.
 */
using UnityEngine;
using System.Collections;

public class Tank3DBeforePlayTutorial : MonoBehaviour 
{
	public static bool GoToGameplay = false;
	public Transform OptionsButton;
	public Transform PlayEnforcer;

	void OnEnable()
	{
		MainMenu.OnPlayPressed += OnPlayPressed;
		MainMenu.OnLevel1Pressed += OnToGamePlayPressed;
		GoToGameplay = true;
	}
	
	void OnDisable()
	{
		MainMenu.OnPlayPressed -= OnPlayPressed;
		MainMenu.OnLevel1Pressed -= OnToGamePlayPressed;
	}

	// Use this for initialization
	void Start () 
	{
		OptionsButton.gameObject.SetActive(false);
		GAManager.LogDesignEvent("Welcome");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnPlayPressed()
	{
		GAManager.LogDesignEvent("Welcome:Play");
		ActivateObject(PlayEnforcer, "Lets get familiar with what we have!", 56);
	}

	/// <summary>
	/// The message goes into the first child TextMesh whose text is empty. Children that already
	/// hold text are skipped, and if none is empty, nothing is typed.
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
	/// Shows ever longer prefixes, so "Go" appears as "G" and then "Go". With speed 28 the prefixes
	/// are 1/28 s apart, and an empty string writes nothing.
	/// </summary>
	IEnumerator AnimateText(TextMesh text, string str, int speed)
	{
		for(int i = 1; i<=str.Length;++i)
		{
			text.text = str.Substring(0, i);
			yield return new WaitForSeconds(1f / speed);
		}
	}

	void OnToGamePlayPressed()
	{
		GAManager.LogDesignEvent("Welcome:Play:Battle");
		PlayEnforcer.gameObject.SetActive(false);
	}
}
