/*
 * Hides or shows an object by testing a rectangle that follows localTransform against the area
 * that RectViewManager checks each frame. Each view registers once with RectViewManager, either
 * while the map is being instanced or in Start. setActive acts only when the state actually
 * changes. It then either forwards the change to an IRectView component found in a parent or
 * switches its own GameObject. calcRect fits the rectangle to the bounds of the child renderers.
 */
using UnityEngine;

public class RectView : MonoBehaviour, ITmxInstanced
{
	public Transform localTransform;
	[HideInInspector]
	[SerializeField]
	bool bAdd = false;
	public Rect rect = new Rect(-.25f, -.25f, .5f, .5f);
	public Component callback;

	/// <summary>
	/// Starts true, so a first setActive(true) does nothing; only a change from active to inactive
	/// or back reaches the callback or SetActive.
	/// </summary>
	bool bActive = true;

	public Vector3 position { get { return localTransform != null ? localTransform.position : Vector3.zero; } }
	public float xMin { get { return position.x + rect.xMin; } }
	public float xMax { get { return position.x + rect.xMax; } }
	public float yMin { get { return position.y + rect.yMin; } }
	public float yMax { get { return position.y + rect.yMax; } }

	public void setActive(bool b)
	{
		if (b && !bActive)
		{
			bActive = true;
			if (callback)
				(callback as IRectView).setActive(this, true);
			else
				gameObject.SetActive(true);
		}
		else if (!b && bActive)
		{
			bActive = false;
			if (callback)
				(callback as IRectView).setActive(this, false);
			else
				gameObject.SetActive(false);
		}
	}

	public void onTmxInstanced(InstanceManager manager, TMX.Properties prop)
	{
		bAdd = true;
		RectViewManager.addRectView(this);
	}

	void Start()
	{
		if (!bAdd) RectViewManager.addRectView(this);
	}

	[ContextMenu("calcRect")]
	public void calcRect()
	{
		bool first = true;
		Bounds b = new Bounds();
		foreach (var item in GetComponentsInChildren<Renderer>())
		{
			// Particle and trail renderers are skipped so that their bounds do not widen the
			// rectangle.
			if (item is ParticleSystemRenderer || item is TrailRenderer) continue;
			if (first)
			{
				first = false;
				b = new Bounds(item.bounds.center, item.bounds.size);
			}
			else b.Encapsulate(item.bounds);
		}
		// The parent IRectView, if there is one, can adjust the bounds in place through ref and
		// also receives later setActive calls.
		callback = GetComponentInParent(typeof(IRectView));
		if (callback != null)
			(callback as IRectView).onCalcBounds(this, ref b);

		rect.min = b.min;
		rect.max = b.max;
		// Stores the rectangle relative to the transform. Bounds from (3,1) to (5,2) at position
		// (4,1.5) give x from -1 to 1 and y from -0.5 to 0.5.
		rect.position -= (Vector2)position;
	}
}
