/*
 * Mirrors the VideoSettings full-screen state in a toggle and forwards each change to
 * VideoSettings.setFullScreen; reset turns it on.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleFullScreen : MonoBehaviour
{
    void Start()
    {
        ButtonSfx.tMute = 0.1f;
        UISettings.addResetListener(gameObject, reset);
        Toggle t = GetComponent<Toggle>();
        if (t && VideoSettings.singleton)
        {
            t.isOn = VideoSettings.getFullScreen();
            t.onValueChanged.AddListener(VideoSettings.setFullScreen);
        }
    }

    public void reset()
    {
        Toggle t = GetComponent<Toggle>();
        if (t)
        {
            // Triggers setFullScreen(true) through the listener when the toggle was off.
            t.isOn = true;
        }
    }
}
