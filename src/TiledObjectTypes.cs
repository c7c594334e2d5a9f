/*
 * An editor menu action that only prints where objecttypes.xml would sit under the roaming
 * application-data folder.
 */
using UnityEngine;
using System.IO;
using System;

public class TiledObjectTypes : MonoBehaviour
{
	[ContextMenu("Capture")]
	void capture()
	{
		string userPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		string path = Path.Combine(userPath, @"Tiled\objecttypes.xml");
		print(path);
	}
}
