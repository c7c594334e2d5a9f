/*
 * Loads the shared settings save and has the game, audio and video settings assets apply it at
 * startup. The saveSettings property calls load on every access. load reuses the cached
 * _saveSettings once set and falls back to a new SaveSettings when nothing is stored, so it never
 * returns null. The settings classes fill their own null slots in it lazily, and save writes the
 * whole object.
 */
using UnityEngine;

[System.Serializable]
public class SaveSettings : SaveInfoBase {
  public const string newSaveName = "settings";

  public GameSettings.GameSave gameSettings;
  public AudioSettings.AudioSave audioSettings;
  public VideoSettings.VideoSave videoSettings;

  public override string saveName {
    get { return newSaveName; }
  }
}

public class GameMaster : MonoBehaviour {
  public static GameMaster singleton = null;

  public GameSettings gameSettings;
  public AudioSettings audioSettings;
  public VideoSettings videoSettings;

  public static SaveSettings saveSettings {
    get { return load(); }
  }

  public static SaveSettings _saveSettings;

  void Start() {
    singleton = this;
    load();

    gameSettings.initSettings();
    audioSettings.initSettings();
    videoSettings.initSettings();
  }

  public static SaveSettings load() {
    _saveSettings = SaveGame<SaveSettings>.loadIfNull(_saveSettings, SaveSettings.newSaveName);

    if (_saveSettings == null) {
      _saveSettings = new SaveSettings();
    }

    return _saveSettings;
  }
  public static void save() {
    SaveGame<SaveSettings>.save(saveSettings);
  }
}
