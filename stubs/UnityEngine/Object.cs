// Stand-in for UnityEngine.Object: a destroyed object compares equal to null and is false as a bool.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Its XML type sits in its own namespace, so the game's TMX.Object can share the name.</summary>
	[System.Xml.Serialization.XmlType(Namespace = "UnityEngine")]
	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Acts at the end of the frame, or after t seconds.</summary>
		public static void Destroy(Object obj, float t = 0) { if (obj) Host.destroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { Host.destroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			// Unity applies this only to root objects and warns otherwise. Here a child marks its
			// root, so the whole hierarchy survives scene loads.
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)clone(original, null, null, Quaternion.identity); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)clone(original, parent, null, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)clone(original, null, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)clone(original, parent, position, rotation); }

		/// <summary>Clones the whole hierarchy: serialized fields copied, references into it pointed at the clones.</summary>
		static Object clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
		{
			// Only GameObjects and components can be cloned here, while Unity also clones assets
			// such as materials and ScriptableObjects.
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = cloneTree(source, map);
			foreach (var pair in map.ToArray())
			{
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value)._enabled = b._enabled;
				if (pair.Key is Component && !(pair.Key is Transform)) Host.copyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (parent != null) copy.transform.SetParent(parent, false);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			if (copy.inScene && copy.activeInHierarchy)
				foreach (Transform t in copy.GetComponentsInChildren<Transform>())
					foreach (Component c in t.gameObject.components.ToArray()) Host.activate(c);
			return map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform.GetType());
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isStatic = source.isStatic;
			copy.active = source.active;
			map[source] = copy;
			source.transform.copyTo(copy.transform);
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
				map[c] = copy.attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.children)
				cloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		/// <summary>Active scene objects only; prefabs and assets are not found.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				found.AddRange(go.components.OfType<T>().Where(c => !c.destroyed));
			}
			return found.ToArray();
		}
	}
}
