/*
 * A trigger marker. When a collider tagged PlayerTank enters it, the marker raises the static
 * OnTankEncounter event with its Id, but only if a handler is subscribed.
 */
using UnityEngine;

public class Tank3DEncounter : MonoBehaviour 
{
	public int Id;
	public static System.Action<int> OnTankEncounter;

	public Tank3DEncounter()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("PlayerTank"))
		{
			if(OnTankEncounter!=null)
			{
				OnTankEncounter(Id);
			}
		}
	}

	void OnTriggerExit( Collider other)
	{

	}

	void OnTriggerStay(Collider other)
	{

	}
}
