using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's HUD: hp, coins, key, caps and the ice spell's charge.
/// </summary>
public class HUD : MonoBehaviour
{
	public Text hp, coins, key, caps;
	public Image spell, bullets;

	public void setHp(int hp, int maxHp)
	{
		this.hp.text = hp + "/" + maxHp;
	}

	public void setCoins(int n)
	{
		coins.text = n.ToString();
	}

	public void setKey(int n)
	{
		key.text = n.ToString();
	}

	public void setCaps(int n)
	{
		caps.text = n.ToString();
	}

	/// <summary>
	/// Mode 0 hides the spell; charge fills the icon and bullets the reserve bar, both 0 to 1.
	/// </summary>
	public void setIceSpell(int mode, float charge, float bullets)
	{
		spell.gameObject.SetActive(mode != 0);
		spell.fillAmount = charge;
		this.bullets.fillAmount = bullets;
	}
}
