/*
 * Lets the player pick the input controller from a dropdown and shows the control diagram for the
 * current device style. Start fills the options, selects InputGame.opControler and only then
 * subscribes, so the initial selection does not re-run setControl. After that, each change stores
 * the choice and resets both input systems. Update swaps the visible diagram when
 * InputGame.deviceStyle changes, and language updates rebuild the labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class DropdownControls : MonoBehaviour
{
    /// <summary>
    /// Diagrams indexed by device style: 0 for XboxOne, 1 for Xbox and any other style, 2 for
    /// Playstation, so at least three entries are needed.
    /// </summary>
    public GameObject[] controls;

    Dropdown dropdown;
    /// <summary>
    /// Starts at the enum default, so no diagram is switched on the first frame if the device style
    /// equals that value.
    /// </summary>
    TDeviceStyle lastStyle;

    void Start()
    {
        ButtonSfx.tMute = 0.1f;
        UISettings.addResetListener(gameObject, reset);
        LocalizationManager.onUpdateLanguage.AddListener(changeLanguage);
        dropdown = GetComponent<Dropdown>();
        dropdown.options = getControlsNames();
        dropdown.value = InputGame.opControler;
        setControl(InputGame.opControler);
        dropdown.onValueChanged.AddListener(setControl);
    }

    void Update()
    {
        TDeviceStyle ds = InputGame.deviceStyle;
        if (ds != lastStyle)
        {
            foreach (GameObject o in controls)
            {
                o.SetActive(false);
            }

            switch (ds)
            {
                case TDeviceStyle.XboxOne:
                    {
                        controls[0].SetActive(true);
                        break;
                    }
                case TDeviceStyle.Xbox:
                    {
                        controls[1].SetActive(true);
                        break;
                    }
                case TDeviceStyle.Playstation:
                    {
                        controls[2].SetActive(true);
                        break;
                    }
                default:
                    {
                        controls[1].SetActive(true);
                        break;
                    }
            }
        }
        lastStyle = ds;
    }

    public void OnDestroy()
    {
        LocalizationManager.onUpdateLanguage.RemoveListener(changeLanguage);
    }

    /// <summary>
    /// Does nothing when the index is unchanged, so re-selecting the same entry does not reset
    /// input state.
    /// </summary>
    void setControl(int i)
    {
        if (i != InputGame.opControler)
        {
            InputGame.opControler = i;
            InputGame.reset();
            InputModuleActions.reset();
        }
    }

    public void setLayout(int i)
    {
        InputGame.opLayout = i;
    }

    /// <summary>
    /// Index 0 is the automatic entry; assigning it calls setControl through the listener when the
    /// value changes.
    /// </summary>
    public void reset()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (d)
        {
            d.value = 0;
        }
    }

    List<Dropdown.OptionData> getControlsNames()
    {
        // The order must match InputGame.opControler values, since the selected index is stored
        // directly.
        List<Dropdown.OptionData> names = new List<Dropdown.OptionData>();

        names.Add(new Dropdown.OptionData(LocalizationManager.getLocalizedValue("automatic")));
        names.Add(new Dropdown.OptionData(LocalizationManager.getLocalizedValue("keyboard")));
        names.Add(new Dropdown.OptionData("Xbox 360"));
        names.Add(new Dropdown.OptionData("Playstation 2"));

        return names;
    }

    void changeLanguage()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (d)
        {
            d.options = getControlsNames();
        }
    }
}
