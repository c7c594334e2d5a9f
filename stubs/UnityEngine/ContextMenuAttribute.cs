// Stand-in for UnityEngine.ContextMenuAttribute: A method the editor's context menu runs.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenuAttribute : Attribute
	{
		public readonly string itemName;
		public ContextMenuAttribute(string itemName) { this.itemName = itemName; }
	}
}
