/*
 * Shows the languages from LocalizationManager.languageNames in a dropdown, selects the current
 * one and passes each choice to GameSettings.setLanguage; reset selects the local language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropdownLanguages : MonoBehaviour
{
    void Start()
    {
        ButtonSfx.tMute = 0.1f;
        UISettings.addResetListener(gameObject, reset);
        Dropdown d = GetComponent<Dropdown>();
        // Without GameSettings the dropdown stays unfilled and unsubscribed.
        if (d && GameSettings.singleton)
        {
            d.options = optionsLanguageNames();
            d.value = LocalizationManager.getLanguageNamesIndex(LocalizationManager.language);
            d.onValueChanged.AddListener(setLanguage);
        }
    }

    void setLanguage(int i)
    {
        // Option i matches languageNames[i] because optionsLanguageNames builds the options in the
        // same order.
        GameSettings.setLanguage(LocalizationManager.languageNames[i].lang);
    }

    List<Dropdown.OptionData> optionsLanguageNames()
    {
        List<Dropdown.OptionData> names = new List<Dropdown.OptionData>();

        foreach (LocalizationManager.LanguageInfo c in LocalizationManager.languageNames)
        {
            names.Add(new Dropdown.OptionData(c.name));
        }
        return names;
    }

    public void reset()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (d)
        {
            // Assigning the value calls setLanguage through the listener when it changes.
            d.value = LocalizationManager.getLanguageNamesIndex(LocalizationManager.getLocalLanguage());
        }
    }
}
