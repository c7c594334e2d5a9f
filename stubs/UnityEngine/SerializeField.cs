// Stand-in for UnityEngine.SerializeField: Serializes a private field.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
