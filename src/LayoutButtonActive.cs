/*
 * Every 0.25 s, activates the object for the current InputGame device layout, using the Xbox
 * object for any other style.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutButtonActive : MonoBehaviour {
	public GameObject key1, key2, xbox, ps3;

	void Start(){
		InvokeRepeating("update", 0, 0.25f);
	}

	void update(){
		TDeviceStyle device = InputGame.deviceLayout;
		if(device == TDeviceStyle.Keyboard1){
			setActive(key1);
		}else if(device == TDeviceStyle.Keyboard2){
			setActive(key2);
		}else if(device == TDeviceStyle.Xbox){
			setActive(xbox);
		}else if(device == TDeviceStyle.Playstation){
			setActive(ps3);
		}else {
			setActive(xbox);
		}
	}
	/// <summary>
	/// Hides every assigned object except the chosen one, then shows it; null slots are skipped, so
	/// a style with no object leaves them all hidden.
	/// </summary>
	void setActive(GameObject obj){
		if(key1 != null   &&   obj != key1){ key1.SetActive(false); }
		if(key2 != null   &&   obj != key2){ key2.SetActive(false); }
		if(xbox != null   &&   obj != xbox){ xbox.SetActive(false); }
		if(ps3 != null    &&   obj != ps3) { ps3.SetActive(false); }
		if(obj != null){ obj.SetActive(true);}
	}
}
