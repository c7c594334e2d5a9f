/*
 * Each frame, tests every registered RectView against a rectangle centred on this object, which is
 * 16 by 9 by default. Views entirely outside it are deactivated and views that overlap it are
 * activated. Views register through the static singleton into lRect. When map instancing finishes,
 * that list moves into vRect and each view recomputes its rectangle. Views that register later
 * stay in lRect and are tested as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class RectViewManager : MonoBehaviour, ITmxManager
{
	public RectView[] vRect;
	public Rect rect = new Rect(-8, -4.5f, 16, 9);
	List<RectView> lRect = new List<RectView>();
	float xMin { get { return transform.position.x + rect.xMin; } }
	float xMax { get { return transform.position.x + rect.xMax; } }
	float yMin { get { return transform.position.y + rect.yMin; } }
	float yMax { get { return transform.position.y + rect.yMax; } }

	public void onTmxInitMap(InstanceManager manager)
	{
		singleton = FindObjectOfType<RectViewManager>();
		// Drops views gathered by an earlier instancing pass.
		singleton.lRect.Clear();
		manager.addUndo(singleton);
	}

	public void onTmxFinishMap(InstanceManager iManager)
	{
		if (singleton == null)
		{
			Debug.LogError("* RectViewManager não localizado.");
			return;
		}
		// After this, lRect holds only views that register later, from Start.
		singleton.vRect = singleton.lRect.ToArray();
		singleton.lRect.Clear();
		foreach (var item in singleton.vRect)
		{
			item.calcRect();
		}
	}

	public void onStart(InstanceManager manager)
	{
		singleton = this;
	}

	static RectViewManager singleton = null;
	static public void addRectView(RectView view)
	{
		if (singleton == null)
		{
			singleton = FindObjectOfType<RectViewManager>();
			if (singleton == null)
			{
				Debug.LogError("* RectViewManager não localizado.");
				return;
			}
		}
		if (!singleton.lRect.Contains(view))
			singleton.lRect.Add(view);
	}

	void Awake()
	{
		singleton = this;
	}

	float _xMin;
	float _xMax;
	float _yMin;
	float _yMax;
	void Update()
	{
		// The manager's edges are cached once per frame so that each view test reuses them.
		_xMin = xMin;
		_xMax = xMax;
		_yMin = yMin;
		_yMax = yMax;
		for (int i = 0; i < vRect.Length; i++)
		{
			calcRect(vRect[i]);
		}
		foreach (RectView item in lRect)
		{
			calcRect(item);
		}
	}


	void calcRect(RectView view)
	{
		if (view == null || !view.enabled) return;
		// Edges that only touch count as visible. With the manager at the origin, xMax is 8, so a
		// view with xMin 8 stays active while one with xMin 8.01 is hidden.
		if (view.xMin > _xMax || view.xMax < _xMin || view.yMin > _yMax || view.yMax < _yMin)
			view.setActive(false);
		else view.setActive(true);
	}
}
