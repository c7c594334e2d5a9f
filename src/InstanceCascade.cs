/*
 * Turns TMX objects of type "cascade" into a sprite sized to the object's rectangle; any other
 * object is rejected with false.
 */
using UnityEngine;

public class InstanceCascade : MonoBehaviour, ItmxObject
{
    public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o)
    {
        o = null;
        if (oData.type == null || !oData.type.Equals("cascade")) return false;

        InstanceCascade cascade = InstanceManager.newPrefab(this, parent);
        // Centres on the rectangle with y going down, e.g. x 2, y 10, width 4, height 6 gives (4,
        // 7).
        cascade.transform.position = new Vector3(oData.x + oData.width / 2f, oData.y - oData.height / 2f, parent.position.z);
        cascade.setData(oData);
        o = cascade;
        return true;
    }

    void setData(TMX.Object oData)
    {
        SpriteRenderer r = GetComponent<SpriteRenderer>();
        r.size = new Vector2(oData.width, oData.height);
    }
}
