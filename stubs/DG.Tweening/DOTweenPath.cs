// Replacement for DOTween's DOTweenPath component: moves its object along the waypoints, starting
// from where the object stands when it first plays (the waypoints are relative to it), forward or
// back on request.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
		public List<Vector3> wps = new List<Vector3>();
		public float duration = 1;
		public Ease easeType = Ease.OutQuad;

		Vector3? start;
		float progress, direction;

		public void DOPlayForward() { play(1); }
		public void DOPlayBackwards() { play(-1); }

		void play(float toward)
		{
			if (start == null) start = transform.position;
			direction = toward;
		}

		void Update()
		{
			if (direction == 0) return;
			progress = Mathf.Clamp01(progress + direction * Time.deltaTime / duration);
			if (progress == 0 || progress == 1) direction = 0;
			transform.position = along(DOVirtual.EasedValue(0, 1, progress, easeType));
		}

		Vector3 along(float t)
		{
			var points = new List<Vector3> { start.Value };
			foreach (Vector3 wp in wps) points.Add(start.Value + wp);
			float length = 0;
			for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
			float d = t * length;
			for (int i = 1; i < points.Count; i++)
			{
				float l = Vector3.Distance(points[i - 1], points[i]);
				if (d <= l && l > 0) return Vector3.Lerp(points[i - 1], points[i], d / l);
				d -= l;
			}
			return points[points.Count - 1];
		}
	}
}
