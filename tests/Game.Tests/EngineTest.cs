/*
 * Base for the game's tests: the constructor resets files, culture, engine host, PlayerPrefs and
 * the game's static fields before each test, and subscribes to the log. Tests call play or run,
 * which drive the game through Program and then fail if any line logged since construction began
 * with "Exception". Dispose removes the log subscription.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, in the build folder, with no saved PlayerPrefs and the
/// game's static progress cleared; exceptions that scripts throw are collected.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly List<string> log = new List<string>();

	protected EngineTest()
	{
		// Relative file paths in the game then resolve against the build folder.
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		// Number formatting and parsing then do not depend on the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		Host.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs");
		if (Directory.Exists(Host.persistentDataPath)) Directory.Delete(Host.persistentDataPath, true);
		Host.reset();
		PlayerPrefs.DeleteAll();
		set(typeof(SavePoint), "mapId", string.Empty);
		SavePoint.statueId = 0;
		SavePoint.numCaps = SavePoint.key = SavePoint.numLifes = 0;
		foreach (string list in new[] { "lEvents", "lNewEvents" })
			((List<uint>)typeof(SavePoint).GetField(list, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		set(typeof(LoadInGame), "mapName", "map1.tmx");
		set(typeof(SaveMaster), "_saveSlot", null);
		set(typeof(GameMaster), "_saveSettings", null);
		StatusHud.cons = 0;
		SaveMaster.currentLevel = 0;
		InputGame.opControler = InputGame.opLayout = 0;
		// Debug.logged is static, so Dispose must unsubscribe or later tests would keep filling
		// this list.
		Debug.logged += log.Add;
	}

	public void Dispose() { Debug.logged -= log.Add; }

	protected static void set(Type type, string field, object value)
	{
		// GetField returns null for an unknown name, so a misspelt field fails here with a
		// NullReferenceException.
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	protected static T get<T>(object obj, string field)
	{
		return (T)obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj);
	}

	/// <summary>Starts a scene as the example does, then runs the steps.</summary>
	protected void play(string scene, params string[] steps)
	{
		Program.start(scene);
		run(steps);
	}

	protected void run(params string[] steps)
	{
		foreach (string step in steps) Assert.True(Program.run(step), step);
		// The whole log is checked, so an exception from an earlier step also fails this call.
		Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
	}

	/// <summary>The scene object of that name, active or not.</summary>
	protected static GameObject find(string name)
	{
		return Program.find(name, true) ?? throw new InvalidOperationException("No object " + name);
	}

	protected static Player player { get { return one<Player>(); } }

	protected static T one<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
