/*
 * Loads the named scene once delay seconds have passed after Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	public string scene;
	public float delay = 6;

	void Start (){
		Invoke("load", delay);
	}

	void load(){
		SceneManager.LoadScene(scene);
	}

}
