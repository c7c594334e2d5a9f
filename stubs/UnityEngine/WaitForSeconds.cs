// Stand-in for UnityEngine.WaitForSeconds: a coroutine waits this many scaled seconds.
namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
