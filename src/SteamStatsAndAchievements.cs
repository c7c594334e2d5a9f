using UnityEngine;

/// <summary>
/// The methods have empty bodies, so calls only pass through here.
/// </summary>
internal class SteamStatsAndAchievements : MonoBehaviour
{

	public static void unlockAchievement(TAchievements achievement)
	{
	}

	public static void addCoin(int n)
	{
	}

	public static void addKill(int n)
	{
	}


	public static void setLevels(int n)
	{
	}

	public static void setChests(int n)
	{
	}


}
