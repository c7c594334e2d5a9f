/*
 * Editor context-menu action that fills this object with 25 ButtonLevel copies, each given an id,
 * a name and on/off sprites.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGenerator : MonoBehaviour
{
    public ButtonLevel button;
    public Sprite[] on, off;

    [ContextMenu("Gerar")]
    void gerar()
    {
        // Since a runs from 1 to 25, both sprite arrays need at least 26 entries, and the names
        // run from map02 to map26.
        for (int a = 1; a < 26; a++)
        {
            var btn = Instantiate(button, transform);
            btn.id = a;
            btn.name = string.Format("map{0:00}", a + 1);
            btn.image.sprite = on[a];
            btn._on = on[a];
            btn.off = off[a];
        }
    }
}
