/*
 * Shows a Value from 0 to 1 as the fill of a bar image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Indicator : MonoBehaviour
{
    public Image bar;

    public float Value
    {
        get { return bar.fillAmount; }
        set { bar.fillAmount = value; }
    }
}
