/*
 * Treats the Text component's initial content as the lookup key and writes the translation into
 * the Text on Start and again on each language change, turning literal \n sequences into line
 * breaks.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu ("Localization/LocalizedText")]
[RequireComponent(typeof(Text))]
public class LocalizedText : LocalizedTextBase {

	private Text text;
	private string id;

	public override void Start(){
		text = GetComponent<Text> ();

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
		text = GetComponent<Text> ();
	}
}
