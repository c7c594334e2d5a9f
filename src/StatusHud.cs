using UnityEngine;

/// <summary>
/// The player's status: hp, the coins (kept across levels), the key and the caps, shown on the HUD.
/// </summary>
public class StatusHud : Status
{
	public static int cons;

	public HUD hud;
	public int key;

	public static bool hasCoins(int n)
	{
		return cons >= n;
	}

	public override void setHp(int hp)
	{
		base.setHp(hp);
		hud.setHp(this.hp, maxHp);
	}

	protected override void takeDamage(int damage)
	{
		base.takeDamage(damage);
		if (damage > 0) StatsCurrent.setHit(damage);
	}

	public void addCoin(int n)
	{
		cons += n;
		StatsCurrent.addCoin(n);
		hud.setCoins(cons);
	}

	/// <summary>
	/// False, paying nothing, when the coins are short.
	/// </summary>
	public bool payCoins(int n)
	{
		if (!hasCoins(n)) return false;
		cons -= n;
		hud.setCoins(cons);
		return true;
	}

	public void setKey(int key)
	{
		this.key = key;
		hud.setKey(key);
	}

	public bool useKey()
	{
		if (key <= 0) return false;
		setKey(key - 1);
		return true;
	}

	/// <summary>
	/// Caps live in SavePoint, so the level's exit door and a reload read them.
	/// </summary>
	public void setCap(int n)
	{
		SavePoint.numCaps = n;
		hud.setCaps(n);
	}

	public void addCap(int n)
	{
		setCap(SavePoint.numCaps + n);
	}

	/// <summary>
	/// Lights the player up for a moment, as when a save is bought.
	/// </summary>
	public void flash()
	{
		render.color = Color.yellow;
		Invoke("endFlash", 0.25f);
	}

	void endFlash()
	{
		render.color = Color.white;
	}

	/// <summary>
	/// Blinks the player for a second: the shield is gone and hits reach it again.
	/// </summary>
	public void setVulnerable()
	{
		CancelInvoke("blink");
		InvokeRepeating("blink", 0, 0.1f);
		Invoke("endBlink", 1f);
	}

	void blink()
	{
		render.enabled = !render.enabled;
	}

	void endBlink()
	{
		CancelInvoke("blink");
		render.enabled = true;
	}

	public void checkAchievements_endLevel()
	{
		if (hp == maxHp)
			SteamStatsAndAchievements.unlockAchievement(TAchievements.fullLife);
	}
}
