using UnityEngine;

// Dresses an enemy as a cop or a gangster: shows looks[eClass], hides the others.
public class EnemyAnimScript : MonoBehaviour
{
	public LMC.EnemyClass eClass;
	public GameObject[] looks = new GameObject[0];

	void OnEnable ()
	{
		for (int i = 0; i < looks.Length; i++)
			looks[i].SetActive(i == (int)eClass);
	}
}
