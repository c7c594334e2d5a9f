// Not engine API: the host's side of the Unity stand-in. It steps frames, holds keys and axes,
// delivers physics contacts, builds scenes through registered builders and resets between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 1f / 60f;
		/// <summary>While true, new GameObjects are prefabs: kept out of the scene, never sent messages.</summary>
		public static bool buildingPrefabs;
		/// <summary>The last scene that a script asked the engine to load.</summary>
		public static string requestedScene;
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static event Action beforeUpdate, afterUpdate, onReset;
		/// <summary>The clips that audio sources played, in order.</summary>
		public static readonly List<string> sounds = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool loading;
		internal static string sceneName = string.Empty;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;

		class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float wait; }

		public static void registerScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A listener the editor would save with the event, so it is copied with a prefab.</summary>
		public static void addPersistentListener(Events.UnityEvent unityEvent, Object target, string methodName)
		{
			unityEvent.calls.Add(new Events.PersistentCall { target = target, methodName = methodName });
		}

		/// <summary>Clears everything a run left behind: objects, timers, keys, contacts, time.</summary>
		public static void reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) destroyNow(go);
			objects.Clear();
			destroys.Clear();
			invokes.Clear();
			routines.Clear();
			contacts.Clear();
			held.Clear();
			axes.Clear();
			sounds.Clear();
			Input.reset();
			Physics2D.reset();
			Time.reset();
			Random.InitState(0);
			pendingScene = requestedScene = null;
			sceneName = string.Empty;
			buildingPrefabs = loading = false;
			onReset?.Invoke();
		}

		/// <summary>Loads a scene now, as the engine does at the end of a frame.</summary>
		public static void loadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.dontDestroy) destroyNow(go);
			contacts.Clear();
			sceneName = name;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) activate(c);
		}

		internal static void requestScene(string name) { pendingScene = requestedScene = name; }

		internal static void played(AudioClip clip) { sounds.Add(clip == null ? "(none)" : clip.name); }

		public static void hold(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void setAxis(string name, float value) { axes[name] = value; }

		public static void step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) frame();
		}

		static void frame()
		{
			Time.advance();
			Input.advance();
			for (int n = 0; n < 10; n++)
			{
				var pending = live().Where(c => c is MonoBehaviour m && m.enabled && m.awoken && !m.started).ToList();
				if (pending.Count == 0) break;
				foreach (MonoBehaviour m in pending)
					if (!m.destroyed && !m.started && m.enabled && m.gameObject.activeInHierarchy) { m.started = true; send(m, "Start"); }
			}
			// FixedUpdate runs exactly once per stepped frame here, while Unity runs it zero or
			// more times per frame, as its fixed timestep falls due.
			each("FixedUpdate");
			beforeUpdate?.Invoke();
			each("Update");
			runInvokes();
			runRoutines();
			afterUpdate?.Invoke();
			each("LateUpdate");
			endOfFrame();
		}

		static IEnumerable<Component> live()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) yield return c;
		}

		static void each(string message)
		{
			foreach (Component c in live().ToList())
				if (c is MonoBehaviour m && m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) send(m, message);
		}

		static void endOfFrame()
		{
			foreach (var d in destroys.ToArray())
				if (d.time <= Time.time) { destroys.Remove(d); destroyNow(d.obj); }
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				loadScene(name);
			}
		}

		// ---- messages ----

		internal static MethodInfo find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			methods[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a message by name; an exception is logged, as the engine does, and the frame goes on.</summary>
		internal static object send(Component c, string name, object arg = null)
		{
			MethodInfo m = find(c.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return null;
			try { return m.Invoke(c, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static void activate(Component c)
		{
			if (loading || !c.gameObject.inScene || c.destroyed) return;
			if (!c.awoken) { c.awoken = true; send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !b.onEnabled && !c.destroyed) { b.onEnabled = true; send(b, "OnEnable"); }
		}

		internal static void deactivate(Component c)
		{
			if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; send(b, "OnDisable"); }
			if (c is MonoBehaviour m) stopRoutines(m);
		}

		// ---- destruction ----

		internal static void destroyLater(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

		internal static void destroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) destroyComponent(c);
				go.destroyed = true;
				go.transform.detach();
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform destroys its whole GameObject here, while Unity refuses
				// and logs an error.
				if (c is Transform t) destroyNow(t.gameObject);
				else { destroyComponent(c); c.gameObject.components.Remove(c); }
			}
			else obj.destroyed = true;
		}

		static void destroyComponent(Component c)
		{
			if (c.gameObject.inScene && c.gameObject.activeInHierarchy) deactivate(c);
			if (c.awoken) send(c, "OnDestroy");
			c.destroyed = true;
			invokes.RemoveAll(i => i.owner == (object)c);
			routines.RemoveAll(r => r.owner == (object)c);
		}

		// ---- Invoke and coroutines ----

		internal static void invoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, rate = rate });
		}

		internal static void cancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void runInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.time).ToList())
			{
				if (i.time > Time.time || !invokes.Contains(i) || i.owner.destroyed) continue;
				if (i.rate > 0) i.time += i.rate; else invokes.Remove(i);
				send(i.owner, i.method);
			}
		}

		internal static Coroutine startRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			advance(r);
			return new Coroutine();
		}

		internal static void stopRoutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == (object)owner); }

		static void runRoutines()
		{
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.wait <= Time.time) advance(r);
		}

		static void advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); routines.Remove(r); return; }
				if (!routines.Contains(r)) return;
				if (!more) { r.stack.Pop(); continue; }
				if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
				// Only WaitForSeconds delays a routine here. Any other yielded value, such as the
				// Coroutine that StartCoroutine returns or WaitForEndOfFrame, resumes on the next
				// frame's routine pass, while Unity waits for that coroutine to finish or for the
				// end of the same frame.
				r.wait = top.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				return;
			}
			routines.Remove(r);
		}

		// ---- contacts ----

		static Collider2D colliderOf(GameObject go)
		{
			return go.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
		}

		/// <summary>The two objects' colliders start touching: trigger or collision messages go to
		/// every script on both objects, unless the pair is ignored or a side is off.</summary>
		public static bool touch(GameObject a, GameObject b)
		{
			Collider2D ca = colliderOf(a), cb = colliderOf(b);
			// Neither side needs a Rigidbody2D here, while Unity sends contact messages only when
			// at least one of the two has one.
			if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy || Physics2D.GetIgnoreCollision(ca, cb))
				return false;
			contacts.Add((ca, cb));
			if (ca.isTrigger || cb.isTrigger)
			{
				sendAll(a, "OnTriggerEnter2D", cb);
				sendAll(b, "OnTriggerEnter2D", ca);
			}
			else
			{
				Vector2 va = ca.attachedRigidbody ? ca.attachedRigidbody.velocity : Vector2.zero;
				Vector2 vb = cb.attachedRigidbody ? cb.attachedRigidbody.velocity : Vector2.zero;
				sendAll(a, "OnCollisionEnter2D", new Collision2D(cb, vb - va));
				sendAll(b, "OnCollisionEnter2D", new Collision2D(ca, va - vb));
			}
			return true;
		}

		public static bool untouch(GameObject a, GameObject b)
		{
			var pair = contacts.FirstOrDefault(p => p.Item1.gameObject == a && p.Item2.gameObject == b);
			if (pair.Item1 == null || !contacts.Remove(pair)) return false;
			// Only trigger pairs get an exit message here, while Unity also sends
			// OnCollisionExit2D when a collision ends. Unity also sends Stay messages while a
			// contact lasts, which this code never sends.
			if (pair.Item1.isTrigger || pair.Item2.isTrigger)
			{
				sendAll(a, "OnTriggerExit2D", pair.Item2);
				sendAll(b, "OnTriggerExit2D", pair.Item1);
			}
			return true;
		}

		static void sendAll(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) send(c, message, arg);
		}

		// ---- serialized fields, as the engine's serializer sees them ----

		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] serialized(Type type)
		{
			if (fields.TryGetValue(type, out FieldInfo[] f)) return f;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!fi.IsNotSerialized && !fi.IsInitOnly && (fi.IsPublic || fi.IsDefined(typeof(SerializeField))) && serializable(fi.FieldType))
						list.Add(fi);
			return fields[type] = list.ToArray();
		}

		static bool serializable(Type t)
		{
			// Arrays of arrays, multidimensional arrays and lists of lists all pass this test,
			// though Unity's serializer skips them.
			if (t.IsArray) return serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serializable(t.GetGenericArguments()[0]);
			// Any struct passes here, while Unity's serializer takes custom structs only when they
			// are marked [Serializable].
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
		}

		/// <summary>Gives null strings, arrays, lists and serializable classes their empty values.</summary>
		internal static void fill(object obj, int depth = 0)
		{
			// Unity's serializer goes ten levels deep, while this fill, like copy, stops after
			// six.
			if (depth > 6) return;
			foreach (FieldInfo f in serialized(obj.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(obj) != null || t.IsValueType || typeof(Object).IsAssignableFrom(t)) continue;
				object v = t == typeof(string) ? string.Empty
					: t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
					: t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
				if (v == null) continue;
				if (!t.IsArray && t != typeof(string) && !t.IsGenericType) fill(v, depth + 1);
				f.SetValue(obj, v);
			}
		}

		internal static object copy(object value, Dictionary<Object, Object> map, int depth = 0)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case string _: return value;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(copy(a.GetValue(i), map, depth), i);
					return na;
				case IList l when value.GetType().IsGenericType:
					IList nl = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in l) nl.Add(copy(item, map, depth));
					return nl;
			}
			Type t = value.GetType();
			if (t.IsValueType || depth > 6) return value;
			object n = Activator.CreateInstance(t, true);
			copyFields(value, n, map, depth + 1);
			return n;
		}

		internal static void copyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in serialized(from.GetType()))
				f.SetValue(to, copy(f.GetValue(from), map, depth));
		}
	}
}
