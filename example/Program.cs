/*
 * Runs the game from the command line: Main picks a scene, starts it, runs each later argument as
 * a step, then prints a text snapshot. Steps act through Host (held keys, axes, frame steps,
 * forced contacts), set UI controls, click buttons or invoke [ContextMenu] methods. state() builds
 * the snapshot from live objects each time, and print() clears Host.sounds so each snapshot lists
 * only sounds since the previous one.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The host: starts a scene, runs the steps a user gives (keys, axes, waits, contacts, menu
/// settings and clicks, editor commands) and prints what a player would see.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Invariant culture makes float.Parse and the printed numbers use a dot regardless of the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Relative paths then resolve from the executable's folder.
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		// For example, "title Space*3" starts title, while "Space*3" or no arguments starts
		// editor.
		string scene = args.Length > 0 && !isStep(args[0]) ? args[0] : "editor";
		start(scene);
		// The first argument is skipped only when it was taken as the scene. The first step run
		// rejects stops everything with exit code 1.
		foreach (string step in args.Skip(args.Length > 0 && args[0] == scene ? 1 : 0))
			if (!run(step)) { Console.WriteLine("Unknown step: " + step); return 1; }
		print();
		return 0;
	}

	static void print()
	{
		Console.Write(state());
		Host.sounds.Clear();
	}

	static bool isStep(string arg)
	{
		// A step contains ':', '*' or '+', or is wait, print, or a KeyCode name such as Space.
		return arg.IndexOfAny(new[] { ':', '*', '+' }) >= 0 || arg == "wait" || arg == "print" || Enum.TryParse(arg, out KeyCode _);
	}

	/// <summary>Loads the scene and runs its first frame.</summary>
	public static void start(string scene)
	{
		Scenes.register();
		Host.loadScene(scene);
		Host.step();
	}

	public static GameObject find(string name, bool includeInactive = false)
	{
		// Without includeInactive, only active objects are searched; with it, every transform
		// under the active scene's roots is searched. The result is the first exact name match, or
		// null.
		return (includeInactive
			? SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.GetComponentsInChildren<Transform>(true))
			: UnityEngine.Object.FindObjectsOfType<Transform>()).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
	}

	static GameObject player { get { return find("player.body"); } }

	/// <summary>Runs one step; false when it is not understood.</summary>
	public static bool run(string step)
	{
		// Only the part before ':' is split on '*', so a count applies to key and wait steps.
		// "Space+RightArrow*10" holds both keys for 10 frames and then releases them; "wait*30"
		// steps 30 frames.
		string[] kv = step.Split(new[] { ':' }, 2);
		string[] times = kv[0].Split('*');
		int n = times.Length > 1 ? int.Parse(times[1]) : 1;
		if (kv.Length == 1)
		{
			if (times[0] == "wait") Host.step(n);
			else if (times[0] == "print") print();
			else if (times[0].Split('+').All(k => Enum.TryParse(k, out KeyCode _)))
			{
				KeyCode[] keys = times[0].Split('+').Select(k => Enum.Parse<KeyCode>(k)).ToArray();
				foreach (KeyCode key in keys) Host.hold(key, true);
				Host.step(n);
				foreach (KeyCode key in keys) Host.hold(key, false);
			}
			else return false;
			return true;
		}
		string[] parts = kv[1].Split(',');
		switch (kv[0])
		{
			case "axis":
				// For example, "axis:Horizontal=-1". The axis keeps its value until changed, and
				// no frame is stepped.
				string[] a = kv[1].Split('=');
				Host.setAxis(a[0], float.Parse(a[1]));
				return true;
			case "touch":
			case "untouch":
				// With one name, the player body is the first object; with two or more, the first
				// and last names are used. A failed contact is only reported: the step still
				// succeeds and a frame still runs.
				GameObject first = parts.Length > 1 ? find(parts[0]) : player, second = find(parts[parts.Length - 1]);
				bool done = first != null && second != null && (kv[0] == "touch" ? Host.touch(first, second) : Host.untouch(first, second));
				if (!done) Console.WriteLine("No contact: " + kv[1]);
				Host.step();
				return true;
			case "set":
				string[] s = kv[1].Split('=');
				GameObject control = find(s[0]);
				// Dropdown is tried first, then Slider, then Toggle, for example "set:volume=0.5".
				// An unknown object or control makes the step fail.
				if (control?.GetComponent<Dropdown>() is Dropdown d) d.value = int.Parse(s[1]);
				else if (control?.GetComponent<Slider>() is Slider sl) sl.value = float.Parse(s[1]);
				else if (control?.GetComponent<Toggle>() is Toggle t) t.isOn = bool.Parse(s[1]);
				else return false;
				Host.step();
				return true;
			case "click":
				Button b = find(kv[1])?.GetComponent<Button>();
				if (b == null) return false;
				b.onClick.Invoke();
				Host.step();
				return true;
			case "command":
				// Prints only the snapshot lines that are new after the command, as a set
				// difference against the earlier lines. No frame is stepped, and parts needs a
				// comma-separated item.
				string[] before = state().Split('\n');
				if (!command(parts[0], parts[1])) return false;
				foreach (string line in state().Split('\n').Except(before)) Console.WriteLine("  now " + line.Trim());
				return true;
		}
		return false;
	}

	/// <summary>Runs a [ContextMenu] method of a component on the object, or of the named asset.</summary>
	static bool command(string target, string item)
	{
		// "tilesets" and "styles" name assets; any other target is an object found even when
		// inactive, and a missing one yields no owners. The first public or non-public instance
		// method whose ContextMenu item name matches runs with no arguments.
		object[] owners = target == "tilesets" ? new object[] { Prefabs.tilesets }
			: target == "styles" ? new object[] { Scenes.styles }
			: find(target, true)?.GetComponents<Component>() ?? new object[0];
		foreach (object o in owners)
			foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.GetCustomAttribute<ContextMenuAttribute>()?.itemName == item)
				{
					m.Invoke(o, null);
					Console.WriteLine("Ran " + o.GetType().Name + "." + m.Name);
					return true;
				}
		return false;
	}

	/// <summary>
	/// True for components from Player's assembly, which tells game scripts apart from engine
	/// components.
	/// </summary>
	static bool game(MonoBehaviour c) { return c.GetType().Assembly == typeof(Player).Assembly; }

	/// <summary>
	/// Two decimals, for example (1.50, -0.25); z is dropped.
	/// </summary>
	static string at(Vector3 p) { return "(" + p.x.ToString("0.00") + ", " + p.y.ToString("0.00") + ")"; }

	/// <summary>What a level object shows beyond its place: its motion, view, background, and whether it is off.</summary>
	static string more(Transform t)
	{
		// Velocity is shown only for non-static bodies. " off" marks objects inactive in the
		// hierarchy.
		string s = t.GetComponent<Rigidbody2D>() is Rigidbody2D rb && rb.bodyType != RigidbodyType2D.Static ? " velocity " + at(rb.velocity) : "";
		if (t.GetComponent<RectView>() is RectView view) s += " view " + view.rect;
		if (t.GetComponent<CameraBG>() is CameraBG bg) s += " background " + at(bg.objCamera.localPosition);
		return s + (t.gameObject.activeInHierarchy ? "" : " off");
	}

	/// <summary>What a player would see now.</summary>
	public static string state()
	{
		// Each section appears only when its objects exist, so menu scenes print no player or
		// level lines.
		var o = new StringBuilder();
		o.AppendLine("== scene " + Application.loadedLevelName + (InstanceManager.singleton ? "  map " + InstanceManager.singleton.mapId : ""));
		Player p = UnityEngine.Object.FindObjectOfType<Player>();
		if (p != null)
		{
			HUD hud = p.statusHud.hud;
			o.AppendLine("player " + at(p.transform.position) + " velocity " + at(p.rigb.velocity) + " hp " + hud.hp.text + " coins " + hud.coins.text
				+ " key " + hud.key.text + " caps " + hud.caps.text + " spell " + (hud.spell.gameObject.activeSelf ? hud.spell.fillAmount.ToString("0.00") : "off"));
			o.AppendLine("fly " + at(p.fly.position) + " bobbing about " + at(p.fly.GetComponentInChildren<Senoid>().offset));
		}
		if (Camera.main != null) o.AppendLine("camera " + at(Camera.main.transform.position));
		if (InstanceManager.singleton)
		{
			o.AppendLine("water " + ShaderSetManager.WaterAO.GetVector("_WaterBounds1") + " lava " + ShaderSetManager.Lava.GetVector("_WaterBounds1")
				+ " lava offset " + ShaderSetManager.Lava.GetTextureOffset("_MainTex") + " glow texture " + (ShaderSetManager.DefaultAO.GetTexture("_GlowTex") != null ? "set" : "none"));
			o.AppendLine("tilesets: " + string.Join(", ", Prefabs.tilesets.tilesets.Select(x => x.source)));
			// Renderers are grouped by shared material name, with "none" for those without one.
			// The light count includes inactive objects.
			o.AppendLine("materials: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Renderer>().GroupBy(r => r.sharedMaterial?.name ?? "none").Select(g => g.Key + " x" + g.Count()))
				+ "; lights " + SceneManager.GetActiveScene().GetRootGameObjects().Sum(g => g.GetComponentsInChildren<Light>(true).Length));
		}
		foreach (AudioSource music in UnityEngine.Object.FindObjectsOfType<AudioLoop>().Select(m => m.GetComponent<AudioSource>()).Where(a => a.isPlaying))
			o.AppendLine("music: " + music.clip.name + " at " + music.time.ToString("0.00") + " s, volume " + music.volume.ToString("0.00"));
		if (Host.sounds.Count > 0) o.AppendLine("sounds: " + string.Join(", ", Host.sounds));
		GameObject bubble = find("bubble");
		if (bubble != null) o.AppendLine("bubble: " + bubble.GetComponentInChildren<Text>().text.Replace("\n", " | "));
		if (InstanceManager.singleton)
		{
			o.AppendLine("level script: " + string.Join(", ", UnityEngine.Object.FindObjectOfType<SceneScriptManager>().lScripts.Select(x => x.GetType().Name)));
			// Roots and children of objects with a game script are skipped, except under the
			// grouping scripts InstanceMap, InstanceMove, InstanceHide and InstanceFloat. Each
			// listed object shows as a tilemap with its tile count, else by its first game script,
			// else by its collider or renderer type. Objects with none of these are skipped.
			foreach (Transform t in InstanceManager.singleton.instanceMap.GetComponentsInChildren<Transform>(true))
			{
				if (t.parent == null || t.parent.GetComponents<MonoBehaviour>().Any(c => game(c) && !(c is InstanceMap || c is InstanceMove || c is InstanceHide || c is InstanceFloat)))
					continue;
				MonoBehaviour script = t.GetComponents<MonoBehaviour>().FirstOrDefault(game);
				if (t.GetComponent<Tilemap>() is Tilemap map) o.AppendLine("  " + t.name + " tilemap " + at(t.position) + " " + map.GetUsedTilesCount() + " tiles" + more(t));
				else if (script != null) o.AppendLine("  " + t.name + " " + script.GetType().Name + " " + at(t.position) + more(t));
				else if (t.GetComponent<Collider2D>() != null || t.GetComponent<Renderer>() != null)
					o.AppendLine("  " + t.name + " " + ((Component)t.GetComponent<Collider2D>() ?? t.GetComponent<Renderer>()).GetType().Name + " " + at(t.position) + more(t));
			}
		}
		foreach (Selectable s in UnityEngine.Object.FindObjectsOfType<Selectable>())
		{
			// The value shown depends on the control type: a dropdown's index, caption and
			// options, a slider's value, a toggle's state, or otherwise the child text.
			string value = s is Dropdown d ? d.value + " \"" + (d.captionText != null ? d.captionText.text : "") + "\" of " + string.Join("|", d.options.Select(x => x.text))
				: s is Slider sl ? sl.value.ToString("0.##") : s is Toggle t ? t.isOn.ToString() : s.GetComponentInChildren<Text>()?.text;
			o.AppendLine("  [" + s.name + "] " + value + (s.GetComponent<Image>()?.sprite is Sprite sp ? " (" + sp.name + ")" : "")
				+ (s.GetComponentInChildren<Text>(true) is Text font && font.font != null ? " font " + font.fontSize + " " + font.fontStyle : "")
				+ (s.colors.normalColor.a > 0 ? " colours " + s.colors.normalColor + " " + s.colors.highlightedColor : ""));
		}
		// Printed only when the module has its actions set up.
		if (UnityEngine.Object.FindObjectOfType<InControl.InControlInputModule>() is InControl.InControlInputModule module && module.SubmitAction != null)
			o.AppendLine("menu input: submit " + module.SubmitAction.IsPressed + " cancel " + module.CancelAction.IsPressed + " move " + at(new Vector2(module.MoveAction.X, module.MoveAction.Y)));
		foreach (LayoutButtonUI b in UnityEngine.Object.FindObjectsOfType<LayoutButtonUI>()) o.AppendLine("  " + b.name + ": " + b.GetComponent<Image>().sprite?.name);
		foreach (LayoutButton b in UnityEngine.Object.FindObjectsOfType<LayoutButton>()) o.AppendLine("  " + b.name + ": " + b.GetComponent<SpriteRenderer>().sprite?.name);
		foreach (LayoutButtonActive b in UnityEngine.Object.FindObjectsOfType<LayoutButtonActive>())
			o.AppendLine("  " + b.name + ": " + string.Join(" ", b.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name)));
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.GetComponent<LocalizedTextBase>() != null))
			o.AppendLine("  " + t.name + ": " + t.text);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			o.AppendLine("  " + t.name + ": " + t.text.Replace("\n", " | "));
		if (UnityEngine.Object.FindObjectOfType<ButtonLevel>() != null)
			o.AppendLine("progress: " + SaveMaster.countUnlockedLevel() + " levels cleared, " + SaveMaster.countChests() + " caps");
		if (Host.requestedScene != null) o.AppendLine("scene asked for: " + Host.requestedScene);
		// Only the "settings" and "save0" PlayerPrefs keys are printed, and only when they exist.
		foreach (string key in new[] { "settings", "save0" })
			if (PlayerPrefs.HasKey(key)) o.AppendLine("saved " + key + ": " + PlayerPrefs.GetString(key));
		return o.ToString();
	}
}
