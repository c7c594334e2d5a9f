/*
 * Wires this object's Button click to reset the nearest UISettings above it, which fires every
 * reset listener registered there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonResetDefault : MonoBehaviour
{
    void Start()
    {
        Button b = GetComponent<Button>();
        if (b)
        {
            b.onClick.AddListener(reset);
        }
    }

    public void reset()
    {
        UISettings s = GetComponentInParent<UISettings>();
        if (s)
        {
            s.reset();
        }
    }
}
