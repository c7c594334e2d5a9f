/*
 * Keeps the camera distance units back along its forward axis from target plus offset. y and z
 * ease in with SmoothDamp, x snaps to the target, and y never drops below limit when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MonoBehaviour {
    public Transform target;
    public Transform limit;
    public float distance;
    public Vector3 offset;

    Vector3 vel;

    /// <summary>
    /// Snaps at once without smoothing, and can be run from the inspector context menu.
    /// </summary>
    [ContextMenu("Follow")]
    public void follow() {
        transform.position = target.position + offset - transform.forward * distance;
    }

    Vector3 posFollow{
        get {
            return target.position + offset - transform.forward * distance;
        }
    }
    void Update() {
        Vector3 pos = Vector3.SmoothDamp(transform.position, posFollow , ref vel, 0.15f);
        pos.x = target.position.x;
        
        if (limit != null){
            if (pos.y < limit.position.y){
                pos.y = limit.position.y;
            }
        }
        transform.position = pos;
    }
}
