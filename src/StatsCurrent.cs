/*
 * Tracks per-level counts and flags and decides at level end which achievements to unlock through
 * SteamStatsAndAchievements. Counters and bat ids live on the singleton set in Awake, while the
 * flags are static. init(true) clears the flags for a new level, and each game event sets its flag
 * or adds to a counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsCurrent : MonoBehaviour
{
	public static StatsCurrent singleton = null;
	[Header("Atributos da Fase")]
	public int currentLevel;
	[Header("Temporário")]
	public int maxEnimies;
	public int maxCoins;
	public int maxBoxs;

	SafeInt numKills;
	SafeInt numCoins;
	SafeInt numArrows;
	SafeInt numBoxs;
	SafeInt numBatsFight;
	List<uint> lBats = new List<uint>();
	static bool bHit = false; //levou algum dano na fase
	static bool bShot = false; //utilizou flecha
	static bool bCoin = false; //pegou alguma moeda
	static bool bView = false; //foi visto por algum Npc ou Inimigo
	public static bool bPlayerFlying = false;
	static bool bUseLife = false;
	public static int numPayLifes = 0;//utilizou 3 vezes npc.pay
	public bool achNoDamage = true;
	public bool achStealth = true;
	public bool achKillAll = true;
	/// <summary>
	/// Bat state: -1 means no bat in the level yet, 0 means a bat is present (setBat), and 1 means
	/// a bat was lured. noLureBats needs exactly 0, so a level with no bats never earns it.
	/// </summary>
	static int iLureBats = 0;

	void Awake()
	{
		singleton = this;
		maxEnimies = 0;
		maxCoins = 0;
		maxBoxs = 0;
	}

    public static void init(bool bNewLevel)
    {
		if (bNewLevel)
		{
			bUseLife = bView = bCoin = bShot = bHit = false;
            iLureBats = -1;
            numPayLifes = 0;
        }
    }

	public static void addKill(int n)
	{
		singleton.numKills.value += n;
		SteamStatsAndAchievements.addKill(n);
	}

	public static void addCoin(int n)
	{
        if (n > 0)
        {
            bCoin = true;
            singleton.numCoins.value += n;
            SteamStatsAndAchievements.addCoin(n);
        }
    }

	public static void addArrow(int n)
	{
		bShot = true;
		singleton.numArrows.value += n;
	}

	public static void addBox(int n)
	{
		singleton.numBoxs.value += n;
	}

	public static void setUseLife()
	{
		bUseLife = true;
	}

	public static void setHit(int n)
	{
		bHit = true;
	}

	public static void setView()
	{
		bView = true;
	}

	public static void setBat()
	{
		if (iLureBats < 0) iLureBats = 0;
	}

	/// <summary>
	/// Each bat id counts once. numBatsFight keeps the highest number of distinct lured bats, so
	/// here it only ever rises.
	/// </summary>
	public static void setLureBat(uint unicId)
	{
		iLureBats = 1;
		if (!singleton.lBats.Contains(unicId))
		{
			singleton.lBats.Add(unicId);
			if (singleton.numBatsFight.value < singleton.lBats.Count)
			{
				singleton.numBatsFight.value = singleton.lBats.Count;
			}
		}
	}


	public static void setKillBat(bool bBatFlying, uint unicId)
	{
	}

	public static void checkAchievements_endLevel(bool bGold)
	{
        singleton.checkLevelAchievements(bGold);
    }

    public void checkLevelAchievements(bool bGold)
    {
        // killAll needs kills exactly equal to maxEnimies. _50off needs three paid lives and no
        // setUseLife call.
        if (achKillAll && numKills.value == maxEnimies)
            SteamStatsAndAchievements.unlockAchievement(TAchievements.killAll);
        if (achNoDamage && !bHit)
            SteamStatsAndAchievements.unlockAchievement(TAchievements.noDamage);
        if (!bShot)
            SteamStatsAndAchievements.unlockAchievement(TAchievements.noShot);
        if (!bCoin)
            SteamStatsAndAchievements.unlockAchievement(TAchievements.noCoins);
        if (achStealth && !bView)
            SteamStatsAndAchievements.unlockAchievement(TAchievements.stealth);
        if (iLureBats == 0)
            SteamStatsAndAchievements.unlockAchievement(TAchievements.noLureBats);
        if (!bUseLife && numPayLifes == 3)
            SteamStatsAndAchievements.unlockAchievement(TAchievements._50off);


        // The level number maps directly to an achievement by enum value. With gold, level 2 also
        // unlocks enum value 45.
        SteamStatsAndAchievements.unlockAchievement((TAchievements)currentLevel);
        if (bGold)
            SteamStatsAndAchievements.unlockAchievement((TAchievements)(43 + currentLevel));
    }
}
