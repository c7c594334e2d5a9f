/*
 * Walks a slime back and forth, turning at walls and where cols.hole touches nothing ahead. Seeing
 * the player opens a half-second fury window that raises its speed from 2 to 2 + fury. Water adds
 * drag, lowers gravity and cuts horizontal speed to 60%. Only x velocity is set each frame, so
 * gravity still governs y. Lava hits are made fatal, ice hits replace it with an ice slime, and
 * death drops two coins.
 */
using UnityEngine;

public class SlimeStep : Pawn, ICollider2DCheck, IStatus, IUnicId {
  [Header("Slime Step")]
  public uint _unicId;

  public GameObject alert;

  private float tFury;
  public bool isFury {
    get { return tFury - Time.time >= 0; }
    set { if (value) tFury = Time.time + 0.5f; }
  }
  public float fury = 1f;

  void Start() {
    if (SavePoint.contains(unicId)) {
      Destroy(gameObject);
      return;
    }

    ++StatsCurrent.singleton.maxEnimies;
  }
  void Update() {
    if (!cols.hole.inCollision && !cols.hole.isOverlap()) {
      dir = -dir;
    }

    isFury = cols.view.inCollision;
    if (isFury)
      StatsCurrent.setView();

    if (cols.water.inCollisionSameTag) {
      rigb.drag = 8f;
      rigb.gravityScale = 0.4f;
    } else {
      rigb.drag = 0f;
      rigb.gravityScale = 1f;
    }

    Vector3 mov = cols.rigb.velocity;

    // With fury 1 and dir −1, the x speed is −3 when furious and −2 when calm. In water these
    // become −1.8 and −1.2.
    mov.x = isFury ? dir * (2 + fury) : dir * 2;
    if (cols.water.inCollisionSameTag)
      mov.x *= 0.6f;

    alert.SetActive(isFury);
    cols.rigb.velocity = mov;
  }

  private float _dir = -1f;
  public virtual float dir {
    get { return _dir; }
    set {
      _dir = value;
      transform.localScale = new Vector3(-dir, 1, 1);
    }
  }

  public uint unicId {
    get { return _unicId; }
    set { _unicId = value; }
  }
  public void onColEnter(Collider2DCheck obj) {
    if (obj == cols.wall) {
      dir = -dir;
    }
  }
  public void onColExit(Collider2DCheck obj) { }
  public bool onAddHit(OutHit hit) {
    if (hit.isLava) {
      hit.fatal = true;
    } else if (hit.isIce) {
      hit.effect = true;
      AssetsTable.instantiateIceSlimeStep(transform.position, transform.parent, _unicId);
      Destroy(gameObject);
    }
    return true;
  }
  public void onHit(OutHit hit) { }
  public void onDie(OutHit hit) {
    dieSlimeStep(transform, _unicId);
    Destroy(gameObject);
  }
  public static void dieSlimeStep(Transform trans, uint _unicId) {
    StatsCurrent.addKill(1);
    SavePoint.addEvent(_unicId);
    AssetsTable.instantiateCoin(trans.position, trans.parent, 2);
  }
}
