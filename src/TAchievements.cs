/// <summary>
/// Achievements. Level n unlocks value n, and with every cap value 43 + n, so named ones sit between.
/// </summary>
public enum TAchievements
{
	killAll = 27, noDamage, noShot, noCoins, stealth, noLureBats, _50off, oneSecret, fullLife
}
