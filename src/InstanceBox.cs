/*
 * Breakable box placed from a map tile, with save-aware respawn. A matching tile clones the prefab
 * and gives it the tile's id. Start then checks SavePoint events for that id: event 0 is recorded
 * when the box dies, so an already broken box is removed, and a treasure box with event 4 is
 * swapped for an AssetsTable.instantiateBox1 box. Dying spawns coins, treasure boxes also drop a
 * cap, and explosive boxes delay their removal by half a second.
 */
using UnityEngine;

public class InstanceBox : MonoBehaviour, ITmxTile, IStatus, IUnicId
{
    public Sprite tile;
    public Vector3 offset;
    public Sprite[] ignoreTiles;

    [Header("Box")]
    public uint _unicId;

    public TypeBox type;
    public GameObject hit;

    void Start()
    {
        if (SavePoint.contains(unicId, 0))
        {
            // A broken treasure box without event 4 drops its cap again on reload.
            if (type == TypeBox.treasure && !SavePoint.contains(unicId, 4)) dropCap();
            Destroy(gameObject);
        }
        else
        {
            if (type == TypeBox.treasure && SavePoint.contains(unicId, 4))
            {
                var b = AssetsTable.instantiateBox1(transform.position, transform.parent);
                // The replacement keeps the same id so its own save events still match.
                b.unicId = unicId;
                Destroy(gameObject);
            }
        }
    }

    public uint unicId { get { return _unicId; } set { _unicId = value; } }

    public bool onTmxTile(InstanceManager manager, TileData tData, out Component o)
    {
        o = null;

        if (tile == tData.sprite)
        {
            InstanceBox box = Instantiate(this, tData.pos + offset, Quaternion.identity, tData.parent);
            box.unicId = tData.unicId;
            box.onInstantiate(manager.instanceMap);
            return true;
        }
        // A tile that does not match returns the InstanceTile.listIgnore result for ignoreTiles.
        return InstanceTile.listIgnore(ignoreTiles, tData.sprite);
    }

    public bool onAddHit(OutHit hit)
    {
        return true;
    }

    public void onHit(OutHit hit)
    {
        hitOn();
    }

    public void onDie(OutHit hit)
    {
        // Recorded before the switch, so an exploding box already counts as broken during its
        // half-second delay.
        SavePoint.addEvent(unicId, 0);
        switch (type)
        {
            case TypeBox.normal:
                {
                    AssetsTable.instantiateCoin(transform.position, transform.parent, 3);
                    break;
                }
            case TypeBox.explosive:
                {
                    hitOn();
                    // Invoke looks the method up by name, so renaming explosion or hitOff breaks
                    // the delayed call.
                    Invoke("explosion", 0.5f);
                    return; //Do not Die!
                }
            case TypeBox.treasure:
                {
                    AssetsTable.instantiateCoin(transform.position, transform.parent, 3);
                    dropCap();
                    break;
                }
        }
        Destroy(gameObject);
    }

    void explosion()
    {
        AssetsTable.instantiatePow(transform.position + Vector3.down * 0.15f, transform.parent);
        AssetsTable.instantiateCoin(transform.position, transform.parent, 3);
        Destroy(gameObject);
    }

    void hitOn()
    {
        hit.SetActive(true);
        Invoke("hitOff", 0.1f);
    }

    void hitOff()
    {
        hit.SetActive(false);
    }

    void dropCap()
    {
        AssetsTable.instantiateCap(transform.position + Vector3.up * 0.5f, transform.parent, unicId + 4);
    }

    void onInstantiate(InstanceMap map)
    {
        if (type != TypeBox.treasure) return;
    }
}
