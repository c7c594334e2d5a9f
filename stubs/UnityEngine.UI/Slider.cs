// Stand-in for UnityEngine.UI.Slider: setting value to a new one fires onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public float maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		[SerializeField] float m_Value;

		public float value
		{
			get { return m_Value; }
			set
			{
				value = Mathf.Clamp(value, 0, maxValue);
				if (m_Value == value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
