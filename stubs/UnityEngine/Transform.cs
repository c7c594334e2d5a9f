// Stand-in for UnityEngine.Transform: parent and children, world and local position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>Keeps the world position, rotation and scale unless told otherwise.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			detach();
			_parent = parent;
			if (parent != null) parent.children.Add(this);
			if (!worldPositionStays) return;
			position = p;
			rotation = r;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			_localScale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
		}

		internal void detach()
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = null;
		}

		internal void copyTo(Transform other)
		{
			other._localPosition = _localPosition;
			other._localRotation = _localRotation;
			other._localScale = _localScale;
			if (this is RectTransform from && other is RectTransform to) to.sizeDelta = from.sizeDelta;
		}

		static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(Vector3 eulers) { _localRotation = _localRotation * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle) { _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis); }

		/// <summary>
		/// Scales by lossy scale, then rotates, so a rotated child under unevenly scaled parents
		/// loses the skew that Unity's matrix-based TransformPoint keeps.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
			return new Vector3(div(p.x, s.x), div(p.y, s.y), div(p.z, s.z));
		}
	}
}
