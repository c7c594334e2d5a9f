// Stand-in for UnityEngine.Application: the loaded scene and the data folders.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return Host.sceneName; } }
		public static string persistentDataPath { get { return Host.persistentDataPath; } }
		/// <summary>The folder beside the program that holds the shipped files.</summary>
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		/// <summary>Follows the machine's culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string name = new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
				return Enum.TryParse(name, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}
	}
}
