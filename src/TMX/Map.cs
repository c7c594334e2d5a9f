/*
 * Object model that XmlSerializer reads a tile map into: a Map root with tilesets and a mixed list
 * of group, layer and objectgroup elements that can nest through Group. Properties is the base for
 * elements and objects and gives typed lookups of named property entries. Several fields carry no
 * XML mapping and are filled after reading by the loader: the map name, back-references, flattened
 * lists, parsed tile ids, flip flags and polygon points.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace TMX
{
    [Serializable]
    [XmlRoot("map")]
    public class Map
    {
        /// <summary>
        /// This field has no Xml attribute, so reading leaves it unset; the loader fills it from
        /// the file name.
        /// </summary>
        public string mapName;
        [XmlAttribute] public string version;
        [XmlAttribute] public string orientation;
        [XmlAttribute] public string renderorder;
        [XmlAttribute] public int width;
        [XmlAttribute] public int height;
        [XmlAttribute] public int tilewidth;
        [XmlAttribute] public int tileheight;
        [XmlAttribute] public string backgroundcolor;
        [XmlAttribute] public int nextobjectid;
        [XmlElement("tileset")] public Tileset[] tilesets;

        /// <summary>
        /// Each XmlElement maps a tag to its subclass, so one array keeps the children of all three
        /// kinds in document order.
        /// </summary>
        [XmlElement("group", typeof(Group))]
        [XmlElement("layer", typeof(Layer))]
        [XmlElement("objectgroup", typeof(ObjectGroup))]
        public Element[] elements;

        /// <summary>
        /// These are flattened views of the element tree. The loader clears and refills them after
        /// reading.
        /// </summary>
        [Header("Details")] public List<Group> groups = new List<Group>();
        public List<Layer> layers = new List<Layer>();
        public List<ObjectGroup> objectGroups = new List<ObjectGroup>();

        /// <summary>
        /// Wraps the root elements in a parentless Group named after the map, so the root can be
        /// walked by the same recursion as nested groups.
        /// </summary>
        public Group newAsGroup()
        {
            return new Group() {name = mapName, elements = elements, parent = null};
        }
    }

    [Serializable]
    public class Tileset
    {
        /// <summary>
        /// Back-reference set by the loader. NonSerialized keeps Unity's serializer from following
        /// the cycle back to the map.
        /// </summary>
        [NonSerialized, HideInInspector] public Map map;
        [XmlAttribute] public int firstgid;
        [XmlAttribute] public string name;
        [XmlAttribute] public int tilewidth;
        [XmlAttribute] public int tileheight;
        [XmlAttribute] public int tilecount;
        [XmlAttribute] public int columns;
        [XmlAttribute] public string source;

        [XmlElement("image")] public Image image;

        [XmlArray("terraintypes")]
        [XmlArrayItem("terrain")]
        public Terrain[] terrainTypes;

        [XmlElement("tile")] public Tile[] tiles;

        public object obj;

        /// <summary>
        /// The embedded image source is used first, then the tileset's own source attribute.
        /// Neither present gives an empty string, so the result is never null.
        /// </summary>
        public string getSource()
        {
            if (image != null && image.source != null)
                return image.source;
            if (source != null)
                return source;
            return string.Empty;
        }
    }

    [Serializable]
    public class Image
    {
        [XmlAttribute] public string source;
        [XmlAttribute] public int width;
        [XmlAttribute] public int height;
    }

    [Serializable]
    public class Terrain
    {
        [XmlAttribute] public string name;
        [XmlAttribute] public int tile;
    }

    [Serializable]
    public class Tile
    {
        [XmlAttribute] public int id;
        [XmlAttribute] public string terrain;

        /// <summary>
        /// The commas are stripped and the digits are parsed as one number, e.g. "1,2,3,4" becomes
        /// 1234. A null or non-numeric terrain throws.
        /// </summary>
        public int terrainId => int.Parse(terrain.Replace(",", string.Empty));
    }

    [Serializable]
    public class Property
    {
        [XmlAttribute] public string name;
        [XmlAttribute] public string value;
        [XmlText] public string text;
    }

    [Serializable]
    public class Properties
    {
        [XmlArray("properties")]
        [XmlArrayItem("property")]
        public Property[] properties;


        /// <summary>
        /// Linear search for the first entry whose name matches exactly, case-sensitive. When the
        /// key is missing or there are no properties, value is def and the result is false.
        /// </summary>
        public bool tryString(string key, out string value, string def = "")
        {
            value = def;
            if (properties == null)
                return false;
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].name.Equals(key))
                {
                    value = properties[i].value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same lookup as tryString, but it returns the element's text content instead of its value
        /// attribute.
        /// </summary>
        public bool tryText(string key, out string value, string def = "")
        {
            value = def;
            if (properties == null)
                return false;
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].name.Equals(key))
                {
                    value = properties[i].text;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses with the invariant culture, so "2.5" reads as 2.5 on any locale. A missing key or
        /// an unparsable value such as "abc" leaves def and returns false.
        /// </summary>
        public bool tryFloat(string key, out float value, float def = 0f)
        {
            value = def;
            var temp = def.ToString();
            if (tryString(key, out temp, temp))
            {
                if (float.TryParse(temp, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                    return true;
                value = def;
            }

            return false;
        }

        public bool tryInt(string key, out int value, int def = 0)
        {
            value = def;
            var temp = def.ToString();
            if (tryString(key, out temp, temp))
            {
                // Unlike tryFloat, this parse uses the current culture.
                if (int.TryParse(temp, out value))
                    return true;
                value = def;
            }

            return false;
        }

        public bool tryBool(string key, out bool value, bool def = false)
        {
            value = def;
            var temp = def.ToString();
            if (tryString(key, out temp, temp))
            {
                // bool.TryParse ignores case, so "True" and "false" both parse.
                if (bool.TryParse(temp, out value))
                    return true;
                value = def;
            }

            return false;
        }

        /// <summary>
        /// Matches enum member names against the trimmed value, ignoring case, so " North " finds
        /// North. Numeric strings do not match, and a failed match leaves def.
        /// </summary>
        public bool tryEnum<T>(string key, out T value, T def) where T : struct, IConvertible
        {
            value = def;
            var temp = def.ToString();
            if (tryString(key, out temp, temp))
            {
                foreach (T item in Enum.GetValues(typeof(T)))
                {
                    if (item.ToString().ToLower().Equals(temp.Trim().ToLower()))
                    {
                        value = item;
                        return true;
                    }
                }

                value = def;
                return false;
            }

            return false;
        }
    }

    [Serializable]
    public class Element : Properties
    {
        [NonSerialized, HideInInspector]
        public Element parent;

        [XmlAttribute] public string name;
        /// <summary>
        /// These are read in pixels. loopElements converts them in place to units and negates y.
        /// </summary>
        [XmlAttribute] public float offsetx;
        [XmlAttribute] public float offsety;
        /// <summary>
        /// If the attribute is absent this stays 0, as the field has no initializer.
        /// </summary>
        [XmlAttribute] public float opacity;
    }

    [Serializable]
    public class Group : Element
    {
        [XmlElement("group", typeof(Group))]
        [XmlElement("layer", typeof(Layer))]
        [XmlElement("objectgroup", typeof(ObjectGroup))]
        public Element[] elements;
    }

    [Serializable]
    public class Layer : Element
    {
        [NonSerialized, HideInInspector] public Map map;

        [XmlAttribute] public int width;
        [XmlAttribute] public int height;

        [XmlElement("data")] public Data data;

        /// <summary>
        /// Cells are stored row-major, so with width 10 the cell (3,2) is index 23. Any coordinate
        /// outside the layer returns 0 instead of throwing.
        /// </summary>
        public uint getId(int x, int y)
        {
            if (x < 0 || y < 0)
                return 0;
            if (x >= width || y >= height)
                return 0;
            return data.ids[x + y * width];
        }
    }

    [Serializable]
    public class Data
    {
        [XmlAttribute] public string encoding;
        /// <summary>
        /// Holds the raw comma-separated ids. The loader parses them into ids and then sets this to
        /// null; encoding is not checked.
        /// </summary>
        [XmlText, HideInInspector] public string text;

        public uint[] ids;
    }

    [Serializable]
    public class ObjectGroup : Element
    {
        [NonSerialized, HideInInspector] public Map map;

        [XmlElement("object")] public Object[] objects;
    }

    [Serializable]
    public class Object : Properties
    {
        [NonSerialized, HideInInspector] public ObjectGroup objGroup;

        [XmlAttribute] public string name;
        [XmlAttribute] public string type;
        [XmlAttribute] public int id;
        /// <summary>
        /// The top two bits are flip flags. The loader copies bit 31 to flipX and bit 30 to flipY,
        /// then clears both bits here.
        /// </summary>
        [XmlAttribute] public uint gid;

        [XmlAttribute] public float x;
        [XmlAttribute] public float y;
        [XmlAttribute] public float width;
        [XmlAttribute] public float height;
        [XmlAttribute] public float rotation;

        public bool flipX;

        public bool flipY;
        public Sprite tile;

        [XmlElement("polygon")] public Polygon polygon;
        [XmlElement("polyline")] public Polygon polyline;

        /// <summary>
        /// Example: id 7 gives 70.
        /// </summary>
        public uint unicId => (uint) (id * 10);

        public Vector3 pos => new Vector3(x, y, 0);
        /// <summary>
        /// Shifts the position by the size on each flipped axis, e.g. x 2, width 1 and flipX give
        /// 3.
        /// </summary>
        public Vector3 pos2 => new Vector3(x + (flipX ? width : 0), y + (flipY ? height : 0), 0);
        /// <summary>
        /// Dividing by 0.5 doubles the size, so a 1-unit width gives scale 2.
        /// </summary>
        public Vector3 scale => new Vector3(width / 0.5f, height / 0.5f, 1);
        /// <summary>
        /// The rotation is negated on Z, so 90 becomes -90.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(0, 0, -rotation);


        /// <summary>
        /// A polygon takes precedence over a polyline. The chosen one gets its type stamped so
        /// callers can tell them apart, and null means the object has neither.
        /// </summary>
        public Polygon getPolygon()
        {
            if (polygon != null && !polygon.isNull())
            {
                polygon.type = "polygon";
                return polygon;
            }

            if (polyline != null && !polyline.isNull())
            {
                polyline.type = "polyline";
                return polyline;
            }

            return null;
        }
    }

    [Serializable]
    public class Polygon
    {
        [XmlAttribute, HideInInspector] public string points;
        [HideInInspector] public string type;
        public Vector2[] values;

        /// <summary>
        /// Only true when both strings are empty. Once getPolygon has set type, this stays false
        /// even after the loader clears points, so later getPolygon calls still return the shape.
        /// </summary>
        public bool isNull()
        {
            if (string.IsNullOrEmpty(points) && string.IsNullOrEmpty(type))
                return true;
            return false;
        }
    }
}
