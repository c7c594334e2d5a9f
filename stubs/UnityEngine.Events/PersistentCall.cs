// Stand-in for the engine's serialized UnityEvent listener: a target and a method name, copied
// with the object that holds the event.
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
	}
}
