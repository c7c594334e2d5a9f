/*
 * Builds a scene from a TMX map: loadInGame loads it, derives mapId, sizes four border strips,
 * binds tilesets to sprite tables, then walks the element tree depth first. Each group, layer and
 * object is handed to InstanceTable, which tries its handlers and falls back to the static helpers
 * here. getSprite and getTile turn a global tile id into a sprite or tile by firstgid. The static
 * singleton must be set before building, because newTilemap reads it.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Collections.Generic;

public class InstanceManager : MonoBehaviour
{
	public static InstanceManager singleton;
	[Header("Instance Manager")]
	public string mapId;
	public NpcBuy statueSave;
	public InstanceTile player;
	public InstanceMap instanceMap;
	public TilesetData tilesetTable;
	public InstanceTable instanceTable;
	public BG bg;
	private TMX.Map map;
	public static float PPU = 32f;
	TMX_MapLoader _mapLoader;
	public List<Component> lManagers = new List<Component>();

	/// <summary>
	/// Fetched from this GameObject on first use, then cached.
	/// </summary>
	public TMX_MapLoader mapLoader
	{
		get
		{
			if (_mapLoader == null)
			{
				_mapLoader = GetComponent<TMX_MapLoader>();
			}
			return _mapLoader;
		}
	}

	void Start()
	{
		singleton = this;
		lManagers.ForEach((o) => (o as ITmxManager).onStart(this));
		SavePoint.init(mapId);
	}

	List<UnityEngine.Object> lUndo = new List<UnityEngine.Object>();//para que os managers não sejam destruídos ao trocar de mapa
	public void addUndo(UnityEngine.Object obj)
	{
		lUndo.Add(obj);
	}

	public void loadInGame(string mapName)
	{
		singleton = this;
		map = mapLoader.loadMap(mapName);
		setMapId();
		setBG();
		instantiateMap();
		SavePoint.init(mapId);
	}

	void setMapId()
	{
		// A map named cave of 40 by 30 tiles gives "cave:40x30".
		mapId = map.mapName + ":" + map.width + "x" + map.height;
	}

	void setBG()
	{
		// Tiles are half a unit wide, so a 40 by 30 map gives w 20 and h 15. The top strip then
		// sits at (10, 12.5) scaled 120 by 50, and the left strip at (-12.5, -7.5) scaled 50 by
		// 115.
		float w = map.width / 2f;
		float h = map.height / 2f;
		bg.setRect(bg.top, w / 2, 12.5f, w + 100, 50);
		bg.setRect(bg.bot, w / 2, -h - 12.5f, w + 100, 50);
		bg.setRect(bg.left, -12.5f, -h / 2, 50, h + 100);
		bg.setRect(bg.right, w + 12.5f, -h / 2, 50, h + 100);
	}

	/// <summary>
	/// One TileData and one position are reused for every tile, so anything a handler keeps from
	/// tData is overwritten by the next tile.
	/// </summary>
	TileData tData = new TileData();
	Vector3 pos = Vector3.zero;
	void loopElements(TMX.Group group, Transform parent)
	{
		foreach (TMX.Element element in group.elements)
		{
			// Elements named "null" are skipped along with their whole subtree.
			if (element.name.Equals("null"))
				continue;
			if (element is TMX.Group)
			{
				Transform newParent = instanceTable.instantiateGroup(this, parent, element as TMX.Group);
				element.parent = group;
				loopElements(element as TMX.Group, newParent);
			}
			else if (element is TMX.Layer)
			{
				newLayer(element as TMX.Layer, parent);
			}
			else if (element is TMX.ObjectGroup)
			{
				newObjectGroups(element as TMX.ObjectGroup, parent);
			}
		}
	}

	void newLayer(TMX.Layer layer, Transform parent)
	{
		Tilemap tilemap = instanceTable.instantiateTilemap(this, parent, layer);

		// Rows run top to bottom and each cell is half a unit, so cell (3, 4) lands at (1.5, -2.5)
		// relative to the tilemap. Id 0 is an empty cell.
		for (int y = 0; y < layer.height; y++)
			for (int x = 0; x < layer.width; x++)
			{
				tData.id = layer.getId(x, y);//Tile
				if (tData.id == 0)
					continue;

				pos.Set(x / 2f, (-y - 1) / 2f, 0);
				tData.i = x;
				tData.j = y;
				tData.layer = layer;
				tData.parent = tilemap.transform;
				tData.tilemap = tilemap;
				tData.pos = pos + tilemap.transform.position;
				tData.sprite = getSprite(tData.id);
				tData.tile = getTile(tData.id);
				instanceTable.instantiateTile(this, tData);
			}
	}

	void newObjectGroups(TMX.ObjectGroup oGroup, Transform parent)
	{
		Transform groupObj = newObj(oGroup.name, parent);
		groupObj.localPosition = new Vector3(oGroup.offsetx, oGroup.offsety);

		if (oGroup.objects == null)
			return;

		foreach (TMX.Object oData in oGroup.objects)
		{
			if (oData.type == "null")
				continue;

			// A gid of 0 is a plain shape, built by the object handlers or as a collider. Any
			// other gid is a tile object, which needs its sprite looked up first.
			if (oData.gid == 0)
			{
				instanceTable.instantiateObject(this, groupObj, oData);
			}
			else
			{
				oData.tile = getSprite(oData.gid);
				instanceTable.instantiateTileObject(this, groupObj, oData);
			}
		}
	}

	void instantiateMap()
	{
		statueSave = null;

		foreach (TMX.Tileset tileset in map.tilesets)
			foreach (TilesetSprite tilesetSprite in tilesetTable.tilesets)
			{
				// Each map tileset gets the first table entry whose source matches the end of its
				// own source path.
				if (tileset.getSource().EndsWith(tilesetSprite.source))
				{
					tileset.obj = tilesetSprite;
					break;
				}
			}

		// Old instances and registrations are cleared first, then onTmxInitMap runs, then the
		// build, then the deferred ITmxInstanced callbacks, and finally onTmxFinishMap.
		instanceMap.clear();
		instanceTable.clear();
		instanceTable.onTmxInitMap_call(this);

		loopElements(map.newAsGroup(), instanceMap.transform);

		instanceTable.onTmxInstanced_call(this);
		instanceTable.onTmxFinishMap_call(this);
	}

	/// <summary>
	/// Checks firstgid from tileset 2 down to tileset 0. With firstgids 1, 101 and 201, id 150
	/// gives sprite 49 of tileset 1. Id 0 returns null.
	/// </summary>
	public Sprite getSprite(uint id)
	{
		var tilesets = map.tilesets;
		if (id <= 0)
			return null;
		else if (id >= tilesets[2].firstgid)
			return (tilesets[2].obj as TilesetSprite).sprites[id - tilesets[2].firstgid];
		else if (id >= tilesets[1].firstgid)
			return (tilesets[1].obj as TilesetSprite).sprites[id - tilesets[1].firstgid];
		else
			return (tilesets[0].obj as TilesetSprite).sprites[id - tilesets[0].firstgid];
	}
	public Tile getTile(uint id)
	{
		var tilesets = map.tilesets;
		if (id <= 0)
			return null;
		else if (id >= tilesets[2].firstgid)
			return (tilesets[2].obj as TilesetSprite).tiles[id - tilesets[2].firstgid];
		else if (id >= tilesets[1].firstgid)
			return (tilesets[1].obj as TilesetSprite).tiles[id - tilesets[1].firstgid];
		else
			return (tilesets[0].obj as TilesetSprite).tiles[id - tilesets[0].firstgid];
	}

	

	public static Transform newObj(string name, Transform parent)
	{
		Transform obj = new GameObject(name).transform;
		obj.parent = parent;
		return obj;
	}

	public static T newPrefab<T>(T pref, Transform parent) where T : Component
	{
		return Instantiate(pref, parent);
	}

	/// <summary>
	/// The prefab is picked by name prefix: block, water, or else the default. A bg prefix only
	/// changes the sorting layer, so a layer named bgWater uses the default prefab.
	/// </summary>
	public static Tilemap newTilemap(string name, Transform parent)
	{
		Tilemap newObj;
		if (name.StartsWith("block"))
		{
			newObj = Instantiate(singleton.instanceTable.prefTilemapBlock, parent);
		}
		else if(name.StartsWith("water"))
		{
			newObj = Instantiate(singleton.instanceTable.prefTilemapWater, parent);
		}
		else
		{
			newObj = Instantiate(singleton.instanceTable.prefTilemap, parent);
		}
		
		if (name.StartsWith("bg"))
		{
			newObj.GetComponent<TilemapRenderer>().sortingLayerName = "bg";
		}

		newObj.name = name;
		return newObj;
	}

	[System.Serializable]
	public class BG
	{
		public Transform top;
		public Transform bot;
		public Transform left;
		public Transform right;
		public void setRect(Transform obj, float x, float y, float w, float h)
		{
			obj.position = new Vector3(x, y);
			obj.localScale = new Vector3(w, h, 1);
		}
	}

	/// <summary>
	/// Groups sit at z 0. Other elements take zLayer, which then drops by 0.02, so successive
	/// layers get 0, -0.02 and -0.04. Layers read a layer property for the sorting layer, and a
	/// shader property of water or lava for the material.
	/// </summary>
	public static void initializeElement(InstanceManager manager, Component element, TMX.Element eData)
	{
		element.name = eData.name;
		element.transform.localPosition = new Vector3(eData.offsetx, eData.offsety, eData is TMX.Group ? 0 : InstanceTable.zLayer);
		if (!(eData is TMX.Group))
			InstanceTable.zLayer -= 0.02f;


		if (eData is TMX.Layer)
		{
			TilemapRenderer renderer = element.GetComponent<TilemapRenderer>();
			string layer = renderer.sortingLayerName;
			eData.tryString("layer", out layer, layer);
			renderer.sortingLayerName = layer;

			string shader = string.Empty;
			eData.tryString("shader", out shader, shader);
			if (shader.Equals("water"))
				renderer.sharedMaterial = ShaderSetManager.WaterAO;
			else if (shader.Equals("lava"))
				renderer.sharedMaterial = ShaderSetManager.LavaAO;
		}
	}

	/// <summary>
	/// Moves the transform to the box centre: x 2, y -1, width 4, height 2 gives (4, -2).
	/// </summary>
	public static void initializeCollider(Collider2D col, TMX.Object oData)
	{
		if (oData.width > 0 && oData.height > 0)
		{
			col.transform.localPosition = new Vector3(
				oData.x + oData.width / 2,
				oData.y - oData.height / 2,
				0);
			(col as BoxCollider2D).size = new Vector2(oData.width, oData.height);
		}
	}
}
