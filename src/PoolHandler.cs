using UnityEngine;
using System.Collections;

// Shows pooled effects (gun shells, muzzle fire, blood splats) and hides them effectTime later.
public class PoolHandler : MonoBehaviour
{
	public static PoolHandler Instance;

	public GameObject shellPrefab;
	public GameObject splatPrefab;
	public GameObject[] fireEffectPrefabs;	// by gun kind (0..3)
	public float effectTime = 1f;

	void Awake ()
	{
		Instance = this;
	}

	public void spawnShell (Vector3 position)
	{
		show(shellPrefab, position, Quaternion.identity);
	}

	public void spawnFireEffect (Vector3 position, Vector3 eulerAngles, int kind)
	{
		show(fireEffectPrefabs[kind], position, Quaternion.Euler(eulerAngles));
	}

	public void showSplat (Vector3 position)
	{
		show(splatPrefab, position, Quaternion.identity);
	}

	void show (GameObject prefab, Vector3 position, Quaternion rotation)
	{
		StartCoroutine(hide(prefab.Spawn(position, rotation)));
	}

	IEnumerator hide (GameObject effect)
	{
		yield return new WaitForSeconds(effectTime);
		effect.SetActive(false);
	}
}
