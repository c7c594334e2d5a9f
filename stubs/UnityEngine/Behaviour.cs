// Stand-in for UnityEngine.Behaviour: a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true, onEnabled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!awoken || !gameObject.inScene || !gameObject.activeInHierarchy) return;
				if (value) Host.activate(this); else Host.deactivate(this);
			}
		}
	}
}
