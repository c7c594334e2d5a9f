// Stand-in for UnityEngine.UI.Dropdown: setting value to a new option fires onValueChanged; the
// caption shows the chosen option.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public string text;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}

		public Text captionText;
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;

		public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

		public int value
		{
			get { return m_Value; }
			set
			{
				value = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
				if (m_Value == value) return;
				m_Value = value;
				RefreshShownValue();
				onValueChanged.Invoke(value);
			}
		}

		public void RefreshShownValue()
		{
			// Only the caption text is refreshed; Unity's Dropdown also updates captionImage.
			if (captionText != null) captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : string.Empty;
		}
	}
}
