/*
 * Base for per-map scripts. Each hook is an empty virtual that SceneScriptManager calls, so a
 * subclass overrides only the events it needs. setComponent fills a field only on an exact name
 * match and otherwise leaves it as it was.
 */
using UnityEngine;

public class SceneScriptBase : MonoBehaviour
{
	public virtual void onTmxInitMap(InstanceManager manager)
	{ }

	public virtual void onTmxFinishMap(InstanceManager manager)
	{ }

	public virtual void onInitMap(bool bNewMap)
	{ }

	public virtual void onInteractiveEnter(Interactive comp)
	{ }

	public virtual void onInteraction(Interactive comp)
	{ }

	public virtual void onPosInteraction(Interactive comp)
	{ }

	public virtual void onNpcEnter(InstanceNPC npc)
	{ }

	public virtual void onNpcEndDialog(InstanceNPC npc)
	{ }

	protected void setComponent<T>(T item, ref T comp, string name) where T : Component
	{
		if (item.name.Equals(name)) comp = item;
	}
}
