/*
 * Binds a slider to VideoSettings brightness at a tenth of the slider value; reset returns it to
 * defaultValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderBrightness : MonoBehaviour
{
    public float defaultValue = 1f;
    Slider slider;

    const float toNormalize = 0.1f;

    public void Start()
    {
        UISettings.addResetListener(gameObject, reset);
        slider = GetComponent<Slider>();
        if (slider && VideoSettings.singleton)
        {
            slider.value = VideoSettings.getBrightness() / toNormalize;
            slider.onValueChanged.AddListener(setBrightness);
        }
    }

    public void setBrightness(float value)
    {
        // A slider value of 5 stores brightness 0.5; the default 1 stores 0.1.
        VideoSettings.setBrightness(value * toNormalize);
    }

    public void reset()
    {
        if (slider)
        {
            // Also calls setBrightness through the listener if the value changes.
            slider.value = defaultValue;
        }
    }
}
