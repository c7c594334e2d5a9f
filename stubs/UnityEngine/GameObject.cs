// Stand-in for UnityEngine.GameObject: a named holder of components, in the scene unless built as a prefab.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inScene, dontDestroy;

		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, typeof(Transform)) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type transform = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			attach((Component)Activator.CreateInstance(transform, true));
			inScene = !Host.buildingPrefabs;
			if (inScene) Host.objects.Add(this);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!inScene || destroyed || was == activeInHierarchy) return;
			foreach (GameObject go in activeTree(this))
				foreach (Component c in go.components.ToArray())
					if (value) Host.activate(c); else Host.deactivate(c);
		}

		static IEnumerable<GameObject> activeTree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active)
					foreach (GameObject g in activeTree(child.gameObject)) yield return g;
		}

		internal Component attach(Component c)
		{
			c.gameObject = this;
			Host.fill(c);
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Only the first type that each RequireComponent names is added here, while Unity adds
			// all three of the types it can name.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = attach((Component)Activator.CreateInstance(type, true));
			if (activeInHierarchy) Host.activate(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }
	}
}
