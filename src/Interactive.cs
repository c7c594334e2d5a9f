/*
 * Base for objects the player triggers by entering a trigger with the same tag; subclasses
 * override the empty hooks. The first matching collider is stored in col and gets onEnter, and
 * later matching entries get onEnterArea. On exit, a negative delay leaves at once. Otherwise
 * onExitArea fires, and exit runs once delay seconds pass without re-entry. While col is set, the
 * action input calls onInteraction between the scene script callbacks.
 */
using UnityEngine;

public class Interactive : MonoBehaviour {
	[HideInInspector] public Collider2D	col;

	private float tLast = -1;

	public virtual float delay {
		get { return -1; }
	}

	public virtual void onEnter() { }
	public virtual void onEnterArea() { }
	public virtual void onExitArea() { }
	public virtual void onExit() { }
	public virtual void onInteraction() { }
	
	void Update() {
		if(Time.timeScale == 0) return;
		if(tLast > 0 && Time.time > tLast+delay) {
			exit();
		}
		if(col != null && InputGame.action.WasPressed) {
			// Pressing action during the exit grace period restarts it.
			if(tLast > 0) tLast = Time.time;
			SceneScriptManager.onInteraction(this);
			onInteraction();
			SceneScriptManager.onPosInteraction(this);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(!col.CompareTag(tag)) return;
		tLast = -1;
		if(this.col != null) {
			onEnterArea();
		} else {
			this.col = col;
			SceneScriptManager.onInteractiveEnter(this);
			onEnter();
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		if(col != this.col) return;
		tLast = Time.time;
		if(delay < 0) {
			exit();
		} else {
			onExitArea();
		}
	}

	protected void exit() {
		tLast	 = -1;
		this.col = null;
		onExit();
	}

	public string strLoc(string str) {
		return LocalizationManager.getLocalizedValue(str);
	}

	public string strLocLn(string str) {
		return LocalizationManager.getLocalizedValue(str).Replace('|','\n');
	}

	public bool isSameTag { get {
		if(col == null) return false;
		return col.CompareTag(tag);
	} }

	public bool isTriggerName(string name) {
		return (this is InstanceTrigger) && this.name.Equals(name);
	}

	public bool isNpcName(string name) {
		return (this is InstanceNPC) && this.name.Equals(name);
	}
}
