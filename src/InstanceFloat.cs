/*
 * Builds a floating platform from a TMX group whose name starts with "float". After the group's
 * children exist, onTmxLateInstanced folds each child body named "block" into the parent: its auto
 * mass is added to mass, and its composite collider and Rigidbody2D are removed. The parent body
 * then becomes static or dynamic according to the "enable" property, and FloatWater receives its
 * float points.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceFloat : MonoBehaviour, ItmxGroup, ITmxLateInstanced
{
    /// <summary>
    /// Block masses are added on top of this inspector value.
    /// </summary>
    public float mass;
    public float massScale = 1f;
    public float gravity = 1f;

    public Transform onTmxGroup(InstanceManager manager, Transform parent, TMX.Group gData)
    {
        if (!gData.name.StartsWith("float")) return null;

        InstanceFloat o = InstanceManager.newPrefab(this, parent);
        InstanceManager.initializeElement(manager, o, gData);
        return o.setData(gData);
    }

    Transform setData(TMX.Group gData)
    {
        return transform;
    }

    public void onTmxLateInstanced(InstanceManager manager, TMX.Properties prop)
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        FloatWater water = GetComponent<FloatWater>();

        //Calc Mass
        Rigidbody2D[] vrb = GetComponentsInChildren<Rigidbody2D>();
        CompositeCollider2D c;
        Vector2 limits = Vector2.zero;
        foreach (Rigidbody2D rb2 in vrb)
        {
            if (rb2.name.StartsWith("block"))
            {
                c = rb2.gameObject.GetComponent<CompositeCollider2D>();
                if (c != null)
                {
                    // Only the x span is kept; if several blocks have composite colliders, the
                    // last one wins.
                    limits.x = c.bounds.min.x;
                    limits.y = c.bounds.max.x;
                    // Removed before the Rigidbody2D below, since a CompositeCollider2D requires
                    // one.
                    DestroyImmediate(c);
                }

                Rigidbody2D br = rb2.gameObject.GetComponent<Rigidbody2D>();
                br.bodyType = RigidbodyType2D.Dynamic;
                // Auto mass makes br.mass reflect the block's colliders before it is read.
                br.useAutoMass = true;
                mass += br.mass * massScale;
                br.gameObject.isStatic = false;

                DestroyImmediate(br);
            }
        }

        bool enable = true;
        // A missing property keeps enable true.
        prop.tryBool("enable", out enable, enable);
        if (!enable)
        {
            rb.bodyType = RigidbodyType2D.Static;
        }
        else
        {
            setDynamic();
        }

        //Configure FloatWater
        List<Transform> lPoints = new List<Transform>();
        foreach (InstanceReference t in GetComponentsInChildren<InstanceReference>())
        {
            if (t.name.Equals("float"))
            {
                lPoints.Add(t.transform);
            }
        }

        if (lPoints.Count == 0)
        {
            // Without "float" references, two points are made at the recorded x span on the
            // surface line; with no composite collider, both sit at x 0.
            Transform pA = InstanceManager.newObj("p1", transform);
            pA.position = new Vector3(limits.x, FloatWater.surfaceLine());
            lPoints.Add(pA);

            Transform pB = InstanceManager.newObj("p2", transform);
            pB.position = new Vector3(limits.y, FloatWater.surfaceLine());
            lPoints.Add(pB);
        }

        water.vPoints = lPoints.ToArray();
    }

    public void setDynamic()
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Dynamic;
        body.mass = mass;
        body.gravityScale = gravity;
    }
}
