// Stand-in for UnityEngine.Events.UnityEvent: its serialized listeners (set up by the editor, see
// Host.addPersistentListener) then the ones added in code, called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent
	{
		[SerializeField] internal List<PersistentCall> calls = new List<PersistentCall>();
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void Invoke()
		{
			foreach (PersistentCall c in calls.ToArray())
				if (c.target) c.target.GetType().GetMethod(c.methodName, Type.EmptyTypes).Invoke(c.target, null);
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}
