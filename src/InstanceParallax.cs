/*
 * Handles a map object whose type starts with "parallax". It picks the background prefab named
 * after the object, bounds it to the object's rectangle, points it at the player's camera, and
 * starts the music named by the "music" property. The first entry of each array is the fallback
 * whenever no name matches, so both arrays must have at least one element.
 */
using UnityEngine;
using TMX;

public class InstanceParallax : MonoBehaviour, ItmxObject {

	public CameraBG 	[] lParallax;

	public AudioLoop 	[] vMusics;

	public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		o = null;
		if(oData.type == null || !oData.type.StartsWith("parallax")) return false;

		//Parallax ----------------
		var parallax = lParallax[0];
		for(int i=0; i<lParallax.Length; i++)
			if(oData.name.Equals(lParallax[i].name)){
				parallax = lParallax[i];
				break;
			}
		var newPref= InstanceManager.newPrefab(parallax, parent);
		newPref.target = manager.player.GetComponent<Player>().camera.transform;

		// min is the bottom-left corner and max the top-right, because the object's y is its top
		// edge.
		newPref.min.Set(oData.x, 				oData.y				- oData.height	);
		newPref.max.Set(oData.x + oData.width, 	oData.y							);
		// The prefab's own movement factors serve as the fallback when moveX or moveY is absent.
		oData.tryFloat("moveX", out newPref.mov.x, newPref.mov.x );
		oData.tryFloat("moveY", out newPref.mov.y, newPref.mov.y );
		o = newPref;
		//Music -------------------
		string sMusic = string.Empty;
		oData.tryString("music", out sMusic, sMusic);
		AudioLoop music = vMusics[0];
		for(int i=0; i<vMusics.Length; i++)
			if(sMusic.Equals(vMusics[i].name)){
				music = vMusics[i];
				break;
			}
		// The chosen music is instantiated under the map parent before MusicManager receives it.
		music = InstanceManager.newPrefab(music, parent);
		MusicManager.setMusic(music);


		return true;
	}

}
