/*
 * Creates an Interactive zone from a map object whose type starts with "trigger". The zone is
 * centred on the object's rectangle, and its BoxCollider2D is sized to that rectangle.
 */
using UnityEngine;
using UnityEngine.Events;
using TMX;

public class InstanceTrigger : Interactive, ItmxObject{

	public uint 		_unicId;

	public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		o = null;
		if(oData.type == null || !oData.type.StartsWith("trigger")) return false;

		var newPref = InstanceManager.newPrefab(this, parent);
		newPref.transform.position =
			new Vector3(oData.x + oData.width/2, oData.y - oData.height/2, parent.position.z);
		newPref.setData(oData);
		o = newPref;

		return true;
	}

	void setData(TMX.Object oData){
		_unicId 	= oData.unicId;
		name 		= oData.name;
		bool active = true;
		// An "active" property set to false makes the trigger start disabled; when the property is
		// absent the trigger stays active.
		oData.tryBool("active", out active, active);
		gameObject.SetActive(active);
		//Size--------------------------
		var bCol= GetComponent<BoxCollider2D>();
		bCol.size = new Vector2(oData.width, oData.height);
	}


}
