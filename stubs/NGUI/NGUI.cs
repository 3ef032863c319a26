// Stand-in for NGUI: labels and sprites keep their values; NGUITools.SetActive switches the object on or off
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1f;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
