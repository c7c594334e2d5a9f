/*
 * Translates a TextMesh whose initial text is the key, on Start and on each language change.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu ("Localization/LocalizedTextMesh")]
[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMesh : LocalizedTextBase {

	private TextMesh text;
	private string id;
	
	public override void Start(){
		text = GetComponent<TextMesh> ();
		
		if (text)
			id = text.text;
		
		base.Start();
	}

	public override void verify (){
		string localizedText = LocalizationManager.getLocalizedValue(id).Replace("\\n", "\n");
		if(text)
			text.text = localizedText;
	}

	void reset(){
		text = GetComponent<TextMesh> ();
	}
}
