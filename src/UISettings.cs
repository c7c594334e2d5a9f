/*
 * Collects reset actions from the controls beneath it; reset fires them all.
 */
using UnityEngine;
using UnityEngine.Events;

public class UISettings : MonoBehaviour
{
    public UnityEvent onReset = new UnityEvent();

    public void reset()
    {
        onReset.Invoke();
    }

    public static void addResetListener(GameObject _this, UnityAction reset)
    {
        // Searches from _this upward; if no UISettings is found, the action is silently not
        // registered.
        UISettings ui = _this.GetComponentInParent<UISettings>();
        if (ui)
        {
            ui.onReset.AddListener(reset);
        }
    }
}
