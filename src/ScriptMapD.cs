/*
 * Makes repeating earthquakes. A tremor trigger starts a loop in which each round fires three
 * waves, at 0, 0.1 and 0.22 s. Each wave plays its own set of particle lines and adds a camera
 * shake and a sound. For each InstanceReference named frag, three LineParticles are spawned, one
 * for each wave. They are parented to the reference and span its width. The static singleton
 * points to the instance whose lists map building fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScriptMapD : SceneScriptBase
{
	static ScriptMapD singleton;
	public LineParticles prefFrag;
	public List<LineParticles> lFrag1 = new List<LineParticles>();
	public List<LineParticles> lFrag2 = new List<LineParticles>();
	public List<LineParticles> lFrag3 = new List<LineParticles>();
	/// <summary>
	/// x is the fixed delay before the next tremor and y the random extra, so the default (1,1)
	/// repeats every 1 to 2 s.
	/// </summary>
	public Vector2 loopTimes = Vector2.one;

	public override void onTmxInitMap(InstanceManager manager)
	{
		singleton = FindObjectOfType<ScriptMapD>();
		manager.addUndo(this);
	}

	public override void onTmxFinishMap(InstanceManager manager)
	{
		singleton.lFrag1.Clear();
		singleton.lFrag2.Clear();
		singleton.lFrag3.Clear();

		var vfrag = FindObjectsOfType<InstanceReference>();
		foreach (var frag in vfrag)
		{
			if (!frag.name.Equals("frag"))
				continue;

			singleton.lFrag1.Add(newpart(frag));
			singleton.lFrag2.Add(newpart(frag));
			singleton.lFrag3.Add(newpart(frag));
		}
	}

	public override void onInitMap(bool bNewMap)
	{
		// Points the singleton back at this instance when the map starts.
		singleton = this;
	}

	LineParticles newpart(InstanceReference item)
	{
		var part = InstanceManager.newPrefab<LineParticles>(prefFrag, item.transform);
		part.transform.position = item.transform.position;
		// A width of 4 gives p1 at (-2,0,0) and p2 at (2,0,0), offsets on each side of the
		// reference's position.
		part.p1 = Vector3.left * item.size.x * 0.5f;
		part.p2 = Vector3.right * item.size.x * 0.5f;
		return part;
	}


	public override void onInteractiveEnter(Interactive comp)
	{
		if (comp.isTriggerName("tremor"))
		{
			comp.gameObject.SetActive(false);
			tremor();
		}
	}

	protected void tremor()
	{
		// Reschedules itself every loopTimes.x plus up to loopTimes.y random seconds; both at 0
		// gives a single tremor. A new call replaces the pending repeat, so one chain runs.
		CancelInvoke("tremor");
		if (loopTimes.x > 0 || loopTimes.y > 0)
			Invoke("tremor", loopTimes.x + UnityEngine.Random.value * loopTimes.y);
		tremor1();
		// The three waves stagger the same shake so that it reads as one rolling quake.
		Invoke("tremor2", 0.1f);
		Invoke("tremor3", 0.22f);
	}

	private void tremor1()
	{
		lFrag1.ForEach(o=>o.play());
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
	}
	private void tremor2()
	{
		lFrag2.ForEach(o => o.play());
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
	}
	private void tremor3()
	{
		lFrag3.ForEach(o => o.play());
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
	}
}
