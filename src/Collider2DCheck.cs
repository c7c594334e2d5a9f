/*
 * Tracks a single current trigger contact and reports enter and exit to a callback that is cast to
 * ICollider2DCheck. Trigger events set or clear col. When delayOverlap is positive, reading
 * inCollision also polls with an overlap query and replays enter or exit through the same path.
 * ignoreCollision blocks one collider from re-entering until a deadline.
 */
using UnityEngine;

//responsável por colisão em gatilho
public class Collider2DCheck : MonoBehaviour {
    public LayerMask layerMask;
    public bool collideTriggers;
    public float delayOverlap; //delay para o overlap (0 desabilita overlap)
    public Behaviour callback;
    [HideInInspector] public Collider2D col, objCollider;
    /// <summary>
    /// Time of the last overlap query; inCollision polls again only after delayOverlap seconds have
    /// passed since it.
    /// </summary>
    float tOverlap;

    void Start()
    {
        // Cached here, so overlap returns null until Start has run.
        objCollider = GetComponent<Collider2D>();
    }

    void OnTriggerEnter2D(Collider2D col) {
		// Ignoring a collider for 0.5 at t=10 skips its enters until t passes 10.5.
		if (col == colIgnorado && tIgnorar >= Time.time) { return; }
		if (col.isTrigger && !collideTriggers) {return;}

		// Switching to another collider sends an exit for the old one first, so the callback sees
		// exit, then enter.
		if (col != this.col && this.col != null) { if (callback != null) {(callback as ICollider2DCheck).onColExit(this); } }
		this.col = col;
		if (callback != null) { (callback as ICollider2DCheck).onColEnter(this); }
	}

	void OnTriggerExit2D(Collider2D col) {
		// Only the tracked collider can cause an exit, since one contact is held at a time.
		if (col == this.col) {
			if (callback != null) {(callback as ICollider2DCheck).onColExit(this); }
			this.col = null;
		}
	}

	public bool isOverlap() { return overlap() != null; }
	public Collider2D overlap()
	{
        // Stamped even when no query runs, so the polling delay restarts.
        tOverlap = Time.time;
        if(objCollider == null) { return null; }

        if (objCollider is CircleCollider2D)
        {
            return Physics2D.OverlapCircle(objCollider.bounds.center, (objCollider as CircleCollider2D).radius, layerMask);
        }
        else if(objCollider is BoxCollider2D)
        {
            return Physics2D.OverlapBox(objCollider.bounds.center, (objCollider as BoxCollider2D).size, 0, layerMask);
        }

        // Other collider shapes never report an overlap.
        return null;
	}

    static RaycastHit2D hit;
    public Collider2D raycast(Vector2 dir)
    {
        hit = Physics2D.Raycast(transform.position, dir, (objCollider as CircleCollider2D).radius, layerMask);
        return hit.collider;
    }

    void workEvents(Collider2D c)
    {
        if (c != null && c != col) { OnTriggerEnter2D(c); }
        else if(c == null && col != null) { exitCollision(); }
    }

    public bool inCollision { get {
            // With delayOverlap 0.2 and the last query at t=1, a read at t=1.3 polls again, while
            // a read at t=1.1 returns the stored state.
            if (delayOverlap > 0 && Time.time > tOverlap + delayOverlap) { workEvents(overlap()); }
            return col != null; } }

    public bool isSameTag { get { if (col == null) { return false; } return col.CompareTag(tag); } }
    public bool inCollisionSameTag { get { return inCollision && isSameTag; } }

    public void exitCollision()
    {
        if (callback != null) { (callback as ICollider2DCheck).onColExit(this); }
        col = null;
    }

    Collider2D colIgnorado;
    float tIgnorar;
    public void ignoreCollision(Collider2D ignorar, float tolerancia)
    {
        colIgnorado = ignorar;
        tIgnorar = Time.time + tolerancia;
    }
    public void ignoreAndExitCollision(float tolerancia)
    {
        // The current contact is marked ignored before it is cleared, so its next enter within the
        // tolerance is skipped.
        ignoreCollision(col, tolerancia);
        exitCollision();
    }
}
