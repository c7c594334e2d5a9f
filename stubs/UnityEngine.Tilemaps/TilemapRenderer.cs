// Stand-in for UnityEngine.Tilemaps.TilemapRenderer: its bounds are the filled cells.
namespace UnityEngine.Tilemaps
{
	public class TilemapRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				Bounds? all = null;
				foreach (Bounds b in GetComponent<Tilemap>().cellBoxes())
				{
					if (all == null) all = b;
					Bounds u = all.Value;
					u.Encapsulate(b);
					all = u;
				}
				return all ?? base.bounds;
			}
		}
	}
}
