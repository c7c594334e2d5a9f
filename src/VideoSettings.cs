/*
 * Keeps the video options in the save data and applies them to Unity. initSettings makes this
 * asset the singleton and pushes the saved quality, resolution or full-screen flag, and
 * brightness. Each static setter writes both the save block and the live setting.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "VideoSettings", menuName = "Settings/VideoSettings")]
public class VideoSettings : ScriptableObject, ISettings {
  public static VideoSettings singleton;

  private static VideoSave saveSettings {
    get {
      // Starts from the asset defaults when the save has no video block.
      if (GameMaster.saveSettings.videoSettings == null) {
        // Needs singleton set, so initSettings must run first; the JSON round trip gives the save
        // its own copy, leaving the asset's defaults untouched.
        GameMaster.saveSettings.videoSettings = JsonUtility.FromJson<VideoSave>(JsonUtility.ToJson(singleton._saveSettings));
      }
      return GameMaster.saveSettings.videoSettings;
    }
  }

  [System.Serializable]
  public class VideoSave {
    public int quality;
    /// <summary>
    /// 0 keeps the screen's own resolution.
    /// </summary>
    public int width, height;
    public bool fullScreen = true;
    public float brightness = 0.1f;
  }

  public VideoSave _saveSettings;

  public void initSettings() {
    singleton = this;

    QualitySettings.SetQualityLevel(saveSettings.quality);
    // A saved width of 0 keeps the current resolution and applies only the full-screen flag.
    if (saveSettings.width > 0)
      Screen.SetResolution(saveSettings.width, saveSettings.height, saveSettings.fullScreen);
    else
      Screen.fullScreen = saveSettings.fullScreen;
    Shader.SetGlobalFloat("_Brightness", saveSettings.brightness);
  }

  public static string[] getQualityNames() {
    return QualitySettings.names;
  }

  public static int getQualityId() {
    return QualitySettings.GetQualityLevel();
  }

  public static void setQuality(int i) {
    saveSettings.quality = i;
    QualitySettings.SetQualityLevel(i);
  }

  public static Resolution[] getResolutions {
    get { return Screen.resolutions; }
  }

  /// <summary>
  /// Linear search over Screen.resolutions; -1 when no entry matches both width and height.
  /// </summary>
  static int indexOf(int width, int height) {
    for (int i = 0; i < getResolutions.Length; i++) {
      if (getResolutions[i].width == width && getResolutions[i].height == height)
        return i;
    }
    return -1;
  }

  public static int getScreenResolutionId() {
    return indexOf(Screen.width, Screen.height);
  }

  public static void setResolution(int i) {
    // i must be a valid index into Screen.resolutions; the current full-screen state is kept.
    Resolution r = getResolutions[i];
    saveSettings.width = r.width;
    saveSettings.height = r.height;
    Screen.SetResolution(r.width, r.height, Screen.fullScreen);
  }

  /// <summary>
  /// The index of the screen's own resolution, or -1 when the list lacks it.
  /// </summary>
  public static int resetResolution() {
    return indexOf(Screen.currentResolution.width, Screen.currentResolution.height);
  }

  public static bool getFullScreen() {
    return Screen.fullScreen;
  }

  public static void setFullScreen(bool b) {
    saveSettings.fullScreen = b;
    Screen.fullScreen = b;
  }

  public static float getBrightness() {
    return saveSettings.brightness;
  }

  public static void setBrightness(float value) {
    saveSettings.brightness = value;
    Shader.SetGlobalFloat("_Brightness", value);
  }
}
