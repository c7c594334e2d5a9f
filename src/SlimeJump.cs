/*
 * Controls a slime that hops along the ground and may start asleep on the ceiling. While onRoof is
 * set, Update only checks whether the player in the awake trigger is in line of sight, and if so
 * drops the slime and faces it toward the player. After that, it jumps whenever its timer expires
 * and it is on ground, in water or in lava. It walks at double speed while the player is in view.
 * Liquids raise drag, lower gravity and pull it toward the surface point recorded on entry, and
 * walls flip its direction.
 */
using UnityEngine;

public class SlimeJump : Pawn, ICollider2DCheck, IStatus, IUnicId {
  [Header("Slime Jump")]
  public uint _unicId;
  public bool onRoof;

  public GameObject alert;
  public SpriteAnim prefSplash;
  const float delayJump = 1f;

  private static Vector3 mov;
  private Vector3 pSurface;
  private bool bWater;
  private bool bLava;

  private float _tJump;
  /// <summary>
  /// Reading gives the seconds left. Assigning v schedules the next jump 0.4 s plus a random 0 to v
  /// seconds ahead, so v = 1 gives 0.4–1.4 s.
  /// </summary>
  public float tJump {
    get { return _tJump - Time.time; }
    set { _tJump = Time.time + 0.4f + Random.value * value; }
  }
  private float tFury;
  public bool isFury {
    get { return tFury - Time.time >= 0; }
    set { if (value) tFury = Time.time + 0.5f; }
  }
  public bool inWater { get { return bWater && cols.water.inCollisionSameTag; } }
  public bool inLava { get { return bLava && cols.lava.inCollisionSameTag; } }

  static RaycastHit2D hit;
  void Start() {
    // Water and lava triggers are optional, and these flags guard every use of them.
    bWater = cols.water != null;
    bLava = cols.lava != null;

    if (SavePoint.contains(unicId)) {
      Destroy(gameObject);
      return;
    }

    ++StatsCurrent.singleton.maxEnimies;
    tJump = 1f;
  }
  void Update() {
    if (onRoof) {
      awake();
      return;
    }

    mov = cols.rigb.velocity;
    isFury = cols.view.inCollision;
    if (isFury)
      StatsCurrent.setView();

    if (inWater || inLava) {
      rigb.drag = 8f;
      rigb.gravityScale = 0.4f;
      // A spring force of 300 per unit of depth below the recorded surface, so 0.5 units below
      // gives 150 upward.
      rigb.AddForce(Vector2.up * (pSurface.y - transform.position.y) * 300);
    } else {
      rigb.drag = 0f;
      rigb.gravityScale = 1f;
    }

    if (tJump <= 0f) {
      if (inWater || inLava || cols.jump.isOverlap()) {
        // Furious slimes wait 0.4 + 0–0.2 s for the next jump instead of 0.4 + 0–1 s.
        tJump = isFury ? 0.2f : delayJump;
        mov.y = 9f;

        // A furious slime keeps its heading. Otherwise it turns back when cols.hole finds no
        // overlap and picks a random side when it does.
        if (isFury) {
        } else if (!cols.hole.isOverlap()) {
          dir = -dir;
        } else {
          dir = Random.value > 0.5f ? 1f : -1f;
        }
      }
    }

    if (cols.jump.inCollision) {
      // While the jump trigger touches something, horizontal position is frozen so the slime does
      // not slide.
      rigb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
      mov.x = 0f;
    } else {
      rigb.constraints = RigidbodyConstraints2D.FreezeRotation;
      mov.x = isFury ? dir * 2f : dir * 1f;
    }

    alert.SetActive(isFury);
    cols.rigb.velocity = mov;
  }

  float _dir = -1f;
  /// <summary>
  /// The sprite is mirrored through its x scale, so dir −1 gives a scale of +1.
  /// </summary>
  public virtual float dir {
    get { return _dir; }
    set {
      _dir = value;
      transform.localScale = new Vector3(-dir, 1, 1);
    }
  }

  void splash() {
    var splash = Instantiate(prefSplash, pSurface, Quaternion.identity);
    splash.gameObject.SetActive(true);
    Destroy(splash.gameObject, 0.8f);
  }
  void awake() {
    if (!onRoof)
      return;

    if (cols.awake.inCollision) {
      // Aims 0.2 units above the player's pivot.
      mov = cols.awake.col.transform.position + Vector3.up * 0.2f - transform.position;

      // Trigger hits are enabled only for this ray, so trigger colliders can be hit. The setting
      // is then set back to false.
      Physics2D.queriesHitTriggers = true;
      hit = Physics2D.Raycast(
        transform.position,
        mov,
        mov.magnitude, cols.awake.layerMask);
      Physics2D.queriesHitTriggers = false;

      if (hit.collider != null && hit.collider.CompareTag("Player")) {
        onRoof = false;
        cols.awake.gameObject.SetActive(false);
        cols.view.gameObject.SetActive(true);
        rigb.gravityScale = 1;
        status.render.flipY = false;
        status.render.transform.localPosition = Vector3.zero;
        dir = mov.x > 0 ? 1f : -1f;
        StatsCurrent.setView();
      }
    }
  }

  public uint unicId {
    get { return _unicId; }
    set { _unicId = value; }
  }
  public void onColEnter(Collider2DCheck obj) {
    if (obj == cols.wall) {
      dir = -dir;
    } else if (bWater && obj == cols.water && cols.water.isSameTag) {
      // Casts down from 1 unit above the water trigger for up to 2 units to find the surface. The
      // hit point is kept as pSurface for buoyancy and the splash.
      hit = Physics2D.Raycast(
        cols.water.transform.position + Vector3.up,
        Vector3.down, 2f, cols.water.layerMask);

      pSurface = hit.point;
      splash();
    } else if (bLava && obj == cols.lava && cols.lava.isSameTag) {
      hit = Physics2D.Raycast(
        cols.lava.transform.position + Vector3.up,
        Vector3.down, 2f, cols.lava.layerMask);

      pSurface = hit.point;
    }
  }
  public void onColExit(Collider2DCheck obj) { }
  public bool onAddHit(OutHit hit) {
    if (hit.isIce) {
      hit.effect = true;
      AssetsTable.instantiateIceSlimeJump(transform.position, transform.parent, _unicId);
      Destroy(gameObject);
    }
    return true;
  }
  public void onHit(OutHit hit) { }
  public void onDie(OutHit hit) {
    dieSlimeJump(transform, _unicId);
    Destroy(gameObject);
  }
  public static void dieSlimeJump(Transform trans, uint _unicId) {
    StatsCurrent.addKill(1);
    SavePoint.addEvent(_unicId);
    AssetsTable.instantiateCoin(trans.position, trans.parent, 3);
  }

}
