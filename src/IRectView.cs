/// <summary>
/// Takes over a RectView: shows or hides itself, and widens the bounds it is seen by.
/// </summary>
public interface IRectView
{
	void setActive(RectView rView, bool b);
	void onCalcBounds(RectView rView, ref UnityEngine.Bounds bounds);
}
