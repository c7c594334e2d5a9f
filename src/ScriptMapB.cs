/*
 * Runs several separate puzzles, each with its own counter. roll1's dialog opens door1. roll2
 * records whether the player reached roll2.end after meeting roll2 without touching roll2.water.
 * roll3 moves 0→1 after a save, 1→2 after its dialog, which opens door4, 2→3 once the desafio
 * enemies are gone, and 3→4 when an NpcBuy interaction starts the moveUp lift. The static bKillAll
 * keeps the lift running across reloads of the same map. Each door is stopped by a delayed Invoke
 * that also shakes the camera.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScriptMapB : SceneScriptBase
{
	public NpcBuy npcSave;
	public InstanceMove moveDoor1;
	public InstanceMove moveDoor2;
	public InstanceMove moveDoor4;
	public InstanceMove moveUp;
	public InstanceMove moveDown;
	public List<InstanceEnemie> lDesafio = new List<InstanceEnemie>();

	int roll1 = 0;
	int roll2 = 0;
	int roll3 = 0;
	int estPower = 0;
	InstanceNPC npcRoll2;
	/// <summary>
	/// Set by the up.off trigger and cleared by up.on; stopUp reads it to decide whether the lift
	/// stops or keeps cycling.
	/// </summary>
	bool bStopUp = false;

	public override void onTmxInitMap(InstanceManager manager)
	{

	}

	public override void onTmxFinishMap(InstanceManager manager)
	{
		manager.addUndo(this);

		var vmove = FindObjectsOfType<InstanceMove>();
		foreach (var item in vmove)
		{
			setComponent<InstanceMove>(item, ref moveDoor1, "move.door1");
			setComponent<InstanceMove>(item, ref moveDoor2, "move.door2");
			setComponent<InstanceMove>(item, ref moveDoor4, "move.door4");
			setComponent<InstanceMove>(item, ref moveUp, "move.up");
			setComponent<InstanceMove>(item, ref moveDown, "move.down");
		}

		npcSave = FindObjectOfType<NpcBuy>();
		// Makes the NpcBuy that was found free of cost.
		npcSave.cost = 0;

		lDesafio.Clear();
		foreach (var item in FindObjectsOfType<InstanceEnemie>())
		{
			// Only enemies whose direct parent is named desafio count toward isDead.
			if (item.transform.parent.name.Equals("desafio"))
				lDesafio.Add(item);
		}
	}

	public override void onInitMap(bool bNewMap)
	{
		if (bNewMap) bKillAll = false;
	}

	void Start()
	{
		// When bKillAll has survived an earlier load of this map, the lift restarts at once.
		if (bKillAll) startMoveUp();
	}

	private void startMoveUp()
	{
		// Setting roll3 to 4 keeps this from starting more than once per instance.
		if (roll3 == 4) return;
		roll3 = 4;
		bKillAll = true;
		moveUp.play();
		Invoke("stopUp", 6.05f);
	}

	static bool bKillAll = false;

	public override void onNpcEndDialog(InstanceNPC npc)
	{
		if (roll1 == 0 && npc.isNpcName("roll1"))
		{
			roll1 = 1;
			moveDoor1.play();
			Invoke("stopDoor1", 1.1f);
		}
		if (roll3 == 1 && npc.isNpcName("roll3"))
		{
			roll3 = 2;
			npc.setLines("text.3_atacar");
			moveDoor4.play();
			Invoke("stopDoor4", 2.1f);
		}
		if (estPower == 0 && npc.isNpcName("npcPower"))
		{
			estPower = 1;
			moveDown.play();
			Invoke("stopMoveDown", 2.1f);
		}
	}

	public override void onInteractiveEnter(Interactive comp)
	{
		if (comp.isTriggerName("door1"))
		{
			comp.gameObject.SetActive(false);
			moveDoor1.play(2);
			Invoke("stopDoor1", 1.1f);
		}
		else if (comp.isTriggerName("door2"))
		{
			comp.gameObject.SetActive(false);
			moveDoor2.play();
			Invoke("stopDoor2", 1.1f);
		}

		if (comp.isNpcName("roll2"))
		{
			// The first roll2 NPC is cached so that the later triggers can change its lines.
			if (npcRoll2 == null)
				npcRoll2 = comp as InstanceNPC;
			roll2 = 1;
		}
		else if (comp.isTriggerName("roll2.water"))
		{
			// Touching water resets progress, so roll2.end counts only if it is reached after
			// roll2 without water in between.
			roll2 = 0;
		}
		else if (roll2 == 1 && comp.isTriggerName("roll2.end"))
		{
			roll2 = 2;
			comp.gameObject.SetActive(false);
			npcRoll2.setLines("text.water");
		}
		else if (comp.isTriggerName("roll2.hide"))
		{
			comp.gameObject.SetActive(false);
			npcRoll2.setLines("text.hide");
		}

		if (roll3 == 0 && SavePoint.wasSaved && comp.isNpcName("roll3"))
		{
			roll3 = 1;
			(comp as InstanceNPC).setLines("text.2_saved");
		}
		else if (roll3 == 2 && isDead && comp.isNpcName("roll3"))
		{
			roll3 = 3;
			(comp as InstanceNPC).setLines("text.4_matou");
		}
		else if (roll3 == 4 && comp.isNpcName("roll3"))
		{
			(comp as InstanceNPC).setLines("text.4_matou");
		}

		if (!bStopUp && comp.isTriggerName("up.off"))
		{
			bStopUp = true;
		}
		else if (bStopUp && comp.isTriggerName("up.on"))
		{
			bStopUp = false;
		}
	}

	public override void onPosInteraction(Interactive comp)
	{
		if (roll3 == 3 && comp is NpcBuy)
		{
			startMoveUp();
		}
	}

	bool isDead
	{
		get
		{
			// Destroyed enemies compare equal to null and are pruned. An empty list counts as all
			// dead.
			lDesafio.RemoveAll(o => o == null);
			return lDesafio.Count == 0;
		}
	}

	private void stopDoor1()
	{
		moveDoor1.enabled = false;
		tremor();
	}

	private void stopDoor2()
	{
		moveDoor2.enabled = false;
		tremor();
	}

	private void stopDoor4()
	{
		moveDoor4.enabled = false;
		tremor();
	}

	private void stopUp()
	{
		tremor();
		// The lift is checked at 6.05 s and then every 14 s (6.05, 20.05, 34.05 and so on), with
		// an extra tremor 7 s after each check. It stops at the first check made while bStopUp is
		// set.
		if (bStopUp)
		{
			moveUp.enabled = false;
		}
		else
		{
			Invoke("tremor", 7);
			Invoke("stopUp", 14);
		}
	}

	private void stopMoveDown()
	{
		moveDown.enabled = false;
	}

	void tremor()
	{
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
	}
}
