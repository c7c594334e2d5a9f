/*
 * Scrolls the shared material's main texture by vel per second; only the first instance to Start
 * keeps updating, so the material scrolls once per frame.
 */
using UnityEngine;

public class LavaOffset : MonoBehaviour {
	private static LavaOffset singleton;
	public Vector2 vel = Vector2.one;
	public int sortingOrder;
	private Vector2 offset = Vector2.zero;
	private Renderer render;
	
	void Start(){
		render = GetComponent<Renderer>();
		render.sortingOrder = sortingOrder;
		if(singleton == null){
			singleton = this;
		}else{
			enabled = false;
		}
	}

	void Update () {
		offset += vel * Time.deltaTime;
		render.sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
