/*
 * Builds paths from polylines and moves along them by distance or by time. Each "line" map object
 * starts an InstanceLine, and each "segment" with the same base name adds a LinePath to it, also
 * drawn in its LineRenderer. calc spreads the line's time over its paths by length, with each
 * path's stop as a pause. onTmxInstanced then makes the line loop or zigzag.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class LinePath {
	public float lenght;
	public Vector3[] points;
	public float[] weights;
	[Header ("ReadOnly")]
	public float time;
	public bool reverse;

	public Ease tCurve = Ease.InOutSine;
	public bool render = true;
	public float stop = 1;

	public float totalTime {
		get {
			return time + stop;
		}
	}
	public Vector3 pIni {
		get {
			return points[0];
		}
	}
	public Vector3 pEnd {
		get {
			return points[points.Length - 1];
		}
	}
	/// <summary>
	/// Copies points back to front and keeps curve, stop and length; init rebuilds the weights.
	/// </summary>
	public LinePath newReverse () {
		LinePath p = new LinePath ();
		p.reverse = true;
		p.tCurve = tCurve;
		p.lenght = lenght;
		p.stop = stop;
		p.points = new Vector3[points.Length];
		for (int i = 0; i < points.Length; i++) {
			p.points [i] = points [points.Length - 1 - i];
		}
		p.init ();
		return p;
	}
	/// <summary>
	/// t is eased, then its segment is found by scanning weights from the end: for points (0,0),
	/// (3,0), (3,4) with weights [0, 3/7, 1], eased t = 0.5 lands 0.125 into the last segment,
	/// giving (3, 0.5).
	/// </summary>
	public Vector3 overValue (float t) {
		if (reverse) {
			t = 1 - (1 - DOVirtual.EasedValue (1, 0, 1 - t, tCurve));
		} else {
			t = DOVirtual.EasedValue (0, 1, t, tCurve);
		}
		for (int i = points.Length - 1; i >= 1; i--) {
			if (t >= weights [i - 1]) {
				t = Mathf.InverseLerp (weights [i - 1], weights [i], t);
				return Vector3.Lerp (points [i - 1], points [i], t);
			}
		}
		Debug.Log ("...pEnd");
		return points [points.Length - 1];
	}
	/// <summary>
	/// weights[i] is the share of the whole length reached at points[i]; weights[0] stays 0 and the
	/// last is set to 1.
	/// </summary>
	public void init () {
		lenght = 0;
		for (int i = 1; i < points.Length; i++) {
			lenght += Vector3.Distance (points [i - 1], points [i]);
		}
		float l = 0;
		weights = new float[points.Length];
		weights [points.Length - 1] = 1;
		for (int i = 1; i < points.Length - 1; i++) {
			l += Vector3.Distance (points [i - 1], points [i]);
			weights [i] = l / lenght;
		}
	}
}
public class InstanceLine : MonoBehaviour, ItmxObject, ITmxInstanced {
	public SpriteRenderer prefDot;
	public float lenght;
	public bool loop;
	public bool zigzag;
	public List<LinePath> paths = new List<LinePath> ();
	[Header ("ReadOnly")]
	public float time = 3;
	[Header ("Property")]
	public bool on = true;
	float defStop = 1;
	Ease defCurve = Ease.InOutSine;

	public Vector3 pIni {
		get {
			return transform.position + paths[0].points[0];
		}
	}
	public Vector3 pEnd {
		get {
			return transform.position + paths[paths.Count - 1].pEnd;
		}
	}
	public float tStart (int i) {
		return i <= 0 ? 0 : paths[i - 1].totalTime;
	}
	public Vector3 overLength (float d) {
		// Wraps d into one length, so with lenght 10, d = -3 maps to 7.
		d = (d + lenght) % lenght;
		float dStart = 0, dEnd = 0;
		for (int i = 0; i < paths.Count; i++) {
			dEnd += paths [i].lenght;
			if (d >= dStart && d <= dEnd) {
				d = Mathf.InverseLerp (dStart, dEnd, d);
				return paths [i].overValue (d);
			}
			dStart += paths [i].lenght;
		}
		print ("...");
		return pEnd;
	}
	public Vector3 overTime (float t) {
		t = (t + time) % time;
		for (int i = 0; i < paths.Count; i++) {
			if (t >= tStart (i) && t <= paths [i].totalTime) {
				t = Mathf.InverseLerp (tStart (i), paths [i].time, t);
				return paths [i].overValue (t);
			}
		}
		print ("...");
		return pEnd;
	}
	public bool onTmxObject (InstanceManager manager, Transform parent, TMX.Object oData, out Component comp) {
		comp = null;
		if (oData.type == null || (!oData.type.StartsWith ("line") && !oData.type.StartsWith ("segment"))) {
			return false;
		}
		// The part of the object name before the first '.' names the line; a null name means
		// "line".
		string[] split = oData.name == null ? null : oData.name.Split ('.');
		string name = (split == null || split.Length == 0) ? "line" : split [0];
		InstanceLine line = null;
		if (oData.type.StartsWith ("segment")) {
			line = manager.instanceMap.lines.Find (o => o.name.Equals (name));
		}
		// A segment that finds no line of its name, or any non-segment object, creates a new line;
		// comp is set only then.
		if (oData.type.Equals ("line") || line == null) {
			line = InstanceManager.newPrefab (this, parent);
			comp = line;
			line.transform.localPosition = oData.pos2;
			line.name = name;
			manager.instanceMap.lines.Add (line);
		}
		line.setData (oData, manager.instanceMap.layerPlus);
		return true;
	}
	void setData (TMX.Object oData, Transform layerPlus) {
		if (oData.type.StartsWith ("line")) {
			oData.tryFloat ("time", out time, time);
			oData.tryBool ("on", out on, on);
			oData.tryBool ("loop", out loop, loop);
			oData.tryBool ("zigzag", out zigzag, zigzag);
			oData.tryFloat ("defStop", out defStop, defStop);
			oData.tryEnum<Ease> ("defCurve", out defCurve, defCurve);
		}
		if (oData.polyline != null) {
			// Points are stored relative to the line object, so later segments share its origin.
			Vector3 offset = transform.position - oData.pos2;
			LinePath p = new LinePath ();
			oData.tryFloat ("stop", out p.stop, defStop);
			oData.tryBool ("render", out p.render, p.render);
			oData.tryEnum<Ease> ("curve", out p.tCurve, defCurve);
			p.points = new Vector3[oData.polyline.values.Length];
			LineRenderer l = GetComponent<LineRenderer> ();
			int n = l.positionCount;
			if (p.render) {
				// After the first path, n steps back one, so each new path's first point
				// overwrites the previous last point: 3 drawn points plus a 4-point path gives 6.
				if (n > 0) {
					n--;
					l.positionCount += p.points.Length - 1;
				} else {
					l.positionCount = p.points.Length;
				}
			}
			int k = 0;
			foreach (Vector2 v in oData.polyline.values) {
				p.points[k].Set (v.x - offset.x, v.y - offset.y, 0);
				if (p.render) {
					l.SetPosition (n + k, transform.position + p.points[k] + Vector3.down * (1f / InstanceManager.PPU / 2));
				}
				k++;
			}
			if (p.stop > 0) {
				SpriteRenderer sr = InstanceManager.newPrefab (prefDot, layerPlus);
				sr.transform.position = transform.position + p.pEnd + Vector3.down * (1f / InstanceManager.PPU / 2);
			}
			p.init ();
			paths.Add (p);
		}
		calc ();
	}
	/// <summary>
	/// Stops are taken out of time first, then the moving time is split by length, and p.time holds
	/// each path's cumulative end: time 3, lengths 2 and 4 and stops of 1 give 0.33 and 2, ending
	/// at 3.
	/// </summary>
	void calc () {
		lenght = 0;
		float t = time;
		foreach (LinePath p in paths) {
			lenght += p.lenght;
			t -= p.stop;
		}
		float t2 = 0;
		foreach (LinePath p in paths) {
			t2 += p.lenght / lenght * t;
			p.time = t2;
			t2 += p.stop;
		}
	}
	public void calcBounds (ref Bounds bounds) {
		Bounds b = new Bounds (bounds.center, bounds.size);
		foreach (LinePath p in paths) {
			for (int i = 0; i < p.points.Length; i++) {
				b.center = transform.position + p.points[i];
				bounds.Encapsulate (b);
			}
		}
	}
	public void onTmxInstanced (InstanceManager manager, TMX.Properties prop) {
		LineRenderer l = GetComponent<LineRenderer> ();
		// First and last drawn points more than 0.1 apart mean an open line: it gets a start dot
		// and, unless loop is set, runs as a zigzag; a closed line loops unless zigzag is set.
		if (l.positionCount > 0 && (l.GetPosition (0) - l.GetPosition (l.positionCount - 1)).magnitude > 0.1f) {
			SpriteRenderer sr = InstanceManager.newPrefab (prefDot, manager.instanceMap.layerPlus);
			sr.transform.position = l.GetPosition (0);
			if (!loop) {
				zigzag = true;
			}
		} else if (!zigzag) {
			loop = true;
		}
		// A zigzag doubles time and appends reversed copies of the paths in reverse order, so the
		// return run retraces the way.
		if (zigzag) {
			time += time;
			int n = paths.Count - 1;
			for (int i = n; i >= 0; i--) {
				LinePath p = paths [i].newReverse ();
				p.init ();
				paths.Add (p);
			}
			calc ();
		}
	}
}
