/*
 * On click, sends the configured message name to target via SendMessage.
 */
using UnityEngine;

public class NGUIButtonOnClickFire : MonoBehaviour 
{
	public GameObject target;
	public string message;
	
	void OnClick()
	{
		target.SendMessage (message);
	}
}
