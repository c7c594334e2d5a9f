// Stand-in for UnityEngine.HeaderAttribute: Inspector heading.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's HeaderAttribute allows several headings on one field and derives from
	/// PropertyAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}
