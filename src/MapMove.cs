/*
 * Moves a "move…" group either along a named InstanceLine by time, or back and forth between p1
 * and p2 on a repeating timetable of WallCurve steps. onTmxInstanced reads the offset, curve list,
 * start time and line name. It also clears isStatic, tags untagged Default-layer colliders "block"
 * and moves Default-sorted renderers to "subLayer". play shifts tStart so motion begins at the
 * given time.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class WallCurveDef {
	public TWallCurve type;
	public AnimationCurve curve;
}
[System.Serializable]
public class WallCurve {
	public float tStart;
	public TWallCurve tCurve;
	public float time;
	public float delay;
	public float times {
		get {
			return time + delay;
		}
	}
	public float tEnd {
		get {
			return tStart + time + delay;
		}
	}
	public float evaluate (float t) {
		// InverseLerp clamps, so during the delay that follows time the curve holds its end value.
		return AssetsTable.evaluate (tCurve, Mathf.InverseLerp (tStart, tStart + time, t));
	}
}
public class InstanceMove : MonoBehaviour, ItmxGroup, ITmxInstanced {
	public float tStart;

	[Header ("Line")]
	public InstanceLine line;

	[Header ("Points")]
	public float tTotal;
	public Vector3 p1;
	public Vector3 p2;
	public WallCurve[] vCurves = new WallCurve[2];

	float t;
	public void play (float tStart = 0) {
		// Subtracting the current level time makes the time in Update start from tStart now.
		this.tStart = tStart - Time.timeSinceLevelLoad;
		enabled = true;
	}
	public void play (float tStart, float tStop) {
		play (tStart);
		Invoke ("stop", tStop);
	}
	void stop () {
		enabled = false;
	}
	void Update () {
		if (line != null) {
			transform.localPosition = line.overTime (Time.timeSinceLevelLoad + tStart);
		} else {
			// Only the first two curves are read here: with "ss:3:1/sb:2:3" the cycle is 9 s,
			// moving out over 0–3, holding at p2 until 4, returning over 4–6 and holding at p1
			// until 9.
			t = (Time.timeSinceLevelLoad + tStart + tTotal) % tTotal;
			if (t < vCurves[0].time) {
				transform.localPosition = Vector3.Lerp (p1, p2, vCurves[0].evaluate (t)); // p1 -> p2
			} else {
				transform.localPosition = Vector3.Lerp (p2, p1, vCurves[1].evaluate (t)); // p2 -> p1
			}
		}
	}
	public Transform onTmxGroup (InstanceManager manager, Transform parent, TMX.Group gData) {
		if (!gData.name.StartsWith ("move")) {
			return null;
		}
		InstanceMove move = InstanceManager.newPrefab (this, parent);
		InstanceManager.initializeElement (manager, move, gData);
		gData.tryFloat ("start", out move.tStart);
		return move.transform;
	}
	public void onTmxInstanced (InstanceManager manager, TMX.Properties prop) {
		string lName = string.Empty;
		prop.tryString ("line", out lName, lName);
		if (!string.IsNullOrEmpty(lName)) {
			// Only lines already in instanceMap.lines can be found.
			line = manager.instanceMap.lines.Find (o => o.name.Equals (lName));
		}
		bool b = enabled;
		prop.tryBool ("enable", out b, b);
		enabled = b;
		foreach (Transform t in gameObject.GetComponentsInChildren<Transform> ()) {
			t.gameObject.isStatic = false;
		}
		foreach (Collider2D c in gameObject.GetComponentsInChildren<Collider2D>()) {
			if (c.gameObject.layer == 0 && c.CompareTag("Untagged")) {
				c.tag = "block";
			}
		}
		float x = 0, y = 0;
		prop.tryFloat ("x", out x, x);
		prop.tryFloat ("y", out y, y);
		// x and y come in pixels and are turned into units; y is negated.
		x /= InstanceManager.PPU;
		y /= InstanceManager.PPU;
		p1.Set (0, 0, transform.localPosition.z);
		p2.Set (x, -y, transform.localPosition.z);
		List<WallCurve> vCurve = new List<WallCurve> ();
		// Each '/' part is curve:time[:delay]; an unknown curve name is printed and the default is
		// kept.
		string str = "ss:3:1/sb:2:3";
		prop.tryString ("curves", out str, str);
		string[] split = str.Split ('/');
		foreach (string s in split) {
			string[] part = s.Split (':');
			WallCurve curve = new WallCurve ();
			try {
				curve.tCurve = (TWallCurve)System.Enum.Parse (typeof (TWallCurve), part[0]);
			} catch {
				print ("Erro");
			}
			curve.time = float.Parse(part[1], System.Globalization.CultureInfo.InvariantCulture);
			if (part.Length >= 3) {
				curve.delay = float.Parse (part[2], System.Globalization.CultureInfo.InvariantCulture);
			}
			vCurve.Add (curve);
		}
		vCurves = vCurve.ToArray ();
		tTotal = 0;
		for (int i = 0; i < vCurves.Length; i++) {
			vCurves [i].tStart = tTotal;
			tTotal += vCurves [i].times;
		}
		// A "start" property read here overrides the one read in onTmxGroup.
		prop.tryFloat ("start", out tStart, tStart);
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
			if (r.sortingLayerName.Equals ("Default")) {
				r.sortingLayerName = "subLayer";
			}
		}
	}
}
