/*
 * One save slot's progress: 26 level records under the key "save" plus slotId, matching
 * newSaveName.
 */
using System;

[Serializable]
public class SaveSlot : SaveInfoBase
{
    public int slotId;
    public Level[] normalLevels = new Level[26];

    public static string newSaveName(int slotId)
    {
        return "save" + slotId;
    }

    public override string saveName { get { return "save" + slotId; } }
}
