using UnityEngine;

public class Tank3DSAMController : MonoBehaviour {
	
	#region MonoBehaviour
	void Start ()
	{	
		
	}

	void Update () 
	{
		
	}
    #endregion

    /// <summary>
    /// When the player leaves the trigger, the first child cannon is disabled. Entering enables it,
    /// which starts a shot unless one is still in flight.
    /// </summary>
    void OnTriggerExit(Collider other)
	{
	if (other.CompareTag("PlayerTank"))
		{
			Tank3DSAMCannon	tank3DSAMCannon = GetComponentInChildren<Tank3DSAMCannon>();
			tank3DSAMCannon.enabled = false;	
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (other.CompareTag("PlayerTank"))
		{
			Tank3DSAMCannon	tank3DSAMCannon = GetComponentInChildren<Tank3DSAMCannon>();
			tank3DSAMCannon.enabled = true;	
		}
	}
}
