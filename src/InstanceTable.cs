/*
 * Passes TMX elements through lists of handler components. For each object, tile object, group,
 * layer or tile, the first handler that accepts it builds the instance; otherwise a default prefab
 * or collider is made. Instances built by handlers are scanned for ITmxInstanced and
 * ITmxLateInstanced components, which are called once the whole map exists. zLayer is static, so
 * every table shares it, and clear resets it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Tilemaps;

[CreateAssetMenu]
public class InstanceTable : ScriptableObject
{
	public static float zLayer = 0;

	public SpriteRenderer prefTile;
	public Tilemap prefTilemap;
	public Tilemap prefTilemapBlock;
	public Tilemap prefTilemapWater;
	public SpriteRenderer prefTileObject;
	public BoxCollider2D prefBox;
	public PolygonCollider2D prefPoly;
	[Header("Instances")]
	public MonoBehaviour[] onManagers;
	public MonoBehaviour[] onElements;
	public MonoBehaviour[] onObjects;
	public MonoBehaviour[] onTileObjects;
	public MonoBehaviour[] onTiles;

	/// <summary>
	/// Keyed by component, with the element's properties as value (null for tiles). Dictionary.Add
	/// throws if the same component is registered twice in one map.
	/// </summary>
	Dictionary<ITmxInstanced, TMX.Properties> onTmxInstanced = new Dictionary<ITmxInstanced, TMX.Properties>();
	Dictionary<ITmxLateInstanced, TMX.Properties> onTmxLateInstanced = new Dictionary<ITmxLateInstanced, TMX.Properties>();

	public void clear()
	{
		zLayer = 0;
		onTmxInstanced.Clear();
		onTmxLateInstanced.Clear();
	}

	public Component instantiateObject(InstanceManager manager, Transform parent, TMX.Object oData)
	{
		// The first handler that returns true wins and its result is registered. Entries that are
		// not ItmxObject only log a warning.
		for (int a = 0; a < onObjects.Length; a++)
		{
			if (onObjects[a] is ItmxObject)
			{
				Component ret;
				if ((onObjects[a] as ItmxObject).onTmxObject(manager, parent, oData, out ret))
				{
					addInstantiated(ret, oData);
					return ret;
				}
			}
			else
			{
				Debug.LogWarning("* '" + onObjects[a].name + "' não é do tipo ITmxObject!");
			}
		}
		// Fallback colliders are not registered for instancing callbacks.
		return InstanceTable.instantiateCollider(parent, oData, prefBox, prefPoly);
	}

	public Component instantiateTileObject(InstanceManager manager, Transform parent, TMX.Object oData)
	{
		for (int a = 0; a < onTileObjects.Length; a++)
		{
			if (onTileObjects[a] is ItmxObject)
			{
				Component ret;
				if ((onTileObjects[a] as ItmxObject).onTmxObject(manager, parent, oData, out ret))
				{
					addInstantiated(ret, oData);
					return ret;
				}
			}
			else
			{
				Debug.LogWarning("* '" + onTileObjects[a].name + "' não é do tipo ITmxObject!");
			}
		}

		// The default tile object is a sprite at pos2 offset by the parent's world position, with
		// the object's scale, rotation and flips.
		SpriteRenderer newObj = Instantiate(prefTileObject, oData.pos2 + parent.position, Quaternion.identity, parent);
		newObj.transform.localScale = oData.scale;
		newObj.transform.Rotate(oData.eulerAngles);
		newObj.name = string.IsNullOrEmpty(oData.name) ? "tile" : oData.name;
		newObj.flipX = oData.flipX;
		newObj.flipY = oData.flipY;
		newObj.sprite = oData.tile;
		return newObj;
	}

	public static Collider2D instantiateCollider(Transform parent, TMX.Object oData, BoxCollider2D prefBox, PolygonCollider2D prefPoly)
	{
		// Boxes need positive width and height and are centred: x 2, y -1, width 4, height 2 under
		// a parent at the origin gives (4, -2). A polygon sits at the object origin. The name is
		// the type, or box or poly, plus the id, e.g. "box (7)". Anything else returns null.
		if (oData.width > 0 && oData.height > 0)
		{
			Vector3 pos = new Vector3(oData.x + parent.position.x + oData.width / 2, oData.y + parent.position.y - oData.height / 2, parent.position.z);
			var col = Instantiate(prefBox, pos, Quaternion.identity, parent);
			string type = string.IsNullOrEmpty(oData.type) ? "box" : oData.type;
			col.name = type + " (" + oData.id + ")";
			col.size = new Vector2(oData.width, oData.height);
			return col;
		}
		else if (oData.polygon != null)
		{
			var col = Instantiate(prefPoly, new Vector3(oData.x + parent.position.x, oData.y + parent.position.y, parent.position.z), Quaternion.identity, parent);
			string type = string.IsNullOrEmpty(oData.type) ? "poly" : oData.type;
			col.name = type + " (" + oData.id + ")";
			col.points = oData.polygon.values;
			return col;
		}
		return null;
	}

	public class TCompElement
	{
		public Component comp;
		public TMX.Element elem;
	}

	public void onTmxInitMap_call(InstanceManager manager)
	{
		for (int a = 0; a < onManagers.Length; a++)
		{
			if (onManagers[a] is ITmxManager)
			{
				(onManagers[a] as ITmxManager).onTmxInitMap(manager);
			}
			else
			{
				Debug.LogWarning("* '" + onManagers[a].name + "' não é do tipo ITmxManager!");
			}
		}
	}

	public void onTmxFinishMap_call(InstanceManager manager)
	{
		for (int a = 0; a < onManagers.Length; a++)
		{
			if (onManagers[a] is ITmxManager)
			{
				(onManagers[a] as ITmxManager).onTmxFinishMap(manager);
			}
			else
			{
				Debug.LogWarning("* '" + onManagers[a].name + "' não é do tipo ITmxManager!");
			}
		}
	}

	public Transform instantiateGroup(InstanceManager manager, Transform parent, TMX.Group gData)
	{
		Transform ret = null;
		for (int a = 0; a < onElements.Length; a++)
		{
			// onElements serves both groups and tilemaps, so entries implementing only ItmxTilemap
			// are passed over without a warning. A non-null transform ends the search.
			if (onElements[a] is ItmxGroup)
			{
				ret = (onElements[a] as ItmxGroup).onTmxGroup(manager, parent, gData);
				if (ret != null)
				{
					addInstantiated(ret, gData);
					return ret;
				}
			}
			else if (!(onElements[a] is ItmxTilemap))
			{
				Debug.LogWarning("* '" + onElements[a].name + "' não é do tipo ItmxGroup!");
			}
		}

		ret = InstanceManager.newObj(gData.name, parent);
		InstanceManager.initializeElement(manager, ret, gData);
		return ret;
	}

	public Tilemap instantiateTilemap(InstanceManager manager, Transform parent, TMX.Layer lData)
	{
		Tilemap ret = null;
		for (int a = 0; a < onElements.Length; a++)
		{
			if (onElements[a] is ItmxTilemap)
			{
				ret = (onElements[a] as ItmxTilemap).onTmxTilemap(manager, parent, lData);
				if (ret != null)
				{
					addInstantiated(ret, lData);
					return ret;
				}
			}
			else if (!(onElements[a] is ItmxGroup))
			{
				Debug.LogWarning("* '" + onElements[a].name + "' não é do tipo ItmxTilemap!");
			}
		}

		ret = InstanceManager.newTilemap(lData.name, parent);
		InstanceManager.initializeElement(manager, ret, lData);
		return ret;
	}

	public void instantiateTile(InstanceManager manager, TileData tData)
	{
		// A tile whose sprite is the player's marker sprite is not placed. Instead the player is
		// moved there plus its offset, or to the save statue when statueSave matches
		// SavePoint.statueId.
		if (manager.player.tile == tData.sprite)
		{
			if (manager.statueSave != null && manager.statueSave.unicId == SavePoint.statueId)
				(manager.player.GetComponent(typeof(IInstanceMove)) as IInstanceMove).instanceMove(manager.statueSave.pos.position);
			else
				(manager.player.GetComponent(typeof(IInstanceMove)) as IInstanceMove).instanceMove(tData.pos + manager.player.offset);
			return;
		}

		for (int a = 0; a < onTiles.Length; a++)
		{
			if (onTiles[a] is ITmxTile)
			{
				Component ret;
				if ((onTiles[a] as ITmxTile).onTmxTile(manager, tData, out ret))
				{
					addInstantiated(ret, null);
					return;
				}
			}
			else
			{
				Debug.LogWarning("* '" + onTiles[a].name + "' não é do tipo ITmxTile!");
			}
		}

		// By default the tile is set at column i and row -j-1, so map row 0 becomes tilemap row
		// -1.
		tData.tilemap.SetTile(new Vector3Int(tData.i, -tData.j - 1, 0), tData.tile);
	}

	public void onTmxInstanced_call(InstanceManager manager)
	{
		// Every ITmxInstanced runs before any ITmxLateInstanced, so late callbacks run only after
		// all the earlier ones have finished.
		foreach (var item in onTmxInstanced)
			item.Key.onTmxInstanced(manager, item.Value);
		foreach (var item in onTmxLateInstanced)
			item.Key.onTmxLateInstanced(manager, item.Value);
	}

	private void addInstantiated(Component comp, TMX.Properties prop)
	{
		// A handler may report success with a null component; in that case nothing is registered.
		if (comp == null)
			return;

		foreach (var item in comp.GetComponents(typeof(ITmxInstanced)))
			onTmxInstanced.Add(item as ITmxInstanced, prop);
		foreach (var item in comp.GetComponents(typeof(ITmxLateInstanced)))
			onTmxLateInstanced.Add(item as ITmxLateInstanced, prop);
	}
}
