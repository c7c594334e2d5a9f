// Stand-in for UnityEngine.HideInInspector: Keeps a serialized field out of the inspector.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
