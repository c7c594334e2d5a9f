// Stand-in for UnityEngine.AddComponentMenuAttribute: The editor's component menu entry.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenuAttribute : Attribute
	{
		public readonly string menuName;
		public AddComponentMenuAttribute(string menuName) { this.menuName = menuName; }
	}
}
