// Stand-in for UnityEngine.MonoBehaviour: scripts, with Invoke by name and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// A method that can't be found is skipped silently here, while Unity logs an error.
		/// </summary>
		public void Invoke(string methodName, float time) { Host.invoke(this, methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.cancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.cancelInvoke(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.startRoutine(this, routine); }
		public void StopAllCoroutines() { Host.stopRoutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}
}
