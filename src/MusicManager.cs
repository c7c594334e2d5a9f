/*
 * Keeps one background-music AudioLoop alive across scene loads and offers static fades on it. The
 * first Start detaches the music, marks it DontDestroyOnLoad and plays it; later Starts only fade
 * it in. fadeOut fades the music, destroys it after t and clears the slot, so the next Start
 * adopts fresh music.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour, ITmxManager {
    static MusicManager singleton = null;

    public AudioLoop music;
    //父对象保存音乐（不随场景切换而被销毁）
    private static AudioLoop musicSingleton = null;

    /// <summary>
    /// When a map loads, the scene's instance drops its music reference and registers with the
    /// manager's undo list.
    /// </summary>
    public void onTmxInitMap(InstanceManager manager) {
        singleton = FindObjectOfType<MusicManager>();
        singleton.music = null;
        manager.addUndo(singleton);
    }
    public void onTmxFinishMap(InstanceManager manager) {
        singleton.enabled = true;
    }
    public void onStart(InstanceManager manager) {
        singleton = this;
    }

    //第一次加载场景后，始终存在对象
    void Start() {
        singleton = this;
        if (musicSingleton == null) {
            musicSingleton = music;
            music.transform.parent = null;
            DontDestroyOnLoad(music.gameObject);
            music.play();
        }
        fadeIn(1);
    }

    //此处直接使用loader传来的BGM
    public static void setMusic(AudioLoop music) {
        singleton.music = music;
        music.transform.parent = singleton.transform;
    }

    public static void fadeIn(float t) {
        musicSingleton.fadeIn(t);
    }

    public static void fadeVolume(float volume, float t) {
        musicSingleton.fadeVolume(volume, t);
    }

    public static void fadeOut(float t) {
        if (musicSingleton == null)
            return;
        musicSingleton.fadeOut(t);
        Destroy(musicSingleton.gameObject, t);
        musicSingleton = null;
    }
}
