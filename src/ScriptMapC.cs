/*
 * Lets the player close one of two doors. Entering closeDoor1 or closeDoor2 deactivates both
 * triggers, so only the first choice counts. It then plays that door and stops it 1.05 s later
 * with a shake and a sound. The choice is kept in the static idDoor, so Start closes the same door
 * again when the map reloads; a new map resets it to 0. Map building also sets the cost of each
 * life-type NpcBuy to 8.
 */
using UnityEngine;

public class ScriptMapC : SceneScriptBase
{
	public InstanceMove moveDoor1;
	public InstanceMove moveDoor2;
	public InstanceTrigger closeDoor1;
	public InstanceTrigger closeDoor2;
	/// <summary>
	/// 0 means no door closed yet, 1 means door1 and 2 means door2.
	/// </summary>
	static int idDoor = 0;

	public override void onTmxInitMap(InstanceManager manager)
	{
		manager.addUndo(this);
	}

	public override void onTmxFinishMap(InstanceManager manager)
	{
		var veMove = FindObjectsOfType<InstanceMove>();
		foreach (var item in veMove)
		{
			setComponent<InstanceMove>(item, ref moveDoor1, "move.door1");
			setComponent<InstanceMove>(item, ref moveDoor2, "move.door2");
		}

		var vtrigg = FindObjectsOfType<InstanceTrigger>();
		foreach (var item in vtrigg)
		{
			setComponent<InstanceTrigger>(item, ref closeDoor1, "closeDoor1");
			setComponent<InstanceTrigger>(item, ref closeDoor2, "closeDoor2");
		}

		var vbuy = FindObjectsOfType<NpcBuy>();
		foreach (var item in vbuy)
		{
			if (item.type == NpcBuy.TBuy.life)
			{
				item.cost = 8;
			}
		}
	}

	public override void onInteractiveEnter(Interactive comp)
	{
		if (comp.isTriggerName("closeDoor1"))
		{
			fCloseDoor1();
		}
		else if (comp.isTriggerName("closeDoor2"))
		{
			fCloseDoor2();
		}
	}

	public override void onInitMap(bool bNewMap)
	{
		if (bNewMap) idDoor = 0;
	}

	void Start()
	{
		// Replays the remembered choice, which also turns off both triggers again.
		if (idDoor == 1)
			fCloseDoor1();
		else if (idDoor == 2)
			fCloseDoor2();
	}

	private void fCloseDoor1()
	{
		idDoor = 1;
		closeDoor1.gameObject.SetActive(false);
		closeDoor2.gameObject.SetActive(false);
		moveDoor1.play();
		Invoke("desativar1", 1.05f);
	}

	private void fCloseDoor2()
	{
		idDoor = 2;
		closeDoor1.gameObject.SetActive(false);
		closeDoor2.gameObject.SetActive(false);
		moveDoor2.play();
		Invoke("desativar2", 1.05f);
	}
	private void desativar1()
	{
		moveDoor1.enabled = false;
		tremor();
	}
	private void desativar2()
	{
		moveDoor2.enabled = false;
		tremor();
	}
	private void tremor()
	{
		Camera.main.gameObject.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		GetComponent<AudioSource>().Play();
	}
}
