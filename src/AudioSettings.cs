/*
 * Holds the two audio volume settings and applies them to an AudioMixer. The saved values live on
 * GameMaster's shared SaveSettings. When that slot is null, it is filled with a copy of the
 * asset's own _saveSettings. initSettings must run first, because it sets the static singleton
 * that the static getters, the setter and the default copy all read. Each 0–1 volume passes
 * through volumeCurve before it is written to the mixer parameter named after its TAudio value.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(fileName = "AudioSettings", menuName = "Settings/AudioSettings")]
public class AudioSettings : ScriptableObject, ISettings {
  public static AudioSettings singleton;

  private static AudioSave saveSettings {
    get {
      if(GameMaster.saveSettings.audioSettings == null) {
        // The JSON round-trip copies the defaults, so later edits to the saved values never change
        // the asset's serialized _saveSettings.
        GameMaster.saveSettings.audioSettings = JsonUtility.FromJson<AudioSave>(JsonUtility.ToJson(singleton._saveSettings));
      }
      return GameMaster.saveSettings.audioSettings;
    }
  }

  [System.Serializable]
  public class AudioSave {
    [Range(0, 1)]
    public float musicVolume = 0.8f;
    [Range(0, 1)]
    public float effectsVolume = 0.8f;
  }
  /// <summary>
  /// Member names are used as exposed AudioMixer parameter names through ToString, so renaming one
  /// breaks the link to the mixer.
  /// </summary>
  public enum TAudio { musicVolume, effectsVolume }

  public AudioMixer audioMixer;
  public AudioSave _saveSettings;

  /// <summary>
  /// Maps a 0–1 slider value to the value sent to the mixer. The default linear curve passes it
  /// through unchanged, so 0.8 gives 0.8.
  /// </summary>
  public AnimationCurve volumeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

  // MASTER SETTINGS

  public void initSettings() {
    singleton = this;

    audioMixer.SetFloat(TAudio.musicVolume.ToString(), singleton.volumeCurve.Evaluate(saveSettings.musicVolume));
    audioMixer.SetFloat(TAudio.effectsVolume.ToString(), singleton.volumeCurve.Evaluate(saveSettings.effectsVolume));
  }

  public static void setAudioParam(TAudio name, float volume) {
    // Before initSettings has run, nothing is stored or applied.
    if (!singleton)
      return;

    switch (name) {
      case TAudio.musicVolume:
        saveSettings.musicVolume = volume;
        break;

      case TAudio.effectsVolume:
        saveSettings.effectsVolume = volume;
        break;
    }

    // The raw volume is saved, and only its curved form reaches the mixer.
    singleton.audioMixer.SetFloat(name.ToString(), singleton.volumeCurve.Evaluate(volume));
  }
  public static float getAudioParam(TAudio name, float defaultValue) {
    // Returns defaultValue before initSettings and for any name the switch does not handle.
    if (!singleton)
      return defaultValue;

    switch (name) {
      case TAudio.musicVolume: return saveSettings.musicVolume;
      case TAudio.effectsVolume: return saveSettings.effectsVolume;
    }

    return defaultValue;
  }
}
