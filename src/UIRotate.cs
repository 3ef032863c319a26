using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public float speed = 10;

	// Update is called once per frame
	void Update ()
    {
        transform.Rotate(0.0f, 0.0f, speed * Time.deltaTime);
    }
}
