/*
 * Loads the current map through InstanceManager on Start and lets the number keys reload the
 * "editor" scene with a different map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadInGame : MonoBehaviour {
	/// <summary>
	/// The field is static, so the chosen name survives the scene reload and is read again by the
	/// next Start.
	/// </summary>
	static string mapName = "map1.tmx";

	InstanceManager manager;

	// Use this for initialization
	void Start () {
		manager = GetComponent<InstanceManager>();
		manager.loadInGame(mapName);
	}
	
	// Update is called once per frame
	void Update () {
		// Keys 1 to 9 load map1 to map9, and key 0 loads map10; only the first key found in this
		// order counts in a given frame.
		if(Input.GetKeyDown(KeyCode.Alpha1))
			load("map1.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha2))
			load("map2.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha3))
			load("map3.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha4))
			load("map4.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha5))
			load("map5.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha6))
			load("map6.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha7))
			load("map7.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha8))
			load("map8.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha9))
			load("map9.tmx");
		else if(Input.GetKeyDown(KeyCode.Alpha0))
			load("map10.tmx");
	}

	void load(string mapName){
		LoadInGame.mapName = mapName;
		SceneManager.LoadScene("editor");
	}
}
