/*
 * Spawns an enemy from a matching map tile, gives it the tile's id, and hands it to the first
 * overlapping hide that accepts it.
 */
using UnityEngine;

public class InstanceEnemie : MonoBehaviour, ITmxTile
{
    public Sprite tile;
    public Vector3 offset;
    public Sprite[] ignoreTiles;

    public bool onTmxTile(InstanceManager manager, TileData tData, out Component o)
    {
        o = null;

        // Layers with opacity strictly between 0 and 0.9 are rejected, e.g. 0.5; an opacity of 0,
        // or of 0.9 and above, passes.
        if (tData.layer.opacity > 0 && tData.layer.opacity < 0.9f)
        {
            return false;
        }

        if (tile == tData.sprite)
        {
            InstanceEnemie enemie = Instantiate(this, tData.pos + offset, Quaternion.identity, tData.parent);
            ((enemie.GetComponent(typeof(IUnicId)) as IUnicId)).unicId = tData.unicId;
            enemie.calcHide(manager.instanceMap);
            return true;
        }

        return InstanceTile.listIgnore(ignoreTiles, tData.sprite);
    }

    void calcHide(InstanceMap map)
    {
        foreach (InstanceHide h in map.hides)
        {
            Collider2D c = h.GetComponent<Collider2D>();
            if (c.OverlapPoint(transform.position))
            {
                // If a hide refuses, the loop keeps trying the other overlapping hides.
                if (h.tryAndAdd(gameObject)) break;
            }
        }
    }
}
