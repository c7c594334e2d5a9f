using UnityEngine;
using TMX;

/// <summary>
/// Platform that follows an InstanceLine path; it is placed after the lines exist, and its
/// activation is stored under slot 0 of its id.
/// </summary>
public class InstancePlatform : MonoBehaviour, IUnicId, ITmxLateInstanced {

	public InstanceLine line;
	public ObjRotate objRotate;
	public uint _unicId;

	[Header("ReadOnly")]
	public float tStart;

	public uint unicId {get{ return _unicId;}
		set{ _unicId = value;}}
	

	void Start (){
		// A saved activation restarts it without recording the event again; otherwise it waits to
		// be stepped on, unless its line is on.
		if(SavePoint.contains(unicId, 0)){
			activatePlatform(false);
			return;
		}
		enabled = line != null && line.on;
	}

	public void onTmxLateInstanced(InstanceManager manager, TMX.Properties prop){
		foreach (var l in manager.instanceMap.lines) {
			for(int i=0; i<l.paths.Count; i++)
			if(
				((Vector2)(l.transform.position + l.paths[i].pIni) - (Vector2)transform.position).magnitude <0.1f
			){
				line = l;
				// Starting the clock at the end time of the previous segment makes the platform
				// begin at point i instead of at the path start.
				tStart = i != 0? l.paths[i-1].totalTime : 0;
				break;
			}
			if(line != null)
				break;
		}
		if(line == null){
			print(transform.parent.name + "." + name + ": Line não definida.");
			return;
		}
		if(line.on){
			enabled 	= true;
			objRotate	.enabled = true;
		}
	}

	public void activatePlatform (bool addTriggered = true){
		// Both checks read enabled before it is set below, so a second call neither records the
		// event again nor resets the clock.
		if(addTriggered && !enabled)
			SavePoint.addEvent(unicId, 0);
		if(!enabled)
			tStart -= Time.timeSinceLevelLoad;
		enabled 	= true;
		objRotate	.enabled = true;
	}

	void Update(){
		// With no line it stays where it was placed.
		if(line != null)
			transform.position = line.transform.position + line.overTime(Time.timeSinceLevelLoad + tStart);
	}
}
