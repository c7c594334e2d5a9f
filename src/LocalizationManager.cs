/*
 * Finds the language files in StreamingAssets/Languages, one .txt file per language, and looks up
 * translated strings by key. The list of languages is read lazily and cached, and "English" is
 * always added as a fallback. Setting language fires onUpdateLanguage, and the next
 * getLocalizedValue reloads the key/value table for the selected language. Display names come from
 * a "$languageName" line inside each file.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public static class LocalizationManager {
		
	public static UnityEngine.Events.UnityEvent onUpdateLanguage = new UnityEngine.Events.UnityEvent();

	private const string defLang = "English";
	private static string selLang = defLang;

	private static string loadLang = string.Empty;

	[Serializable]
	public class LanguageInfo{
		public string lang;
		public string name;
		public string dataPath;

		public LanguageInfo (string lang, string dataPath){
			this.lang = lang;
			this.dataPath = dataPath;
		}
	}

	/// <summary>
	/// listLanguages is keyed by file name, while listLanguageNames is keyed by display name, so
	/// the two Values lists can be in different orders.
	/// </summary>
	private static SortedList<string, LanguageInfo> listLanguages = new SortedList<string, LanguageInfo>();
	private static SortedList<string, LanguageInfo> listLanguageNames = new SortedList<string, LanguageInfo>();


	public static string languagesDirectory {
		get{ return Application.streamingAssetsPath + "/Languages"; }
	}

	public static string language{ 
		get{ return selLang; }
		set{ 
			loadLanguages();
			//If the language not exist of list
			if(!listLanguages.ContainsKey(value)) 
				return;
			selLang = value;
			onUpdateLanguage.Invoke();
		} 
	}

	public static IList<LanguageInfo> languages{ 
		get{
			loadLanguages();
			return listLanguages.Values;
		}
	}
	public static IList<LanguageInfo> languageNames{
		get{ 
			loadLanguageNames();
			return listLanguageNames.Values;
		}
	}

	/// <summary>
	/// The index refers to display-name order and returns -1 when the language has no readable
	/// file.
	/// </summary>
	public static int getLanguageNamesIndex(string lang){
		for(int i=0; i<languageNames.Count; i++){
			if(languageNames[i].lang.Equals(lang))
				return i;
		}
		return -1;
	}

	private static Dictionary<string,string> localizedText = new Dictionary<string, string>();

	#region Init
	public static string getLocalizedValue(string id){
		// The table is reloaded only when the selected language has changed; a key with no entry
		// returns the key itself, so untranslated text shows its id.
		if(loadLang != selLang) 	loadLocalizedTexts(selLang);
		string localizedValue;
		if(localizedText.TryGetValue(id, out localizedValue))
			return localizedValue;
		else return id;
	}

	private static void loadLocalizedTexts(string language){
		//Caso o arquivo de língua não exista, aborta
		if(!listLanguages.ContainsKey(language)) 	return;

		// Set before the file check, so a language whose file is missing is not retried on every
		// lookup and returns ids instead.
		loadLang = selLang;

		localizedText.Clear();
		string filePath = listLanguages[language].dataPath;

		if(!File.Exists(filePath)) return;

		string[] readAllLines = File.ReadAllLines(filePath);
		// The file is read as key line followed by value line. When a line is blank or starts with
		// '#', i-- together with i+=2 advances by one line to realign: ["#c","k","v"] yields k→v.
		for(int i= 0; i + 1 < readAllLines.Length; i+=2){
			if(String.IsNullOrEmpty(readAllLines[i]) || String.IsNullOrEmpty(readAllLines[i+1])
				|| readAllLines[i][0] == '#' || readAllLines[i+1][0] == '#'){
				i--;
				continue;
			}
			string key	= readAllLines[i  ];
			string value= readAllLines[i+1];
			try {
				// Add throws on a duplicate key and the catch swallows it, so the first value for
				// a key wins.
				localizedText.Add(key, value);
			}catch {}
		}
	}

	static void loadLanguages(){
		// Cached once filled. An empty directory returns with the list still empty, so every later
		// call scans again and the language setter accepts nothing.
		if(listLanguages.Count > 0) return;

		string [] files = null;
		try{	
			files = Directory.GetFiles(languagesDirectory, "*.txt", SearchOption.TopDirectoryOnly);
			if(files.Length <= 0) return;
		}catch{
			// A directory that cannot be read falls back to English alone, with no data file.
			listLanguages.Clear();
			listLanguages.Add(defLang, new LanguageInfo(defLang, string.Empty));
			return;
		}
		listLanguages.Clear();
		for(int i=0; i<files.Length; i++){
			string name = Path.GetFileNameWithoutExtension(files[i]);
			var info = new LanguageInfo(name, files[i]);
			listLanguages.Add(info.lang, info);
			// The display name defaults to the file name until loadLanguageNames reads
			// "$languageName".
			info.name = info.lang;
		}
		//Verify defLang
		if(!listLanguages.ContainsKey(defLang))
			listLanguages.Add(defLang, new LanguageInfo(defLang, string.Empty));
	}

	static void loadLanguageNames(){
		loadLanguages();//Verifica se as linguagens existem
		// Filled once, after the file list exists; entries without a readable file are skipped,
		// such as the English fallback with an empty path.
		if(listLanguageNames.Count > 0) return;

		listLanguageNames.Clear();
		foreach (var lang in listLanguages.Values) {
			if(!File.Exists(lang.dataPath)) continue;
			string[] readAllLines = File.ReadAllLines(lang.dataPath);
			for(int i= 0; i < readAllLines.Length; i++){
				// The line right after "$languageName" becomes the display name, and when the
				// marker appears more than once the last one wins.
				if(readAllLines[i].Equals("$languageName") && i + 1 < readAllLines.Length){
					lang.name = readAllLines[i+1];
					continue;
				}
			}
			listLanguageNames.Add(lang.name, lang);
		}
	}
	#endregion

	#region System Language
	/// <summary>
	/// Returns the system language for Localization
	/// </summary>
	/// <returns>The default language if the system language is not localized in game</returns>
	public static string getLocalLanguage(){
		//Converte a língua do sistema para o idioma localizado
		string system = Application.systemLanguage.ToString();
		loadLanguages();

		// The enum name of Application.systemLanguage, e.g. "Portuguese", must match a file name
		// exactly, otherwise English is returned.
		if(listLanguages.ContainsKey(system)) 
			return system;
		
		return defLang;
	}
	#endregion
}
