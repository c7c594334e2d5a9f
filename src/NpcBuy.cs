/*
 * Statue NPC that sells either a save or an extra life for coins. Entering opens a dialog bubble
 * showing the price or a saved notice. Interacting pays through the player's status HUD, then
 * records the save point or a permanent life event. Start restores the look from SavePoint: a
 * bought life statue is replaced at once, and the statue of the current save shows its half state.
 */
using UnityEngine;

public class NpcBuy : Interactive, IUnicId, IInstanceObject {
  public enum TBuy { save, life };

	public uint		_unicId;

  public TBuy		type;
	public int		cost;
	
	[Header("References")]
	public Transform	posDialog, pos;
	public GameObject	sel;
	public SpriteAnim	full, hit;

	void Start() {
		if(type == TBuy.life && SavePoint.contains(unicId, TEvent.buyLife)) {
			disableStatueLife(false);

		} else if(type == TBuy.save && SavePoint.statueId == unicId) {
			halfStatueSave();
		}
	}

	/// <summary>
	/// Keeps the dialog open for one second after leaving, so re-entering within that time does not
	/// close and reopen it.
	/// </summary>
	public override float delay { get { return 1; } }

	public uint unicId	{
		get { return _unicId; }
		set { _unicId = value; }
	}

	public void onInstanceObject(InstanceManager manager, TileData tData) {
		if(type == TBuy.save) manager.statueSave = this;
	}

	public override void onEnter() {
		sel.SetActive(true);
		BubbleDialog.show(posDialog.position, posDialog, exit);
		BubbleDialog.setFocus(true);
		if(type == TBuy.save) {
			if(SavePoint.wasSaved) {
				BubbleDialog.setText(strLoc("Game saved"));
			} else {
				BubbleDialog.setCost(strLoc("Save"), cost, StatusHud.hasCoins(cost));
			}
		} else if(type == TBuy.life) {
			BubbleDialog.setCost(strLoc("Life"), cost, StatusHud.hasCoins(cost));
		}
	}

	public override void onEnterArea() {
		BubbleDialog.setFocus(true);
	}

	public override void onExitArea() {
		BubbleDialog.setFocus(false);
	}

	public override void onExit() {
		sel.SetActive(false);
		BubbleDialog.close();
	}

	public override void onInteraction() {
		Player player = col.GetComponentInParent<Player>();
		if(player && player.status.isAlive) {
			// Because of the && order, coins are paid only while saving is still possible, so
			// pressing again after a save costs nothing.
			if(type == TBuy.save && !SavePoint.wasSaved && player.statusHud.payCoins(cost)) {
				SavePoint.save(unicId, player.status.hp, player.statusHud.key);
				SavePoint.statuePos = pos.position;
        GameAssets.playSfx(AssetsTable.sfxSave, 0.6f);
				player.statusHud.flash();
				fullStatueSave();

			} else if(type == TBuy.life && player.statusHud.payCoins(cost)) {
        SavePoint.addPermanentEvent(unicId, TEvent.buyLife);
        GameAssets.playSfx(AssetsTable.sfxBuy, 0.8f);
        disableStatueLife(true);
				StatsCurrent.numPayLifes ++;
			}
		}
	}

	void disableStatueLife(bool anim = true) {
		// Drops a heart where the statue stood and hands the hit animation to the parent so it
		// stays after this object is hidden; anim false leaves that animation component disabled.
		AssetsTable.instantiateHeart(pos.position, null, unicId+1);
		hit.enabled = anim;
		hit.transform.parent = transform.parent;
		hit.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	void halfStatueSave() {
		full.gameObject.SetActive(false);
		hit.gameObject.SetActive(true);
	}

	void fullStatueSave() {
		BubbleDialog.setText(strLoc("Game saved"));
		hit.gameObject.SetActive(false);
		full.gameObject.SetActive(true);
	}

}
