/*
 * Builds a hidden area from each map group named "hide…" (but not plain "hide"), covered by a
 * tilemap whose collider blocks it. When the player touches it, the id is saved, the cover fades
 * in Update and the stored objects in vActive are switched on; activate then hides the cover for
 * good. On load, Start checks the save and opens an already-found area at once, with no fade.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Tilemaps;

public class InstanceHide : MonoBehaviour, IUnicId, ItmxGroup, ITmxInstanced {
	public uint _unicId;
	public Tilemap tilemapHide;
	public GameObject[] vActive;
	public UnityEvent onTrigger;
	[Header("Property")]
	public bool bChest;
	public Ease tCurve = Ease.InOutSine;
	public bool bSave = true;

	SpriteRenderer[] vRender;
	float t;
	Color cor = Color.white;
	[HideInInspector]
	public string layerName;

	/// <summary>
	/// Update stays off until the area is triggered, since it only drives the fade.
	/// </summary>
	void Start () {
		if (SavePoint.contains (unicId)) {
			onTrigger.Invoke ();
			activate ();
		} else {
			enabled = false;
		}
	}

	public uint unicId {
		set {
			_unicId = value;
		}
		get {
			return _unicId;
		}
	}

	void Update () {
		// t grows by 2 per second, so the fade lasts half a second; once t passes 1 the area opens
		// and Update turns itself off.
		t += Time.deltaTime * 2;
		cor.a = 1 - DOVirtual.EasedValue (0, 1, t, tCurve);
		for (int i = 0; i < vRender.Length; i++) {
			vRender [i].color = cor;
		}
		tilemapHide.color = cor;
		if (t > 1) {
			activate ();
		}
	}

	public Transform onTmxGroup (InstanceManager manager, Transform parent, TMX.Group gData) {
		if (!gData.name.StartsWith ("hide") || gData.name.Equals("hide")) {
			return null;
		}
		InstanceHide obj = InstanceManager.newPrefab (this, parent);
		InstanceManager.initializeElement (manager, obj, gData);
		manager.instanceMap.hides.Add (obj);
		// Areas are numbered from 1 in map order, below the object ids, which step by 10.
		obj.unicId = (uint)manager.instanceMap.hides.Count;
		return obj.transform;
	}
	/// <summary>
	/// Reads the area's map properties. Every direct child except the hide tilemap is switched off
	/// and kept in vActive, beside the enemies already hidden inside, to be switched on when the
	/// area opens.
	/// </summary>
	public void onTmxInstanced (InstanceManager manager, TMX.Properties prop) {
		prop.tryBool ("bChest", out bChest, bChest);
		prop.tryEnum<Ease> ("tCurve", out tCurve, tCurve);
		prop.tryBool ("bSave", out bSave, bSave);
		List<GameObject> lActive = new List<GameObject> (vActive);
		foreach (Transform child in GetComponentsInChildren<Transform> ()) {
			if (child.parent == transform && child != tilemapHide.transform) {
				child.gameObject.SetActive (false);
				lActive.Add (child.gameObject);
			}
		}
		vActive = lActive.ToArray ();
	}
	/// <summary>
	/// Only the Player tag opens the area; a chest area is saved even when bSave is off.
	/// </summary>
	public void onTriggerEnter2D (Collider2D col) {
		if (col.CompareTag ("Player")) {
			if (bSave || bChest) {
				SavePoint.addPermanentEvent (unicId);
			}
			tilemapHide.GetComponent<Collider2D> ().enabled = false;
			List<SpriteRenderer> vR = new List<SpriteRenderer> ();
			vR.AddRange (GetComponentsInChildren<SpriteRenderer> ());
			vR.AddRange (tilemapHide.GetComponentsInChildren<SpriteRenderer> ());
			vRender = vR.ToArray ();
			enabled = true;
			for (int i = 0; i < vActive.Length; i++) {
				vActive [i].SetActive (true);
			}
			onTrigger.Invoke ();
		}
	}
	/// <summary>
	/// Shared end state for a saved area (from Start) and a faded one (from Update); a chest area
	/// unlocks its achievement each time it gets here, including on every reload.
	/// </summary>
	void activate () {
		enabled = false;
		tilemapHide.GetComponent<Collider2D> ().enabled = false;
		tilemapHide.gameObject.SetActive (false);
		for (int i = 0; i < vActive.Length; i++) {
			vActive [i].SetActive (true);
		}
		if (bChest) {
			SteamStatsAndAchievements.unlockAchievement (TAchievements.oneSecret);
		}
	}
	/// <summary>
	/// When obj stands inside the area it stays hidden until the area opens.
	/// </summary>
	public bool tryAndAdd(GameObject obj) {
		// Only obj's pivot point is tested against the area's own Collider2D, not obj's bounds.
		Collider2D col = GetComponent<Collider2D>();
		if (col.OverlapPoint (obj.transform.position)) {
			List<GameObject> vG = new List<GameObject> (vActive);
			vG.Add (obj);
			obj.SetActive (false);
			vActive = vG.ToArray ();
			return true;
		}
		return false;
	}
}
