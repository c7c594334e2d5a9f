/*
 * Moves a spinning hazard along an InstanceLine by time and turns its objSpin child by velRot
 * degrees per second. onTmxLateInstanced uses the line named by the "line" property if there is
 * one. Otherwise it looks for any line with a path start within 0.2 units of the spinner and
 * places it there. Ice hits replace it with an ice version, and all other hits make onAddHit
 * return false. RectView bounds come from the line.
 */
using UnityEngine;

public class Spin : Pawn, IUnicId, IStatus, ITmxLateInstanced, IRectView {
  [Header("Spin")]
  public uint _unicId;
  public float tStart;
  public InstanceLine line;
  public Transform objSpin;
  public Vector3 velRot = Vector3.zero;

  public uint unicId {
    get { return _unicId; }
    set { _unicId = value; }
  }
  public void onTmxLateInstanced(InstanceManager manager, TMX.Properties prop) {
    prop.tryFloat("start", out tStart, tStart);

    var lName = string.Empty;
    prop.tryString("line", out lName, lName);
    if (!string.IsNullOrEmpty(lName)) {
      line = manager.instanceMap.lines.Find(o => o.name.Equals(lName));
      if (line != null)
        transform.position = line.transform.position + line.overTime(tStart);
    }

    if (line == null) {
      foreach (var l in manager.instanceMap.lines) {
        for (int i = 0; i < l.paths.Count; i++) {
          // The distance is compared in 2D, so z is ignored.
          if (((Vector2)(l.transform.position + l.paths[i].pIni) - (Vector2)transform.position).magnitude < 0.2f) {
            line = l;
            // For a match at path i > 0, paths[i−1].totalTime is added. A spinner at the start of
            // the third path therefore gets paths[1].totalTime added to tStart.
            tStart += i != 0 ? l.paths[i - 1].totalTime : 0f;
            transform.position = l.transform.position + l.overTime(tStart);
            break;
          }
        }

        if (line != null)
          break;
      }
    }

    if (line == null) {
      print(transform.parent.name + "." + name + ": Line não definida.");
      return;
    }
  }

  void Start() {
    if (SavePoint.contains(_unicId)) {
      Destroy(gameObject);
      return;
    }

    // A random starting angle so spinners differ in phase.
    objSpin.Rotate(velRot * Random.value);
  }
  void Update() {
    // Position is fully set from time each frame, so all spinners on a line keep their spacing;
    // with no line it turns where it stands.
    if (line != null)
      transform.position = line.transform.position + line.overTime(tStart + Time.timeSinceLevelLoad);
    objSpin.Rotate(velRot * Time.deltaTime);
  }
  public bool onAddHit(OutHit hit) {
    if (hit.isIce) {
      hit.effect = true;
      AssetsTable.instantiateIceSpin(transform.position, transform.parent, _unicId);
      Destroy(gameObject);
      return true;
    }
    return false;
  }
  public void onHit(OutHit hit) { }
  public void onDie(OutHit hit) { }
  public static void dieSpin(Transform trans, uint _unicId, int nCoins) {
    StatsCurrent.addKill(1);
    SavePoint.addEvent(_unicId);
    AssetsTable.instantiateCoin(trans.position, trans.parent, nCoins);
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
  }
}
