/*
 * Binds a dropdown to VideoSettings quality levels: the options are the localized quality names,
 * the selection starts at the current quality id, and each choice goes straight to
 * VideoSettings.setQuality by index. Labels are rebuilt on a language change, and reset picks
 * index 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class DropdownQuality : MonoBehaviour
{
    void Start()
    {
        ButtonSfx.tMute = 0.1f;
        UISettings.addResetListener(gameObject, reset);
        LocalizationManager.onUpdateLanguage.AddListener(changeLanguage);
        Dropdown d = GetComponent<Dropdown>();
        // Option indexes equal quality ids, so the listener can pass the index unchanged.
        if (d && VideoSettings.singleton)
        {
            d.options = getQualityNames();
            d.value = VideoSettings.getQualityId();
            d.onValueChanged.AddListener(VideoSettings.setQuality);
        }
    }

    public void OnDestroy()
    {
        LocalizationManager.onUpdateLanguage.RemoveListener(changeLanguage);
    }

    public void reset()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (d)
        {
            // Calls setQuality(0) through the listener when the value changes.
            d.value = 0;
        }
    }

    List<Dropdown.OptionData> getQualityNames()
    {
        List<Dropdown.OptionData> names = new List<Dropdown.OptionData>();

        foreach (string s in VideoSettings.getQualityNames())
        {
            names.Add(new Dropdown.OptionData(LocalizationManager.getLocalizedValue(s)));
        }
        return names;
    }

    void changeLanguage()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (d)
        {
            d.options = getQualityNames();
        }
    }
}
