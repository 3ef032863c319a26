// Stand-in for iTween: ScaleTo tweens the scale to the target; ShakeRotation shakes, then restores the rotation
using UnityEngine;

public static class iTween
{
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        LeanTween.scale(target, scale, time);
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        var t = target.transform;
        var rest = t.localEulerAngles;
        LeanTween.value(target, (float left) => t.localEulerAngles = rest + new Vector3(
                amount.x * UnityEngine.Random.Range(-left, left),
                amount.y * UnityEngine.Random.Range(-left, left),
                amount.z * UnityEngine.Random.Range(-left, left)), 1f, 0f, time)
            .setOnComplete(() => t.localEulerAngles = rest);
    }
}
