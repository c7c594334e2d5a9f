/*
 * Base class for localized components: it subscribes verify to language changes in Start, runs
 * verify once, and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LocalizedTextBase : MonoBehaviour {
	
	/// <summary>
	/// Subclasses read their key before calling this method, because verify runs immediately and
	/// looks that key up.
	/// </summary>
	public virtual void Start (){
		LocalizationManager.onUpdateLanguage.AddListener(verify);
		verify();
	}

	public virtual void verify(){

	}

	public void OnDestroy () {
		LocalizationManager.onUpdateLanguage.RemoveListener(verify);
	}

	/// <summary>
	/// Each character in the first string is replaced by the one at the same index in the second,
	/// which has the same length, so "Ação" becomes "Acao".
	/// </summary>
	public string retiraAcentos(string text){
		string comAcento = "ÄÅÁÂÀÃäáâàãÉÊËÈéêëèÍÎÏÌíîïìÖÓÔÒÕöóôòõÜÚÛüúûùÇç";
		string semAcento = "AAAAAAaaaaaEEEEeeeeIIIIiiiiOOOOOoooooUUUuuuuCc";
		
		for (int i = 0; i < comAcento.Length; i++) {
			text = text.Replace(comAcento[i].ToString(), semAcento[i].ToString());
		}
		return text;
	}
}
