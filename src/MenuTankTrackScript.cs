/*
 * On enable, lifts the object 7 units along its local up and moves it back to its former world
 * position over 0.25 seconds; if the static ShakeEnabled is set, it then shakes the rotation of
 * the main camera's parent.
 */
using UnityEngine;

public class MenuTankTrackScript : MonoBehaviour {

    public static bool ShakeEnabled = false;
	public float speed = 1.0f;
    public bool started = false;

	// Update is called once per frame
	void Update () {

        if (!started)
            return;
	}

    void OnEnable()
    {
        var pos = transform.position;
        transform.Translate(0, 7, 0);

        LeanTween.move(gameObject, pos, 0.25f).setEase(LeanTweenType.linear).setOnComplete((obj) =>
            {
                if (ShakeEnabled)
                    iTween.ShakeRotation(GameObject.Find("Main Camera").transform.parent.gameObject, new Vector3(2, 2, 2), 0.5f);
            });
    }
}
