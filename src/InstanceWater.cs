/*
 * Registers each map object typed "water…" with a positive width and height as a water rectangle
 * in ShaderSetManager; no GameObject is created.
 */
using UnityEngine;
using TMX;

public class InstanceWater : MonoBehaviour, ItmxObject {
	public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		o = null;
		if(oData.type == null || !oData.type.StartsWith("water")) return false;
		if(oData.width > 0 && oData.height > 0){
			// The rectangle is packed as (left, top, right, bottom): x=2, y=10, width=3, height=4
			// gives (2, 10, 5, 6).
			var rect = new Vector4(oData.x, oData.y, oData.x + oData.width, oData.y - oData.height);
			ShaderSetManager.addWaterRect(rect);
			return true;
		}else{
			Debug.LogError("* " + oData.type + " não possui largura/altura positiva.");
		}
		return false;
	}
}
