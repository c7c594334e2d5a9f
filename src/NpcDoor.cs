/*
 * Level exit door that may need a key. Start registers it as the static singleton and picks the
 * key prompt or the normal button; if the unlock event is already saved, it opens without
 * animation. Entering shows the prompt and, when locked, spends a key from the HUD to unlock.
 * Interacting with an unlocked door checks end-of-level achievements, fades the music and loads
 * the next level before saving.
 */
using UnityEngine;

public class NpcDoor : Interactive, IUnicId, IInstanceObject {
	public static NpcDoor singleton;

	[Header("Door")]
	public uint			_unicId;
	public GameObject	but, normal;

	[Header("Door.locked")]
	public bool			locked;
	public GameObject	key;
	public SpriteAnim	unlockAnim;
	
	private GameObject			_but;

	void Start() {
		singleton = this;
		_but = locked ? key : but;

		if(locked && SavePoint.contains(unicId, TEvent.unlock)) {
			unlockDoor(false);
		}

		_but.SetActive(false);
	}

	public uint unicId {
		get { return _unicId; }
		set { _unicId = value; }
	}

	public void onInstanceObject(InstanceManager manager, TileData tData) {
		if(locked) manager.instanceMap.useKey = true;
	}

	public override void onEnter() {
		_but.SetActive(true);
		if(locked) {
			Player player = col.GetComponentInParent<Player>();
			if(locked && player.statusHud.useKey()) {
				SavePoint.addEvent(unicId, TEvent.unlock);
				unlockDoor(true);
			}
		}
	}

	public override void onInteraction() {
		Player player = col.GetComponentInParent<Player>();
    if(!locked && player && player.status.isAlive) {
      StatsCurrent.checkAchievements_endLevel(SavePoint.numCaps >= 3);
      player.statusHud.checkAchievements_endLevel();
      MusicManager.fadeOut(0.5f);
      SaveMaster.loadNextLevel(SavePoint.numCaps);
      SaveMaster.save();
    }
	}

	public override void onExit() {
		_but.SetActive(false);
	}

	void unlockDoor(bool anim) {
		locked = false;
		normal.SetActive(false);
		unlockAnim.gameObject.SetActive(true);
		unlockAnim.enabled = anim;
		key.SetActive(false);
		but.SetActive(true);
		_but = but;
	}
}
