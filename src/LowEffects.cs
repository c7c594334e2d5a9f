/*
 * Editor context-menu action that switches every renderer not using matDefault to mat and, when a
 * point light prefab is set, adds a copy under each torch's first active object, offset one unit
 * back along z.
 */
using UnityEngine;

public class LowEffects : MonoBehaviour
{
    public Material mat;
    public Material matDefault;
    public Light point;

    [ContextMenu("Low")]
    void low()
    {
        foreach (Renderer r in FindObjectsOfType<Renderer>())
        {
            if (r.sharedMaterial != matDefault) r.sharedMaterial = mat;
        }

        if (point != null)
        {
            foreach (InstanceTorch t in FindObjectsOfType<InstanceTorch>())
            {
                Transform p = t.vActive[0].transform;
                if (p != null)
                {
                    Light l = InstanceManager.newPrefab(point, p);
                    l.transform.localPosition = Vector3.back;
                }
            }
        }
    }
}
