/*
 * Serializable save base; subclasses override saveName to choose the PlayerPrefs key.
 */
using System;

[Serializable]
public class SaveInfoBase
{
    public virtual string saveName { get { return "save"; } }
}
