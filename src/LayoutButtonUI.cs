/*
 * Every 0.25 s, sets the UI Image sprite for the current device layout, using the Xbox sprite for
 * any other style.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutButtonUI : MonoBehaviour {
	public Sprite key1, key2, xbox, ps3;
	Image img;

	void Start(){
		img = GetComponent<Image>();
		InvokeRepeating("update", 0, 0.25f);
	}

	void update(){
		TDeviceStyle device = InputGame.deviceLayout;
		if(device == TDeviceStyle.Keyboard1){
			setSprite(key1);
		}else if(device == TDeviceStyle.Keyboard2){
			setSprite(key2);
		}else if(device == TDeviceStyle.Xbox){
			setSprite(xbox);
		}else if(device == TDeviceStyle.Playstation){
			setSprite(ps3);
		}else {
			setSprite(xbox);
		}
	}
	void setSprite(Sprite spt){
		img.sprite = spt;
	}
}
