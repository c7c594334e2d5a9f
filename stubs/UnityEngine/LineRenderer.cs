// Stand-in for UnityEngine.LineRenderer: holds the points of the line it would draw.
using System.Collections.Generic;

namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		[SerializeField] List<Vector3> positions = new List<Vector3>();

		public int positionCount
		{
			get { return positions.Count; }
			set
			{
				while (positions.Count < value) positions.Add(Vector3.zero);
				if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
			}
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }

		public override Bounds bounds
		{
			get
			{
				if (positions.Count == 0) return base.bounds;
				// These bounds cover the points only, while Unity's also include the line's width.
				var b = new Bounds(positions[0], Vector3.zero);
				foreach (Vector3 p in positions) b.Encapsulate(p);
				return b;
			}
		}
	}
}
