/*
 * Destroys its GameObject timeOut seconds after Awake, first detaching children when
 * detachChildren is set.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {
	
	public float timeOut = 1.0f;
	private bool detachChildren = false;
	
	void Awake()
	{
		Invoke("DestroyNow",timeOut);
	}
	
	void DestroyNow()
	{
		if(detachChildren)
		{
			transform.DetachChildren();
		}
		DestroyObject(this.gameObject);
	}

}
