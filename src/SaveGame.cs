/*
 * Stores any SaveInfoBase subtype as JSON in PlayerPrefs under its saveName.
 */
using UnityEngine;

public class SaveGame<T> where T : SaveInfoBase, new()
{
    public static void save(T instance)
    {
        PlayerPrefs.SetString(instance.saveName, JsonUtility.ToJson(instance));
        PlayerPrefs.Save();
    }

    public static T loadIfNull(T instance, string saveName)
    {
        // An existing instance is kept; otherwise the stored copy is loaded, and if there is none
        // a fresh default is made.
        if (instance == null) instance = load(saveName);
        if (instance == null) instance = new T();
        return instance;
    }

    public static T load(string saveName)
    {
        string json = PlayerPrefs.GetString(saveName, string.Empty);
        return (json != string.Empty) ? JsonUtility.FromJson<T>(json) : null;
    }
}
