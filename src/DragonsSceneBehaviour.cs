using UnityEngine;

public class DragonsSceneBehaviour : MonoBehaviour
{
}
