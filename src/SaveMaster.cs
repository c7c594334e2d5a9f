/*
 * Static level progress kept in save slot 0. saveSlot loads or creates the slot on first use.
 * Finishing a level records its best cap count and status, advances currentLevel, updates Steam
 * stats and loads the next map scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveMaster : MonoBehaviour
{
    public static int currentLevel = 0;
    static SaveSlot _saveSlot;

    public static SaveSlot saveSlot
    {
        get
        {
            _saveSlot = SaveGame<SaveSlot>.loadIfNull(_saveSlot, SaveSlot.newSaveName(0));
            return _saveSlot;
        }
    }

    public static void save()
    {
        // Writes the cached slot, so saveSlot must have been read first.
        SaveGame<SaveSlot>.save(_saveSlot);
    }

    public static string getLevelName(int i)
    {
        // Maps an index to a scene name: 0 gives "map01", 9 gives "map10".
        return string.Format("map{0:00}", i + 1);
    }

    public static void reset()
    {
        for (int i = 0; i < saveSlot.normalLevels.Length; i++)
        {
            saveSlot.normalLevels[i].status = 0;
            saveSlot.normalLevels[i].caps = 0;
        }
        save();
    }

    public static int countUnlockedLevel()
    {
        // Returns the first level with status 0, e.g. statuses 2, 1, 0 give 2; if every status is
        // nonzero, the array length is returned.
        for (int i = 0; i < saveSlot.normalLevels.Length; i++)
        {
            if (saveSlot.normalLevels[i].status == 0)
            {
                return i;
            }
        }
        return saveSlot.normalLevels.Length;
    }

    public static int countChests()
    {
        int count = 0;
        for (int i = 0; i < saveSlot.normalLevels.Length; i++)
        {
            count += saveSlot.normalLevels[i].caps;
        }
        return count;
    }

    public static void loadNextLevel(int caps)
    {
        if (caps > saveSlot.normalLevels[currentLevel].caps) saveSlot.normalLevels[currentLevel].caps = caps;
        // Status is 2 at three or more caps, else 1; e.g. a stored 3 and a new 2 keep 3 and give
        // status 2.
        saveSlot.normalLevels[currentLevel].status = (saveSlot.normalLevels[currentLevel].caps >= 3) ? 2 : 1;
        currentLevel++;
        checkAchievements_endLevel();
        SceneManager.LoadScene(getLevelName(currentLevel));
    }

    public static void checkAchievements_endLevel()
    {
        SteamStatsAndAchievements.setLevels(countUnlockedLevel());
        SteamStatsAndAchievements.setChests(countChests());
    }
}
