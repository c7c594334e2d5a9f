/*
 * Builds a talking character from a map object whose type starts with "npc", then runs its
 * dialogue in a speech bubble. setData collects every property whose name starts with "text" into
 * the parallel vKeys and vTexts arrays and loads the "text" entry as the current lines. onEnter
 * shows the first line, and each onInteraction moves one line forward and reports the last line to
 * SceneScriptManager. setLines can swap in other entries at any time.
 */
using System.Collections.Generic;


using UnityEngine;
using TMX;


public class InstanceNPC : Interactive, ItmxObject{

	public uint 	_unicId;

	public string [] lines;

	[Header("Texts")]
	public string [] vKeys;
	public string [] vTexts;

	[Header("References")]
	public Transform posDialog;

	public System.Action onEnterNPC;
	public System.Action onEndText;

	int 				idDialog = 0;
	
	float 				_delay = 0;


	public override float delay{
		get { return _delay; }
	}


	public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		o = null;
		if(oData.type == null || !oData.type.StartsWith("npc")) return false;

		var newPref = InstanceManager.newPrefab(this, parent);
		// The map object's y is its top edge, so this centres the character on the rectangle: x=2,
		// width=4, y=10, height=2 gives (4, 9).
		newPref.transform.position =
			new Vector3(oData.x + oData.width/2, oData.y - oData.height/2, parent.position.z);
		newPref.setData(oData);
		o = newPref;
		return true;
	}

	void setData(TMX.Object oData){
		_unicId 	= oData.unicId;
		name 		= oData.name;
		float xOff 	= 0;
		float yOff 	= 0.25f;
		oData.tryFloat ("xOffset", out xOff, xOff);
		oData.tryFloat ("yOffset", out yOff, yOff);
		// The bubble anchor sits above the top edge: with the default yOffset of 0.25 and height 2
		// it ends up at local y 1.25.
		posDialog.localPosition = new Vector3(xOff, yOff + oData.height/2, 0);

		List<string>	sKeys 	= new List<string> ();
		List<string>	sTexts 	= new List<string> ();
		// vKeys[i] and vTexts[i] stay paired by index, and setLines relies on that pairing.
		foreach (var p in oData.properties) {
			if(!p.name.StartsWith("text")) continue;
			sKeys 	.Add(p.name);
			sTexts	.Add(p.text);
		}
		vKeys	= sKeys .ToArray();
		vTexts	= sTexts.ToArray();
		setLines ("text");

		//SetSize----------------------
		var bCol= GetComponent<BoxCollider2D>();
		bCol.size = new Vector2(oData.width, oData.height);
	}

	public override void onEnter(){
		if(onEnterNPC != null) onEnterNPC();

		BubbleDialog.show(posDialog.position, posDialog, exit);
		BubbleDialog.setFocus	(true);
		BubbleDialog.setText	(strLocLn(lines[0]), true, true);

		_delay 		= 1f;
		idDialog 	= 0;
	}

	public override void onEnterArea(){
		BubbleDialog.setFocus(true);
	}

	public override void onExitArea(){
		BubbleDialog.setFocus(false);
	}

	public override void onExit(){
		BubbleDialog.close();
	}



	public override void onInteraction(){
		if(BubbleDialog.wasLock) 		return;

		// Nothing happens once the last line is showing, so extra presses neither repeat the end
		// nor go past the array.
		if(idDialog < lines.Length-1){
			idDialog ++;
			// With 3 lines, the first press shows index 1 with bMore true (2 < 3), and the second
			// press shows index 2 with bMore false, which ends the dialogue.
			bool bMore = idDialog+1 < lines.Length;
			BubbleDialog.setTextAnim(strLocLn(lines[idDialog]), bMore, bMore);
			_delay 	= 1f;
			//If it's end
			if(!bMore)
				SceneScriptManager.onEndDialog(this);
		}
	}

	public void setLines(string key){
		// Resets the index, and onEnter sets it back to 0 when the bubble opens.
		idDialog = -1;
		for(int i=0; i<vKeys.Length; i++){
			if(vKeys[i].Equals(key)){
				// Blank lines are removed by RemoveEmptyEntries; if no key matches, lines keeps
				// its previous value.
				lines = vTexts[i].Split(new string[]{"\n\r","\r","\n"}, 
					System.StringSplitOptions.RemoveEmptyEntries);
				break;
			}
		}
	}

	public void setLines(params string[] keys){
		idDialog = -1;
		List<string> lLines = new List<string>();
		// Lines from each matching key are appended in the order the keys are passed, so several
		// text entries can form one conversation.
		foreach (var item in keys) {
			for(int i=0; i<vKeys.Length; i++){
				if(vKeys[i].Equals(item)){
					lLines.AddRange( vTexts[i].Split(new string[]{"\n\r","\r","\n"},
						System.StringSplitOptions.RemoveEmptyEntries));
				}
			}
		}
		lines = lLines.ToArray();
	}

}
