/*
 * Registers itself and its AssetsTable as static singletons in Awake and plays one-shot sound
 * effects through its own AudioSource. playSfx depends on Awake having run.
 */
using UnityEngine;

public class GameAssets : MonoBehaviour {
  public static GameAssets singleton;
  public AssetsTable assetsTable;

  private AudioSource aSource;

  void Awake() {
    singleton = this;
    AssetsTable.singleton = assetsTable;
    aSource = GetComponent<AudioSource>();
  }

  // SFX & MUSIC

  public static void playSfx(AudioClip clip) {
    singleton.aSource.PlayOneShot(clip);
  }
  public static void playSfx(AudioClip clip, float volumeScale) {
    singleton.aSource.PlayOneShot(clip, volumeScale);
  }
}
