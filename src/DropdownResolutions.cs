/*
 * Lists VideoSettings resolutions as "width x height" options, selects the current one and
 * forwards each choice to VideoSettings.setResolution by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class DropdownResolutions : MonoBehaviour
{
    void Start()
    {
        ButtonSfx.tMute = 0.1f;
        UISettings.addResetListener(gameObject, reset);
        Dropdown d = GetComponent<Dropdown>();
        if (d && VideoSettings.singleton)
        {
            d.options = getResolutionsNames();
            d.value = VideoSettings.getScreenResolutionId();
            d.onValueChanged.AddListener(setResolution);
        }
    }

    void setResolution(int i)
    {
        VideoSettings.setResolution(i);
    }

    public void reset()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (d && VideoSettings.singleton)
        {
            // resetResolution yields the index to select; a negative result falls back to the last
            // option, e.g. -1 with 5 options selects 4.
            int i = VideoSettings.resetResolution();
            if (i >= 0)
            {
                // Changing the value also calls setResolution through the listener.
                d.value = i;
            }
            else
            {
                d.value = d.options.Count - 1;
            }
        }
    }

    /// <summary>
    /// Option order follows VideoSettings.getResolutions, so an option's index is the same
    /// resolution index passed to setResolution.
    /// </summary>
    public static List<Dropdown.OptionData> getResolutionsNames()
    {
        List<Dropdown.OptionData> names = new List<Dropdown.OptionData>();
        foreach (var item in VideoSettings.getResolutions)
        {
            names.Add(new Dropdown.OptionData(item.width + " x " + item.height));
        }
        return names;
    }
}
