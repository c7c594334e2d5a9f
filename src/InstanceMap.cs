/*
 * Holds per-map lists of layers, lines and hidden areas filled while the map loads; clear empties
 * them and makes a fresh "+plus" child as layerPlus.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Tilemaps;
using UnityEngine.Rendering;

public class InstanceMap : MonoBehaviour {
	public bool useKey;
	public List<Transform> layers = new List<Transform> ();
	public List<InstanceLine> lines = new List<InstanceLine> ();
	public List<InstanceHide> hides = new List<InstanceHide> ();

	public Transform layerPlus;

	[Header ("References")]
	public InstanceWater instWater;
	public bool saveHide = true;

	public void clear () {
		layerPlus = InstanceManager.newObj ("+plus", transform);
		layers.Clear ();
		lines.Clear ();
		hides.Clear ();
	}
}
