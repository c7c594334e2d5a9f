// Stand-in for UnityEngine.DisallowMultipleComponent: One per GameObject.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }
}
