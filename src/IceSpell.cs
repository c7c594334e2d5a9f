/*
 * Tracks an ice power whose mode is held in tSpell: 0 is none, 1 shows orbs circling the player,
 * and 2 raises a shield while three charges are held. Update refills one charge every delaySpell
 * seconds up to three, spending one of six reserves each time. It also pushes progress to the HUD
 * and to a floating fill circle. The change input starts a coroutine that eases the shared orb
 * radius between its limits before switching mode, and block stops a second switch meanwhile.
 * showSpells maps the current mode and count onto the orb and shield objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class IceSpell : MonoBehaviour {
	private const float delaySpell	= 3;
	private const int maxBullets	= 6;

	public Image circ;
	public SetHit iceShield;
	public List<IceOrb> lOrbs;
	public Canvas canvas;
	
	private int			nBullets	= maxBullets;
	private int			nOrb		= 0;
	private int			tSpell		= 0;
	private bool		block;
	private HUD			hud;
	private float		_tOrb		= 0;
	private Vector3		canvasPos	= Vector3.zero;

  public bool hasIceShield {
    get {
      return (tSpell == 2 && nOrb >= 3);
    }
  }

  /// <summary>
  /// Fill fraction for the next charge. In mode 1 it is the partial charge, or 1 once reserves are
  /// gone. In mode 2 it is total progress toward three: nOrb 2 with _tOrb 0.5 gives 2.5/3 ≈ 0.83.
  /// </summary>
  private float tOrb {
    get {
      if(tSpell == 1 && nOrb < 3) {
        return (nBullets == 0) ? 1 : _tOrb;
      } else if (tSpell == 2 && nOrb < 3) {
        return (nOrb + _tOrb)/3;
      }
      return 1;
    }
  }

	void Start() {
		canvasPos = canvas.transform.localPosition;
		canvas.transform.SetParent(null);

		hud = GetComponentInParent<Player>().statusHud.hud;
		hud.setIceSpell(tSpell, 1, 1);

		lOrbs.ForEach(o => o.start(this));
		showSpells();
	}

	void Update() {
		if(nOrb < 3 && nBullets > 0) {
			_tOrb += Time.deltaTime/delaySpell;
			if(_tOrb >= 1) {
				nBullets--;
				nOrb++;
				_tOrb = 0;
				showSpells();
			}
		}

		if(tSpell != 0 && !block && InputGame.change.WasPressed) {
			if(tSpell == 2) StartCoroutine(toSpell1());
			else StartCoroutine(toSpell2());
		}
		hud.setIceSpell(tSpell, tOrb, nBullets/(float)maxBullets);
		circ.fillAmount = tOrb;
	}

	void LateUpdate () {
		canvas.gameObject.SetActive(tOrb < 1 && nBullets > 0);
		canvas.transform.position = transform.position+canvasPos;
	}

	public void showSpells() {
		if(tSpell == 1) {
			iceShield.gameObject.SetActive(false);

			int nActive = 0;
			foreach(IceOrb o in lOrbs) if(o.enabled) nActive++;

			// Starts only as many idle orbs as nOrb exceeds the enabled count, so orbs already
			// circling keep their position.
			for(int i = 0; i < nOrb-nActive; i++) {
				lOrbs.Find(o => !o.enabled).play();
			}
			
		} else if(tSpell == 2) {
			iceShield.gameObject.SetActive(hasIceShield);
			lOrbs.ForEach(o => o.stop());

		} else {
			iceShield.gameObject.SetActive(false);
			lOrbs.ForEach(o => o.stop());
		}
	}

	public void hit() {
		// Mode 1 loses one orb, while mode 2 loses the whole shield and its partial charge. Once
		// both charges and reserves run out, the spell turns off.
		if(nOrb == 0) return;
		if(tSpell == 1) {
			nOrb--;
		} else if(tSpell == 2) {
			nOrb = 0;
			_tOrb = 0;
		}
		if(nOrb == 0 && nBullets == 0) {
			tSpell = 0;
		}
		showSpells();
	}

	public bool addHit(Component owner) {
		Pawn pawn = owner as Pawn;
		if(pawn != null) {
			return iceShield.directAddHit(pawn.status);
		}
		return false;
	}

	public bool gainSpell() {
    // Refused only when a spell is already held with full reserves. Picking it up from nothing
    // starts in shield mode with the orbs pulled in.
    if(tSpell != 0 && nBullets == maxBullets) return false;

		if(tSpell == 0) {
			tSpell = 2;
			IceOrb.distOrbs = IceOrb.distMin;
		}
		nOrb = 3;
		nBullets = maxBullets;
		showSpells();
    return true;
	}

	public void leaveSpell() {
		tSpell = 0;
		nBullets = 0;
		lOrbs.ForEach(o => o.stop());
		iceShield.gameObject.SetActive(false);
		
	}

	IEnumerator toSpell1() {
		if(nOrb == 0) {
			tSpell = 1;
			IceOrb.distOrbs = IceOrb.distMax;
			yield break;
		}
		block = true;
		tSpell = 1;
		showSpells();
		while(true) {
			IceOrb.distOrbs += Time.deltaTime*IceOrb.velTime;
			yield return null;
			if(IceOrb.distOrbs >= IceOrb.distMax) {
				break;
			}
		}
		IceOrb.distOrbs = IceOrb.distMax;
		block = false;
	}

	IEnumerator toSpell2() {
		if(nOrb == 0) {
			tSpell = 2;
			IceOrb.distOrbs = IceOrb.distMin;
			yield break;
		}
		block = true;
		while(true) {
			IceOrb.distOrbs -= Time.deltaTime*IceOrb.velTime;
			yield return null;
			if(IceOrb.distOrbs <= IceOrb.distMin) {
				break;
			}
		}

		tSpell = 2;
		IceOrb.distOrbs = IceOrb.distMin;
		showSpells();
		block = false;
	}

}
