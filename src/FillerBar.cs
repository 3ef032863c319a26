/*
 * Scales this object's x axis to show where value lies between min and max, clamped to 0..1. The
 * float overload tweens there over two seconds with iTween; the other two parse valueText after
 * stripping "%" and set the scale at once, one drawing the inverse.
 */
using UnityEngine;

public class FillerBar : MonoBehaviour {
    public float min;
    public float max;
    public float value;
    public TextMesh valueText;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// value is stored even when range is zero, and then the bar is left unchanged; e.g. min 0, max
    /// 200, pValue 50 gives scale 0.25.
    /// </summary>
    public void updateBar(float pValue)
    {
        value = pValue;

        float range = max - min;
        if (range == 0)
            return;

        float scale = (value - min) / range;

        if (scale > 1) scale = 1;
        if (scale <= 0) scale = 0;

        iTween.ScaleTo(this.gameObject, new Vector3(scale, this.transform.localScale.y, this.transform.localScale.z), 2f);

    }

    public void updateBar()
    {
        
        // float.Parse throws if the text, with "%" removed, is not a number.
        value = float.Parse(valueText.text.Replace("%", string.Empty));

        float range = max - min;
        if (range == 0)
            return;

        float scale = (value - min) / range;

        if (scale > 1) scale = 1;
        if (scale <= 0) scale = 0;

        transform.localScale = new Vector3(scale, this.transform.localScale.y, this.transform.localScale.z);

    }

    public void updateBar(bool inverse)
    {

        value = float.Parse(valueText.text.Replace("%", string.Empty));

        float range = max - min;
        if (range == 0)
            return;

        float scale = (value - min) / range;

        if (scale > 1) scale = 1;
        if (scale <= 0) scale = 0;

        // Draws the remainder, so a scale of 0.3 gives a width of 0.7.
        transform.localScale = new Vector3(1.0f-scale, this.transform.localScale.y, this.transform.localScale.z);

    }
}
