using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, in the build folder, with no saved PlayerPrefs.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		Host.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs");
		if (Directory.Exists(Host.persistentDataPath)) Directory.Delete(Host.persistentDataPath, true);
		Host.reset();
		PlayerPrefs.DeleteAll();
	}
}
