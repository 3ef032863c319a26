/*
 * Shows the Arrows one at a time as a repeating trail. Enabling hides them all and starts a
 * coroutine that reveals the next arrow every 1/ArrowsPerSecond seconds; once the last arrow is
 * shown, all are hidden again and the cycle restarts from index 0. Disabling shows every non-null
 * arrow.
 */
using UnityEngine;
using System.Collections;

public class Tank3DAnimator : MonoBehaviour
{
    public Transform[] Arrows;
    public int ArrowsPerSecond = 0;

    public Tank3DAnimator()
    {
    }

    void OnEnable()
    {
        HideArrows();
        StartCoroutine(AnimateArrows());
    }

    void OnDisable()
    {
        foreach (Transform arrow in Arrows)
        {
            if (arrow != null)
            {
                arrow.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator AnimateArrows()
    {
        int index = 0;
        while (true)
        {
            // The delay is the reciprocal of the rate: for example, 4 arrows per second gives 0.25
            // s between reveals.
            yield return new WaitForSeconds(1f / ArrowsPerSecond);
            Arrows[index++].gameObject.SetActive(true);
            if (index == Arrows.Length)
            {
                index = 0;
                HideArrows();
            }
        }
    }

    void HideArrows()
    {
        foreach (Transform arrow in Arrows)
        {
            arrow.gameObject.SetActive(false);
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
