// Stand-in for UnityEngine.Rect.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 size { get { return new Vector2(width, height); } }

		public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }

		/// <summary>Moving min keeps max where it is, as the engine does.</summary>
		public Vector2 min
		{
			get { return new Vector2(x, y); }
			set { width += x - value.x; height += y - value.y; x = value.x; y = value.y; }
		}
		public Vector2 max
		{
			get { return new Vector2(xMax, yMax); }
			set { width = value.x - x; height = value.y - y; }
		}

		public override string ToString() { return "(x:" + x.ToString("0.00") + ", y:" + y.ToString("0.00") + ", width:" + width.ToString("0.00") + ", height:" + height.ToString("0.00") + ")"; }
	}
}
