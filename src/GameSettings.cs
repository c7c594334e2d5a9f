/*
 * Keeps the chosen language in the shared settings save and applies it to LocalizationManager.
 * initSettings sets the singleton, fills an empty language with the system's local language and
 * pushes it to LocalizationManager. When its slot is null, the saved slot starts as a JSON copy of
 * the asset's defaults.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameSettings", menuName = "Settings/GameSettings")]
public class GameSettings : ScriptableObject, ISettings{
  public static GameSettings singleton;

  [System.Serializable]
  public class GameSave {
    public string language = string.Empty;
  }

  public GameSave _saveSettings;

  public static GameSave saveSettings {
    get {
      if (GameMaster.saveSettings.gameSettings == null) {
        GameMaster.saveSettings.gameSettings = JsonUtility.FromJson<GameSave>(JsonUtility.ToJson(singleton._saveSettings));
      }
      return GameMaster.saveSettings.gameSettings;
    }
  }

  public void initSettings() {
    singleton = this;

    if (string.IsNullOrEmpty(saveSettings.language)) {
      saveSettings.language = LocalizationManager.getLocalLanguage();
    }

    LocalizationManager.language = saveSettings.language;
  }

  public static void setLanguage(string lang) {
    // Updates the saved value and the live language together. Writing to disk is left to
    // GameMaster.save.
    LocalizationManager.language = saveSettings.language = lang;
  }
}
