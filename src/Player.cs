/*
 * Drives the player each frame from input. Horizontal speed depends on water, rolling, climbing or
 * bow state, ice keeps most of the current velocity, and jumps come from ground, water, walls or
 * mushrooms. Holding down over a platform or box drops through it by ignoring that collider for
 * 0.3 s. Collider callbacks spawn water splashes and parent the player to moving platforms. Hits
 * pass through onAddHit, where rolling and the ice shield can cancel them, and death slows time
 * and reloads the scene. Collected items add life, keys, caps, ice charges and coins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : Pawn, IStatus, ICollider2DCheck, IInstanceMove, IOnCollectItem {
	public static Transform	targetListener;

	[Header("References")]
	public PlayerTable	playerTable;
	public SpriteAnim	prefSplash;
	public Camera		camera;
	public Bow			bow;
	public Transform	fly;
	public AudioSource	steps;
  public IceSpell		iceOrb;

	private Collider2D		colCapsule, colGround;
	private bool			ignoreJump;
	private static			RaycastHit2D waterHit;

	[Header("Player")]
	public float		velocity	  = 5;
	public float		jump		  = 5;
	public float		border		  = 1;
	public float		rollVel		  = 10;
	public float		climbVel	  = 3;

	[HideInInspector]
	public Vector2		axis		  = Vector2.zero;
	private float		_dir		  = 1;

	private IgnoreColliders	ignoreCols = new IgnoreColliders();


	void Start() {
		PlayerTable.singleton = playerTable;
		targetListener = transform;
    // A nonzero statue id means a save exists, so health, key and position come from it instead of
    // a fresh start.
    if(SavePoint.statueId != 0) {
      status.setHp(SavePoint.numLifes);
      statusHud.setKey(SavePoint.key);
      instanceMove(SavePoint.statuePos);
    } else {
		  status.setHp(status.maxHp);
      statusHud.setKey(statusHud.key);
    }
		// Detached so these no longer inherit the player's transform, including the mirrored scale
		// and platform parenting.
		fly.parent		 = null;
		camera.transform.parent	 = null;
    statusHud.setCap(SavePoint.numCaps);
    statusHud.addCoin(0);
	}

	void Update() {
		// While paused, set ignoreJump so a jump press that resumes the game is not also taken as
		// a jump. The flag clears on the first frame without a jump press.
		if(Time.timeScale == 0) {
			ignoreJump = true;
			return;
		} else if(ignoreJump && InputGame.jump.WasPressed) {
			return;
		}
		ignoreJump = false;

		InputGame.moveUpdate(ref axis);
		Vector3 v = axis;

		if(cols.water.inCollisionSameTag) {
			rigb.drag = 8;
			rigb.gravityScale = 0.4f;
			v.x *= velocity*0.5f;
		} else {
			rigb.drag = 0;
			rigb.gravityScale = 1;
			if(actor.stRoll.bRollVel()) v.x *= rollVel;
			else if(actor.stClimb.active) v.x *= 2;
			else if(!actor.stBow.bBowVel()) v.x *= velocity;
		}
    if (cols.ice.inCollisionSameTag && cols.jump.inCollision) {
      // On ice while grounded, velocity blends 98% old with 2% input: from 5 with no input it
      // drops to 4.9 in one frame.
      v.x = rigb.velocity.x*0.98f + v.x*0.02f;
    }

		ignoreCols.update();

		if(axis.y < -0.5f) {
			colCapsule = cols.capsule;
			colGround = cols.jump.col;
			if(colGround != null) {
				if(colGround.CompareTag("platform") || colGround.CompareTag("box")) {
					// The add succeeds only for a pair not already ignored, so the ground and wall
					// checks are told once per drop.
					if(ignoreCols.addIgnoreCols(colCapsule, colGround, 0.3f)) {
						cols.jump.ignoreCollision(colGround, 0.3f);
						cols.wall.ignoreCollision(colGround, 0.3f);
					}
				}
			}
		}

		v.y = rigb.velocity.y;
    if (InputGame.jump.WasPressed) {
      if (cols.jump.isOverlap() || (cols.water.isOverlap() && cols.water.isSameTag)) {
				// Holding down while jumping gives 75% height, so jump 5 becomes 3.75.
				if(InputGame.axis.Y <= -0.6f) {
					v.y = jump*0.75f;
				} else {
					v.y = jump;
				}
        if(cols.water.inCollisionSameTag) {
          GameAssets.playSfx(PlayerTable.sfxJumpWater, 0.8f);
        } else {
          GameAssets.playSfx(PlayerTable.sfxJump, 0.6f);
        }
      } else if(InputGame.jump.WasPressed && cols.wall.isOverlap()) {
        v.y = jump;
        GameAssets.playSfx(PlayerTable.sfxJump, 0.8f);
      }
		}
    if(cols.mushroom.inCollision && !cols.jump.inCollision && cols.mushroom.isSameTag) {
      v.y = jump * 1.3f;
      cols.mushroom.col.GetComponent<InstanceMushroom>().jump();
    }

		if(Mathf.Abs(axis.x) <= 0.01f || !cols.jump.inCollision) {
			steps.Stop();
		}

		rigb.velocity = v;
		if(axis.x > 0 && _dir < 0) {
			_dir = 1;
			transform.localScale = new Vector3(dir,1,1);
		} else if(axis.x < 0 && _dir > 0) {
			_dir = -1;
			transform.localScale = new Vector3(dir,1,1);
		}
		actor.stClimb.update();
	}

	public float dir { get { return _dir; }}
	public StatusHud statusHud { get { return status as StatusHud; }}

	public void instanceMove(Vector3 pos) {
		pos.z = 0;
		transform.position = pos;
		gameObject.SetActive(true);
	}

	public void initTile(InstanceManager manager, TileData tData) { }

	public void onColEnter(Collider2DCheck obj) {
		if(obj == cols.water && cols.water.isSameTag) {
			// Casts down 2 units from one unit above the water check to find the surface point for
			// the splash.
			waterHit = Physics2D.Raycast(cols.water.transform.position+Vector3.up, Vector3.down, 2, cols.water.layerMask);
			splash(waterHit.point);
		} else if(obj == cols.wall) {
			if(tagBlockPlatform) {
				obj.exitCollision();
			}
		} else if(obj == cols.jump) {
			enterPlatform();
		}
	}

	public void onColExit(Collider2DCheck obj) {
		if(obj == cols.jump) {
			exitPlatform();
		}
	}
	
	public bool onAddHit(OutHit hit) {
		// The order sets priority. Rolling dodges normal hits, and rolling with the shield dodges
		// fire. The shield absorbs normal, fire and explosion hits and passes its own hit to the
		// attacker's status. Any hit that gets through ends the ice spell.
		if(hit.isNormal && actor.stRoll.bRolling)
			return false;

		if(hit.isFire && actor.stRoll.bRolling && iceOrb.hasIceShield) return false;
		
		if(iceOrb.hasIceShield && (hit.isNormal || hit.isFire || hit.isExplosion)) {
			statusHud.setVulnerable();
			iceOrb.hit();
			iceOrb.addHit(hit.owner);
			return false;
		}

		if(hit.isLava) {
			actor.anim.GetComponent<SpriteRenderer>().sharedMaterial = ShaderSetManager.LavaAO;
			hit.fatal = true;
		}

		iceOrb.leaveSpell();
		
		return true;
	}

	public void onHit(OutHit hit) {
		AssetsTable.instantiateHit(transform.position+Vector3.up*0.22f).color = Color.yellow;
		GameAssets.playSfx(PlayerTable.sfxHit);
	}

	public void onDie(OutHit hit) {
		if(hit.isSmash || hit.isLava) {
			cols.gameObject.SetActive(false);
			rigb.velocity = Vector3.up*2;
		}
		MusicManager.fadeVolume(0.5f, 0.2f);
		enabled = false;
		// With time at 0.2, the scaled-time Invoke of 0.2 s fires after about one real second.
		Time.timeScale = 0.2f;
		anim.Play("die");
		onHit(hit);
		Invoke("reload", 0.2f);
	}

	void reload() {
		Time.timeScale = 1;
		SceneManager.LoadScene(Application.loadedLevelName);
	}

	public bool onCollectItem(ICollectItem item) {
		// A heart that addHp rejects returns false without adding coins, and ice orbs return
		// gainSpell's answer without adding coins either.
		if(item.type == TCollectItem.heart) {
			if(!status.addHp(1)) return false;
		} else if(item.type == TCollectItem.key) {
			statusHud.setKey(1);
		} else if(item.type == TCollectItem.cap) {
			statusHud.addCap(1);
		} else if(item.type == TCollectItem.iceOrb) {
      return iceOrb.gainSpell();
		}
		statusHud.addCoin(item.coins);
		return true;
	}

	void splash(Vector3 pos) {
		if(!actor.stMove.active) actor.stMove.play();
		SpriteAnim splash = Instantiate(prefSplash, pos, Quaternion.identity);
		splash.gameObject.SetActive(true);
		Destroy(splash.gameObject, 0.8f);
	}

	bool tagBlockPlatform { get {
		return (cols.jump.col && (cols.jump.col.CompareTag("block") || cols.jump.col.CompareTag("platform")));
	}}

	void enterPlatform() {
		// Only non-static block or platform colliders carry the player, by parenting, and any
		// InstancePlatform above is activated.
		if(!cols.jump.col.gameObject.isStatic && tagBlockPlatform) {
			transform.parent = cols.jump.col.transform;
			InstancePlatform platform = GetComponentInParent<InstancePlatform>();
			if(platform) platform.activatePlatform(true);
		}
	}

	void exitPlatform() {
		transform.rotation = Quaternion.identity;
		if(tagBlockPlatform) {
			transform.parent = null;
		}
	}

	public static void exitPlatform(GameObject obj) {
		Player player = obj.GetComponentInChildren<Player>();
		if(player != null) {
			player.exitPlatform();
		}
	}
}
