/*
 * Runs a door sequence through the counter est. At 0, reaching or interacting with skull1 while
 * holding 10 coins pays and moves to 1. Ending skull1's dialog at 1 or 3 plays the door and moves
 * to 2. Entering exitDoor at 2 plays the door with argument 2 and moves to 3. Each door movement
 * is stopped by a delayed Invoke after 1.1 s. The move.init objects are disabled about 6 s after
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptMapA : SceneScriptBase
{
	public List<InstanceMove> lInit = new List<InstanceMove>();
	public InstanceMove moveDoor;
	int est;

	public override void onTmxInitMap(InstanceManager manager)
	{
		manager.addUndo(this);
		// Refilled by name in onTmxFinishMap.
		lInit.Clear();
	}

	public override void onTmxFinishMap(InstanceManager manager)
	{
		var vmove = FindObjectsOfType<InstanceMove>();
		foreach (var item in vmove)
		{
			if (item.name.Equals("move.init"))
				lInit.Add(item);
			setComponent<InstanceMove>(item, ref moveDoor, "move.door");
		}
	}

	void Start()
	{
		// The move.init objects run for just over 6 s, then stop with a shake and a sound.
		Invoke("desativar", 6.01f);
	}

	void desativar()
	{
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
		lInit.ForEach(o => o.enabled = false);
	}

	public override void onInteractiveEnter(Interactive comp)
	{
		if (est == 2 && comp.isTriggerName("exitDoor"))
		{
			est = 3;
			moveDoor.play(2);
			Invoke("desativar3", 1.1f);
		}
	}

	public override void onNpcEnter(InstanceNPC npc)
	{
		if (est == 0 && StatusHud.hasCoins(10) && npc.name.Equals("skull1"))
			openDoor(npc);
	}

	public override void onInteraction(Interactive comp)
	{
		if (est == 0 && StatusHud.hasCoins(10) && comp.isNpcName("skull1"))
			openDoor(comp as InstanceNPC);
	}

	public override void onNpcEndDialog(InstanceNPC npc)
	{
		// Accepting est 3 lets a later talk with skull1 replay the door and return to est 2.
		if (est == 1 || est == 3)
		{
			if (npc.name.Equals("skull1"))
			{
				est = 2;
				Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
				GetComponent<AudioSource>().Play();
				moveDoor.play();
				Invoke("desativar2", 1.1f);
			}
		}
	}

	void openDoor(InstanceNPC npc)
	{
		est = 1;
		var player = npc.col.GetComponentInParent<Player>();
		// Pays StatusHud.cons, while the entry check asks for 10 coins.
		player.statusHud.payCoins(StatusHud.cons);
		npc.setLines("text.2_pay");
	}

	void desativar2()
	{
		moveDoor.enabled = false;
	}

	void desativar3()
	{
		moveDoor.enabled = false;
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
	}
}
