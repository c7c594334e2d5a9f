/*
 * Adds a collapse sequence to the earthquake map. The tremor trigger starts a coroutine that, over
 * 18 s, calls tremor at each step and drops blockFall.01 to .08 one by one. At the fourth block it
 * starts moveDown. At the end it makes the lava float dynamic and starts moveLava. When the map
 * reloads rather than starting new, the end state is set at once: blocks hidden, moveDown played
 * with other arguments, lava dynamic and moving, trigger off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScriptMapE : ScriptMapD
{
	public List<Rigidbody2D> lBlocks = new List<Rigidbody2D>();
	public InstanceMove moveDown;
	public InstanceFloat floatLava;
	public InstanceMove moveLava;
	public InstanceTrigger trigTremor;
	
	public override void onTmxFinishMap(InstanceManager manager)
	{
		// The base fills the frag lists before the blocks and named parts are gathered.
		base.onTmxFinishMap(manager);
		lBlocks.Clear();
		foreach (var item in FindObjectsOfType<Rigidbody2D>())
		{
			// Any Rigidbody2D whose name starts with blockFall is collected. The coroutine later
			// picks each block by its exact name.
			if (item.name.StartsWith("blockFall"))
				lBlocks.Add(item);
		}

		foreach (var item in FindObjectsOfType<InstanceMove>())
		{
			setComponent<InstanceMove>(item, ref moveDown, "move.down");
			setComponent<InstanceMove>(item, ref moveLava, "move.lava");
		}

		foreach (var item in FindObjectsOfType<InstanceTrigger>())
		{
			setComponent<InstanceTrigger>(item, ref trigTremor, "tremor");
		}

		foreach (var item in FindObjectsOfType<InstanceFloat>())
		{
			setComponent<InstanceFloat>(item, ref floatLava, "float.lava");
		}
	}

	public override void onInitMap(bool bNewMap)
	{
		base.onInitMap(bNewMap);
		if (!bNewMap)
		{
			lBlocks.ForEach(o=>o.gameObject.SetActive(false));
			moveDown.play(9.1f, 0.5f);
			floatLava.setDynamic();
			moveLava.play();
			trigTremor.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Replaces the base tremor loop; here the trigger starts the block sequence, which calls
	/// tremor once per step; the repeats go on from the last one.
	/// </summary>
	public override void onInteractiveEnter(Interactive comp)
	{
		if (comp.isTriggerName("tremor"))
		{
			comp.gameObject.SetActive(false);
			StartCoroutine(ativarBlocos());
		}
	}

	void ativarBloco(Rigidbody2D block)
	{
		// A missing block is logged and skipped so that the sequence continues.
		if (block == null) { print("Impossível localizar bloco.");return; }
		block.bodyType = RigidbodyType2D.Dynamic;
		block.useAutoMass = true;
		// Turning automatic mass on computes the mass from the colliders. Turning it off again
		// keeps that value, so it can be scaled by ten.
		block.useAutoMass = false;
		block.mass *= 10;
		block.gravityScale = 0.1f;
		// The block is destroyed 5 s after it starts falling. Later Find calls then skip its
		// destroyed entry.
		Destroy(block.gameObject, 5);
	}

	IEnumerator ativarBlocos()
	{
		// Each tremor call cancels the pending repeat, so the random loop carries on only from the
		// last step.
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.01")));
		yield return new WaitForSeconds(1.5f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.02")));
		yield return new WaitForSeconds(2.5f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.03")));
		yield return new WaitForSeconds(2.0f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.04")));
		moveDown.play(0.0f, 9.1f);
		yield return new WaitForSeconds(1.5f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.05")));
		yield return new WaitForSeconds(2.5f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.06")));
		yield return new WaitForSeconds(2.0f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.07")));
		yield return new WaitForSeconds(1.0f);
		tremor();
		ativarBloco(lBlocks.Find(o => o.name.Equals("blockFall.08")));
		yield return new WaitForSeconds(2.5f);
		tremor();
		floatLava.setDynamic();
		yield return new WaitForSeconds(2.5f);
		moveLava.play();
	}
}
