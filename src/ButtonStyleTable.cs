/*
 * Asset that holds shared UI styling: one color block for selectables, three font setups for Text,
 * and sound clips. setAllStyles and setAllText walk a UI hierarchy, inactive children included,
 * and write these settings onto what they find.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

[CreateAssetMenu]
public class ButtonStyleTable : ScriptableObject
{
    [Header("Color Tint")]
    public ColorBlock colors;

    public SpriteState sprites;

    [Header("Font & Size")]
    public TText normal;

    public TText dropDown, dropDownItem;

    [Header("Effects")]
    public AudioClip sfxSelect;

    public AudioClip sfxSubmit, sfxCancel;
    public AudioClip sfxPauseIn, sfxPauseOut;

    [System.Serializable]
    public class TText
    {
        public Font font;
        public FontStyle fontStyle;
        public int fontSize;

        /// <summary>
        /// Copies font, style and size onto the given Text; any other Text settings are left as
        /// they were.
        /// </summary>
        public void setText(Text text)
        {
            text.font = font;
            text.fontStyle = fontStyle;
            text.fontSize = fontSize;
        }
    }

    public void setAllStyles(GameObject root)
    {
        // Passing true includes inactive children, so hidden panels are styled too.
        Selectable[] selectables = root.GetComponentsInChildren<Selectable>(true);

        foreach (Selectable item in selectables)
            item.colors = colors;
    }

    public void setAllText(GameObject root)
    {
        Text[] texts = root.GetComponentsInChildren<Text>(true);

        foreach (Text item in texts)
        {
            // The style is chosen only by the Text's direct parent: under a Dropdown it gets
            // dropDown, under a Toggle it gets dropDownItem, and anything else gets normal.
            var parent = item.transform.parent;
            if (parent.GetComponent<Dropdown>() != null)
                dropDown.setText(item);
            else if (parent.GetComponent<Toggle>() != null)
                dropDownItem.setText(item);
            else
                normal.setText(item);
        }
    }
}
