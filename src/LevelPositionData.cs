using UnityEngine;

// The spawn points of one map position: each parent's children are the points.
public class LevelPositionData : MonoBehaviour
{
	public GameObject SoldierSpawnPointParent;
	public GameObject TankSpawnPointParent;
	public GameObject CopterSpawnPointParent;
}
