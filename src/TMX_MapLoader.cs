/*
 * Loads a tile map file by deserializing its XML into Map and then converting it in place: it
 * names the map, links tilesets, flattens the element tree into lists, and parses tile ids. For
 * objects it turns pixel coordinates into units with y negated, splits out the flip bits and
 * parses polygon points. The result is stored in the map field and returned.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TMX;
using UnityEngine;
using Object = TMX.Object;

public class TMX_MapLoader : MonoBehaviour
{
    /// <summary>
    /// Pixels per unit for every conversion. It is static, so changing it affects all later loads,
    /// e.g. 64 pixels become 2 units.
    /// </summary>
    public static float PPU = 32;

    public Map map;

    public TMX.Map loadMap()
    {
        return null;
    }

    /// <summary>
    /// Walks the tree depth-first and appends to the map's lists in document order, adding each
    /// group before its children. An element named "null" is skipped together with its subtree.
    /// </summary>
    public void loopElements(Map map, TMX.Group group)
    {
        foreach (Element item in group.elements)
        {
            if (item.name.Equals("null"))
                continue;

            // The conversion works in place, so running it twice on the same objects would scale
            // them twice.
            item.offsetx /= PPU;
            item.offsety /= -PPU;
            if (item is Group)
            {
                map.groups.Add(item as Group);
                loopElements(map, item as Group);
            }
            else if (item is Layer)
                map.layers.Add(item as Layer);
            else if (item is ObjectGroup)
                map.objectGroups.Add(item as ObjectGroup);
        }
    }

    public Map loadMap(string filename)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Map));

        // FileMode.Open throws if the file does not exist.
        using (FileStream fs = new FileStream(filename, FileMode.Open))
        {
            XmlReader reader = XmlReader.Create(fs);
            map = (Map) serializer.Deserialize(reader);
        }

        if (map != null)
        {
            map.mapName = Path.GetFileNameWithoutExtension(filename);

            foreach (var item in map.tilesets)
            {
                item.map = map;
            }


            // The lists are cleared first so that refilling them does not duplicate entries.
            map.groups.Clear();
            map.layers.Clear();
            map.objectGroups.Clear();
            loopElements(map, map.newAsGroup());

            //fill layer Id
            foreach (TMX.Layer item in map.layers)
            {
                item.map = map;
                // uint.Parse's default style allows surrounding whitespace, so newlines between
                // the comma-separated ids still parse.
                string[] ids = item.data.text.Split(',');
                item.data.ids = new uint[ids.Length];
                for (int a = 0; a < ids.Length; a++)
                {
                    item.data.ids[a] = uint.Parse(ids[a]);
                }

                item.data.text = null;
            }

            //fill objects size
            foreach (TMX.ObjectGroup item in map.objectGroups)
            {
                item.map = map;
                if (item.objects == null)
                    continue;

                foreach (var obj in item.objects)
                {
                    obj.objGroup = item;

                    // At 32 pixels per unit, y 96 becomes -3. Width and height stay positive.
                    obj.x /= PPU;
                    obj.y /= -PPU;
                    obj.width /= PPU;
                    obj.height /= PPU;

                    // Example: gid 0x80000005 gives flipX true, flipY false and gid 5.
                    obj.flipX = (obj.gid & 0x80000000) != 0;
                    obj.flipY = (obj.gid & 1 << 30) != 0;
                    obj.gid &= ~(0x80000000 | 1u << 30);

                    var poly = obj.getPolygon();
                    if (poly != null)
                    {
                        // Points like "0,0 32,0 32,32" become (0,0), (1,0) and (1,-1), parsed with
                        // the invariant culture.
                        var pairs = poly.points.Split(' ');

                        poly.values = new Vector2[pairs.Length];
                        for (int a = 0; a < pairs.Length; a++)
                        {
                            var xy = pairs[a].Split(',');
                            poly.values[a] = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture) / PPU, float.Parse(xy[1], CultureInfo.InvariantCulture) / -PPU);
                        }

                        // Only the raw text is dropped here. type stays set, so isNull still
                        // reports false.
                        poly.points = null;
                    }
                }
            }
        }

        return map;
    }
}
