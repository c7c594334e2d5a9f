/*
 * Works like LocalizedText for a Text component and then raises onUpdate after every refresh.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu ("Localization/LocalizedTextEvent")]
[RequireComponent(typeof(Text))]
public class LocalizedTextEvent : LocalizedTextBase{
	
	private Text text;
	private string id;

	public UnityEngine.Events.UnityEvent onUpdate;
	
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
		// onUpdate is invoked even when no Text component was found, so listeners run on every
		// language change.
		onUpdate.Invoke();
	}
	
	void reset(){
		text = GetComponent<Text> ();
	}
}
