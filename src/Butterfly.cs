/*
 * Moves a butterfly along an InstanceLine from the TMX map, then homes in on the player and
 * explodes. onTmxLateInstanced picks the line named by the "line" property and converts "start"
 * into a distance along it. Without a target, Update eases at 2 units/s toward a point that
 * advances along the line with level time. Once the player enters the view trigger, it chases at
 * 3.5 units/s and explodes 2.5 s later, or at once on reaching the awake trigger. A child
 * transform bobs on two sine waves, and the RectView bounds come from the line so they cover the
 * whole path.
 */
using UnityEngine;

public class Butterfly : Pawn, ICollider2DCheck, IStatus, IUnicId, ITmxLateInstanced, IRectView {
  [Header("Butterfly")]
  public uint _unicId;
  public SpriteRenderer sRender;
  public GameObject alert;
  public Transform sin;
  [Header("Props")]
  public InstanceLine line;
  public float dStart;

  /// <summary>
  /// Static scratch values shared by all butterflies, overwritten at the start of every Update
  /// before use.
  /// </summary>
  private static float t = 0f, d = 0f;
  private static Vector3 pos = Vector3.zero;
  private float tRand;

  private Transform target;

  public uint unicId {
    get { return _unicId; }
    set { _unicId = value; }
  }
  public void onTmxLateInstanced(InstanceManager manager, TMX.Properties prop) {
    prop.tryFloat("start", out dStart, dStart);

    var lName = string.Empty;
    prop.tryString("line", out lName, lName);
    if (!string.IsNullOrEmpty(lName)) {
      line = manager.instanceMap.lines.Find(o => o.name.Equals(lName));

      if (line != null) {
        // Start is given as time and turned into a distance using the line's length per unit time.
        // For example, length 20, time 10 and start 3 give dStart 6.
        dStart *= line.lenght / line.time;
        transform.position = line.transform.position + line.overLength(dStart);
      }
    }

    if (line == null) {
      Debug.LogError(transform.parent.name + "." + name + ": Line não definida.");
      return;
    }
  }

  void Start() {
    if (SavePoint.contains(_unicId)) {
      Destroy(gameObject);
      return;
    }

    // A random phase in 0–2π so butterflies do not bob in step.
    tRand = Random.value * 2 * Mathf.PI;
  }
  void Update() {
    t = Time.time;
    // The target distance grows by 2 units per second of level time, offset by dStart.
    d = Time.timeSinceLevelLoad * 2f + dStart;

    if (target != null) {
      pos = target.position;
      sRender.flipX = pos.x - transform.position.x < 0;
      Debug.DrawLine(transform.position, pos, Color.red);
      transform.position = Vector3.MoveTowards(transform.position, pos, 3.5f * Time.deltaTime);
    } else {
      pos = line.transform.position + line.overLength(d);
      sRender.flipX = pos.x - transform.position.x < 0;

      Debug.DrawLine(transform.position, pos);
      transform.position = Vector3.MoveTowards(transform.position, pos, 2f * Time.deltaTime);
    }

    sin.localPosition =
      Vector3.up * Mathf.Sin((t + tRand) * 8f) * 0.3f +
      Vector3.right * Mathf.Sin((t + tRand) * 6f) * 0.1f;
  }

  void explosion() {
    // Drops the pending timed explosion when the butterfly blows up early.
    CancelInvoke();
    AssetsTable.instantiatePow(transform.position, transform.parent);
    dieButterfly(transform, _unicId, 1);
    Destroy(gameObject);
  }

  public static void dieButterfly(Transform trans, uint _unicId, int nCoins) {
    StatsCurrent.addKill(1);
    SavePoint.addEvent(_unicId);
    AssetsTable.instantiateCoin(trans.position, trans.parent, nCoins);
  }

  public void onColEnter(Collider2DCheck obj) {
    if (obj == cols.view && target == null && obj.col.CompareTag("Player")) {
      target = obj.col.transform;
      alert.SetActive(true);
      Invoke("explosion", 2.5f);
      // Turns off RectView for the rest of the butterfly's life once it leaves its line to chase.
      GetComponent<RectView>().enabled = false;
    } else if (obj == cols.awake && obj.col.CompareTag("Player")) {
      explosion();
    }
  }
  public void onColExit(Collider2DCheck obj) { }
  public bool onAddHit(OutHit hit) {
    if (hit.isIce) {
      hit.effect = true;
      AssetsTable.instantiateIceButterfly(transform.position, transform.parent, _unicId);
      Destroy(gameObject);
    }
    return true;
  }
  public void onHit(OutHit hit) { }
  public void onDie(OutHit hit) {
    explosion();
  }

  public void setActive(RectView rView, bool b) {
    gameObject.SetActive(b);
  }
  public void onCalcBounds(RectView rView, ref Bounds bounds) {
    if (line == null) {
      Debug.LogError("* " + name + " não possui linha. Limites não podem ser calculado.");
      return;
    }

    rView.localTransform = line.transform;
    line.calcBounds(ref bounds);
    // When the line sits under an InstanceMove, the bounds also take in that mover's line.
    // localTransform is cleared so the bounds are no longer relative to the line.
    var inMove = line.GetComponentInParent<InstanceMove>();
    if (inMove != null) {
      rView.localTransform = null;
      inMove.line.calcBounds(ref bounds);
    }
  }
}
