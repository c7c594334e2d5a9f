/*
 * Turns "lava…" tile layers into pools that keep a rectangle in ShaderSetManager matched to the
 * layer's composite collider. setData registers the rectangle and reads lockX and overflow. Once
 * colliders exist, onTmxLateInstanced sizes the surface strip, glow and particle emitters.
 * LateUpdate then pins x when lockX is set and pushes the bounds every frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Tilemaps;
using UnityEngine.Rendering;

public class InstanceLava : MonoBehaviour, ItmxTilemap, ITmxLateInstanced {
	[Header ("Reference")]
	public SpriteRenderer glow;
	public SpriteRenderer over;
	public LineParticles prefPart;

	public float surface {
		get { return -11.5f; }
	}
	public Vector3 min {
		get { return col.bounds.min; }
	}
	public Vector3 max {
		get { return col.bounds.max; }
	}
	public int idRect;
	public bool lockX;
	public bool overflow;
	Vector3 pos;
	Vector3 pStart;
	Collider2D col;
	Vector4 v4 = Vector4.zero;

	public Tilemap onTmxTilemap (InstanceManager manager, Transform parent, TMX.Layer lData) {
		if (!lData.name.StartsWith ("lava")) {
			return null;
		}
		InstanceLava obj = InstanceManager.newPrefab(this, parent);
		InstanceManager.initializeElement (manager, obj, lData);
		return obj.setData (manager, lData);
	}
	Tilemap setData (InstanceManager manager, TMX.Layer lData) {
		// updateMat sends bounds only while idRect is above 0.
		idRect = ShaderSetManager.addLavaRect (Vector4.zero);
		lData.tryBool ("lockX", out lockX, lockX);
		if (lockX) {
			enabled = true;
		}
		lData.tryBool ("overflow", out overflow, overflow);
		if (overflow) {
			ShaderSetManager.lavaOverflow = this;
		}
		return GetComponent<Tilemap> ();
	}
	public void onTmxLateInstanced (InstanceManager manager, TMX.Properties prop) {
		col = GetComponent<CompositeCollider2D> ();
		if (overflow) {
			// An overflow strip starts at x = -15 and is map.width / 2 + 30 wide, instead of
			// following its own bounds.
			over.size = new Vector2 (manager.mapLoader.map.width / 2f + 30, over.size.y);
			over.transform.position = new Vector3 (-15f, max.y, 0);
		} else {
			over.size = new Vector2 (max.x - min.x, over.size.y);
			over.transform.position = new Vector3 (min.x, max.y, 0);
		}
		glow.transform.position = over.transform.position + Vector3.left * 0.5f;
		glow.size = new Vector2 (over.size.x + 1, glow.size.y);
		// One emitter per 7 units plus one, each at a random point on the top edge: a 20-unit
		// strip gets 3.
		for (int i = 0, n = (int)(over.size.x / 7) + 1; i < n; i++) {
			LineParticles p = InstanceManager.newPrefab (prefPart, over.transform);
			p.p1 = Vector3.zero;
			p.p2 = Vector3.right * over.size.x;
			p.transform.localPosition = Vector3.Lerp (p.p1, p.p2, Random.value);
		}
		updateMat ();
	}
	void Start () {
		pStart = transform.position;
		col = GetComponent<CompositeCollider2D> ();
	}
	void OnValidate () {
		col = GetComponent<CompositeCollider2D> ();
		updateMat ();
	}
	void LateUpdate () {
		if (lockX) {
			pos = transform.position;
			pos.x = pStart.x;
			transform.position = pos;
		}
		updateMat ();
	}
	void updateMat () {
		if (idRect > 0) {
			if (overflow) {
				// Overflow sends near-unbounded left, right and bottom edges, so only the top edge
				// limits the lava.
				v4.Set (-9999, max.y, 9999, -9999);
			} else {
				v4.Set (min.x, max.y, max.x, min.y);
			}
			ShaderSetManager.setLavaBounds (idRect, v4);
		}
	}
}
