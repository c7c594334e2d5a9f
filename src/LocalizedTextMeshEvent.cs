/*
 * Translates a TextMesh whose initial text is the key and raises onUpdate after every refresh. It
 * also offers helpers that edit the displayed text afterwards, and the next refresh overwrites
 * those edits with the translation.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu ("Localization/LocalizedTextMeshEvent")]
[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMeshEvent : LocalizedTextBase {
	
	private TextMesh text;
	private string id;
	
	public UnityEngine.Events.UnityEvent onUpdate;
	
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
		onUpdate.Invoke();
	}
	
	void reset(){
		text = GetComponent<TextMesh> ();
	}

	/// <summary>
	/// values takes the form "old,new"; only the first two comma-separated parts are used, so "a,b"
	/// replaces every "a" with "b".
	/// </summary>
	public void replace(string values){
		var valores = values.Split(',');
		text.text = text.text.Replace(valores[0], valores[1]);
	}

	public void addText(string value){
		text.text += value;
	}

	public void addTextBegin(string value){
		text.text = value + text.text;
	}

	/// <summary>
	/// Puts a newline between every pair of characters, so "abc" becomes "a\nb\nc", which makes the
	/// text run vertically.
	/// </summary>
	public void breakAll(){
		string t = string.Empty;
		foreach (char c in text.text) {
			if(t.Length == 0) t += c;
			else t += "\n" + c;
		}

		text.text = t;
	}

}
