/*
 * Runs a hanging cocoon that hops in place and explodes when the player comes near.
 * onTmxLateInstanced casts a ray up to 10 units into the solid layer and stretches objLine to the
 * hit point as its thread. Start skips cocoons already recorded by SavePoint and randomizes scale
 * timing and facing. It then schedules jump, which reschedules itself every 6–9 s. The view
 * trigger shows the alert and explodes after 0.5 s. The awake trigger explodes at once, leaving a
 * pow effect and one coin.
 */
using UnityEngine;

public class Cocoon : Pawn, IUnicId, ICollider2DCheck, IStatus, ITmxLateInstanced {
  [Header("Cocoon")]
  public uint _unicId;
  public LayerMask solidLayer;
  public GameObject objLine;
  public GameObject alert;

  private SpriteAnim sAnim;
  private float tStart;
  private float amp;
  private Vector3 pStart;

  /// <summary>
  /// Static scratch result reused by every cocoon during setup.
  /// </summary>
  static RaycastHit2D hit;
  public uint unicId {
    get { return _unicId; }
    set { _unicId = value; }
  }

  void Start() {
    if (SavePoint.contains(_unicId)) {
      Destroy(gameObject);
      return;
    }

    pStart = transform.localPosition;
    GetComponentInChildren<ObjScale>().time = Random.Range(0.7f, 0.9f);
    GetComponentInChildren<SpriteRenderer>().flipX = Random.value > 0.5f;
    sAnim = GetComponentInChildren<SpriteAnim>();
    // A random first delay of up to 7 s keeps cocoons from hopping in sync.
    Invoke("jump", Random.value * 7f);
  }
  void Update() {
    if (amp > 0f) {
      // The height is sin(16·t)·amp·0.2, so a bounce rises at most 0.2 units. amp falls from 1 to
      // 0 over one second, so it fades.
      transform.localPosition = pStart + Vector3.up * Mathf.Sin((Time.time - tStart) * 16) * amp * 0.2f;
      amp -= Time.deltaTime;
    }
  }

  void jump() {
    tStart = Time.time;
    amp = 1f;
    Invoke("jump", Random.Range(6f, 9f));
    sAnim.play();
  }

  void explosion() {
    AssetsTable.instantiatePow(transform.position + Vector3.down * 0.25f, transform.parent);
    dieCocoon(transform, _unicId, 1);
    Destroy(gameObject);
  }
  public static void dieCocoon(Transform trans, uint _unicId, int nCoins) {
    StatsCurrent.addKill(1);
    SavePoint.addEvent(_unicId);
    AssetsTable.instantiateCoin(trans.position, trans.parent, nCoins);
  }
  public void onTmxLateInstanced(InstanceManager manager, TMX.Properties prop) {
    hit = Physics2D.Raycast(transform.position, Vector2.up, 10, solidLayer);

    if (hit) {
      // The span runs to 0.35 above the ray hit. The thread is centred halfway along it, nudged
      // 0.1 down, and its x scale is set to the span's height. For example, a hit 2 units above
      // gives a scale of 2.35.
      var span = new Vector3(hit.point.x, hit.point.y + 0.35f, transform.position.z) - transform.position;
      objLine.transform.position = transform.position + span * 0.5f + Vector3.down * 0.10f;
      objLine.transform.localScale = new Vector3(span.y, 1f, 1f);
    } else {
      Debug.LogError("* Casulo não foi pendurado!");
      objLine.SetActive(false);
    }
  }

  public void onColEnter(Collider2DCheck obj) {
    if (obj == cols.view && obj.col.CompareTag("Player")) {
      // Passing null is harmless here because onDie does not read its argument.
      onDie(null);
    } else if (obj == cols.awake && obj.col.CompareTag("Player")) {
      explosion();
    }
  }
  public void onColExit(Collider2DCheck obj) { }
  public bool onAddHit(OutHit hit) {
    if (hit.isIce) {
      hit.effect = true;
      AssetsTable.instantiateIceCocoon(transform.position, transform.parent, _unicId);
      Destroy(gameObject);
    }
    return true;
  }
  public void onHit(OutHit hit) { }
  public void onDie(OutHit hit) {
    alert.SetActive(true);
    // The alert shows for half a second before the explosion.
    Invoke("explosion", 0.5f);
  }
}
