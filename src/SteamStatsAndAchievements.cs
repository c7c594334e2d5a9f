using UnityEngine;

/// <summary>
/// The game's stand-in for the store's achievement service: each call only writes a log line.
/// </summary>
internal class SteamStatsAndAchievements : MonoBehaviour
{

	public static void unlockAchievement(TAchievements achievement)
	{
		Debug.Log("Achievement: " + achievement);
	}

	public static void addCoin(int n)
	{
		Debug.Log("Stat coins +" + n);
	}

	public static void addKill(int n)
	{
		Debug.Log("Stat kills +" + n);
	}


	public static void setLevels(int n)
	{
		Debug.Log("Stat levels = " + n);
	}

	public static void setChests(int n)
	{
		Debug.Log("Stat chests = " + n);
	}


}
