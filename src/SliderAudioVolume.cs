/*
 * Binds a slider to one AudioSettings volume at a tenth of the slider value, with reset restoring
 * defaultValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderAudioVolume : MonoBehaviour
{
    public AudioSettings.TAudio type;
    public float defaultValue = 1f;
    Slider slider;

    const float toNormalize = 0.1f;

    public void Start()
    {
        ButtonSfx.tMute = 0.1f;
        UISettings.addResetListener(gameObject, reset);
        slider = GetComponent<Slider>();
        if (slider && AudioSettings.singleton)
        {
            // Slider units are ten times the stored value, e.g. a stored 0.05 shows 0.5, and
            // defaultValue 1 becomes the fallback 0.1.
            slider.value = AudioSettings.getAudioParam(type, defaultValue * toNormalize) / toNormalize;
            slider.onValueChanged.AddListener(setVolume);
        }
    }

    public void setVolume(float value)
    {
        AudioSettings.setAudioParam(type, value * toNormalize);
    }

    public void reset()
    {
        if (slider)
        {
            // Calls setVolume through the listener when the value changes.
            slider.value = defaultValue;
        }
    }
}
