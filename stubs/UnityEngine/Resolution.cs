// Stand-in for UnityEngine.Resolution.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height;

		/// <summary>
		/// Unity's string also gives the refresh rate, which this stub does not have.
		/// </summary>
		public override string ToString() { return width + " x " + height; }
	}
}
