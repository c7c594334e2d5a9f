/*
 * Forwards map-building and gameplay events to every SceneScriptBase in lScripts, in list order.
 * Game code calls the static methods, which use the singleton; it is set by Start, onStart or
 * onTmxInitMap and must be set before those methods run.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneScriptManager : MonoBehaviour, ITmxManager
{
	public List<SceneScriptBase> lScripts = new List<SceneScriptBase>();

	public void onTmxInitMap(InstanceManager manager)
	{
		singleton = FindObjectOfType<SceneScriptManager>();
		singleton.lScripts.ForEach(o => o.onTmxInitMap(manager));
		manager.addUndo(singleton);
	}

	public void onTmxFinishMap(InstanceManager manager)
	{
		singleton.lScripts.ForEach(o => o.onTmxFinishMap(manager));
		singleton.enabled = true;
	}

	public void onStart(InstanceManager manager)
	{
		singleton = this;
	}

	void Start()
	{
		singleton = this;
		// Activates each script's GameObject when the scene starts.
		lScripts.ForEach(o => o.gameObject.SetActive(true));
	}

	static SceneScriptManager singleton;

	public static void onInitMap(bool bNewMap)
	{
		singleton.lScripts.ForEach(o => o.onInitMap(bNewMap));
	}

	public static void onInteractiveEnter(Interactive comp)
	{
		singleton.lScripts.ForEach(o => o.onInteractiveEnter(comp));
		// An NPC fires onInteractiveEnter first and then onNpcEnter.
		if (comp is InstanceNPC)
			singleton.lScripts.ForEach(o => o.onNpcEnter(comp as InstanceNPC));
	}

	public static void onInteraction(Interactive comp)
	{
		singleton.lScripts.ForEach(o => o.onInteraction(comp));
	}

	public static void onPosInteraction(Interactive comp)
	{
		singleton.lScripts.ForEach(o => o.onPosInteraction(comp));
	}

	public static void onEndDialog(InstanceNPC npc)
	{
		singleton.lScripts.ForEach(o => o.onNpcEndDialog(npc));
	}
}
