/*
 * Drives a bat that sleeps until the player enters its awake trigger and then chases the player
 * with physics forces. Start removes bats already recorded by SavePoint and disables the
 * component, so FixedUpdate does not run. onColEnter re-enables it, stores the target and swaps
 * the awake trigger for the view and water triggers. The speed cap ramps along animMov after
 * waking and is raised while the player is in view. In water the cap is held at 3 and the bat
 * deals no damage. Ice hits replace it with an ice bat, and death records the kill and drops three
 * coins.
 */
using UnityEngine;

public class Bat : Pawn, ICollider2DCheck, IStatus, IUnicId {
  [Header("Bat")]
  public uint _unicId;
  public GameObject alert;
  public SpriteAnim sAnim;
  public SetHit setHit;
  public AnimationCurve animMov;

  private float tTarget;
  private Transform target;
  private Vector2 mov;

  private float _tSpeed;
  public bool bSpeed {
    // Stays true for 0.5 s after each true assignment. Assigning false leaves the timer running,
    // so the boost only runs out.
    get { return _tSpeed - Time.time >= 0; }
    set { if (value) _tSpeed = Time.time + 0.5f; }
  }

  private float velMax {
    get {
      if (cols.water.inCollisionSameTag)
        return 3f;

      // Time since waking is divided by ten to sample the curve. For example, 5 s after waking
      // with a curve value of 0.5 and the boost on, the cap is 0.5 × 4 = 2.
      return animMov.Evaluate((Time.time - tTarget) / 10f) * (bSpeed ? 4f : 3f);
    }
  }

  void Start() {
    if (SavePoint.contains(unicId)) {
      Destroy(gameObject);
      return;
    }

    StatsCurrent.setBat();
    ++StatsCurrent.singleton.maxEnimies;
    // Keeps FixedUpdate off until onColEnter wakes the bat.
    enabled = false;
  }

  void FixedUpdate() {
    if (target == null)
      return;

    if (cols.water.inCollisionSameTag) {
      alert.SetActive(false);
      setHit._damage = 0;
    } else {
      setHit._damage = 1;
      bSpeed = cols.view.inCollision;
      alert.SetActive(bSpeed);
    }

    mov.Set(
      target.position.x - transform.position.x,
      target.position.y - transform.position.y);

    mov.Normalize();
    // A constant steering force toward the target, after which the cap below trims the resulting
    // velocity.
    rigb.AddForce(mov * 6);
    mov = rigb.velocity;

    if (mov.magnitude > velMax)
      rigb.velocity = mov.normalized * velMax;
  }

  public uint unicId {
    get { return _unicId; }
    set { _unicId = value; }
  }
  public void onColEnter(Collider2DCheck obj) {
    if (obj == cols.awake && obj.col.CompareTag("Player")) {
      enabled = true;
      tTarget = Time.time;
      target = obj.col.transform;
      sAnim.enabled = true;
      // Turning off the awake trigger makes this wake-up run once.
      cols.awake.gameObject.SetActive(false);
      cols.view.gameObject.SetActive(true);
      cols.water.gameObject.SetActive(true);
      GameAssets.playSfx(AssetsTable.sfxBat, 0.3f);

      StatsCurrent.setView();
      StatsCurrent.setLureBat(_unicId);
    }
  }
  public void onColExit(Collider2DCheck obj) { }
  public bool onAddHit(OutHit hit) {
    if (hit.isIce) {
      hit.effect = true;
      AssetsTable.instantiateIceBat(transform.position, transform.parent, _unicId);
      Destroy(gameObject);
    }
    return true;
  }
  public void onHit(OutHit hit) { }
  public void onDie(OutHit hit) {
    dieBat(transform, _unicId);
    // enabled tells whether the bat had been woken when it died.
    StatsCurrent.setKillBat(enabled, _unicId);
    Destroy(gameObject);
  }
  public static void dieBat(Transform trans, uint _unicId) {
    StatsCurrent.addKill(1);
    SavePoint.addEvent(_unicId);
    AssetsTable.instantiateCoin(trans.position, trans.parent, 3);
  }
}
