// Stand-in for UnityEngine.SystemLanguage.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		/// <summary>
		/// Unity lists more languages, so these members have other numbers there.
		/// </summary>
		Arabic, Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Polish, Portuguese,
		Russian, Spanish, Swedish, Turkish, Unknown
	}
}
