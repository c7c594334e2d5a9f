// Stand-in for UnityEngine.Animator: records the state last played.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[SerializeField] string state = string.Empty;

		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
	}
}
