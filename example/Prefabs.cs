/*
 * Builds every asset and prefab object the scenes reference, once per process and entirely in
 * code. Sprites, clips and materials are made on first request and cached by name, so the same
 * name always returns the same object. build() guards the work and wraps buildAll in
 * Host.buildingPrefabs. buildAll fills the public static fields in a fixed order, because later
 * prefabs read fields set earlier: the lava element reads particles, and slimeJump reads splash.
 * Small helpers (obj, with, render, box, check, handler) put each prefab together, and reflection
 * fills the "tile" and "offset" fields and the Colliders check fields by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The editor's part: the assets and prefabs the scenes use, built once in code with blank sprites,
/// silent clips and plain materials. Each prefab holds just what its scripts look up.
/// </summary>
public static class Prefabs
{
	/// <summary>Blocks stand on Default, as InstanceMove and InstanceImpact expect; other objects on their own layer.</summary>
	public const int solid = 0, water = 4, enemy = 9, objects = 10;
	/// <summary>
	/// Bitmask with only the solid layer's bit, 1 &lt;&lt; 0 = 1. It is used by the enemies'
	/// ground, hole and wall checks and as Cocoon's solidLayer.
	/// </summary>
	public const int solidMask = 1 << solid;

	/// <summary>
	/// All of these are set by buildAll and stay null until build() runs; table also serves as the
	/// already-built flag.
	/// </summary>
	public static TilesetData tilesets;
	public static InstanceTable table;
	public static AssetsTable assets;
	public static PlayerTable playerTable;
	public static SpriteAnim splash;
	public static SetHit arrow;
	public static LineParticles particles;
	public static ButtonLevel buttonLevel;
	public static Light torchLight;

	/// <summary>
	/// Each name maps to one object for the life of the process, so a tile, a renderer and a
	/// SpriteAnim asking for the same name share one Sprite.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

	/// <summary>
	/// One row of sprite names per tileset, in the same order as sources: row i pairs with
	/// sources[i] in buildAll, and each name yields both a Sprite and a Tile.
	/// </summary>
	static readonly string[][] tilesetSprites =
	{
		new[] { "ground", "platform", "water", "lava", "stone", "decor", "hide", "glow" },
		new[] { "coin", "key", "cap", "heart", "iceOrb", "box", "boxExplosive", "boxTreasure", "bat", "slimeStep", "slimeJump",
			"cocoon", "mushroom", "torch", "player", "statueSave", "statueLife", "door", "doorLocked", "movePlatform", "spin",
			"butterfly", "mermaid" },
		new[] { "plant", "rock" }
	};
	static readonly string[] sources = { "terrain.png", "objects.png", "decor.png" };

	/// <summary>
	/// On a miss this creates a 16×16 texture named after the sprite, pivoted at its centre at 32
	/// pixels per unit, so every sprite spans 16 / 32 = 0.5 world units.
	/// </summary>
	public static Sprite sprite(string name)
	{
		if (!sprites.TryGetValue(name, out Sprite s))
			sprites[name] = s = Sprite.Create(new Texture2D(16, 16) { name = name }, new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f), 32);
		return s;
	}

	public static AudioClip clip(string name)
	{
		// On a miss this creates a mono, non-streamed clip of 44100 samples at 44100 Hz, that is
		// one second long.
		if (!clips.TryGetValue(name, out AudioClip c)) clips[name] = c = AudioClip.Create(name, 44100, 1, 44100, false);
		return c;
	}

	public static Material material(string name)
	{
		// Shader.Find resolves the name among loaded shaders; each material is made once and
		// shared by every renderer that asks for that name.
		if (!materials.TryGetValue(name, out Material m)) materials[name] = m = new Material(Shader.Find(name));
		return m;
	}

	// ---- building blocks ----

	public static GameObject obj(string name, Transform parent = null, float x = 0, float y = 0, int layer = objects, string tag = "Untagged")
	{
		// SetParent with worldPositionStays false keeps the local transform, so x and y are
		// relative to the parent, or world coordinates when there is no parent.
		var g = new GameObject(name) { layer = layer, tag = tag };
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	/// <summary>
	/// Runs set on c and returns c, so a component can be added, configured and assigned in one
	/// expression.
	/// </summary>
	public static T with<T>(T c, Action<T> set) { set(c); return c; }

	public static SpriteRenderer render(GameObject g, string name)
	{
		return with(g.AddComponent<SpriteRenderer>(), r => r.sprite = sprite(name));
	}

	public static BoxCollider2D box(GameObject g, float w, float h, bool trigger)
	{
		return with(g.AddComponent<BoxCollider2D>(), c => { c.size = new Vector2(w, h); c.isTrigger = trigger; });
	}

	public static GameObject inactive(GameObject g) { g.SetActive(false); return g; }

	/// <summary>A check: a trigger circle reporting contacts to callback; queries look in mask.</summary>
	public static Collider2DCheck check(string name, Transform parent, float x, float y, float radius, int mask, Behaviour callback, string tag = "Untagged")
	{
		// The check object always goes on the objects layer; mask only becomes the
		// Collider2DCheck's layerMask, and the circle is always a trigger.
		GameObject g = obj(name, parent, x, y, objects, tag);
		with(g.AddComponent<CircleCollider2D>(), c => { c.radius = radius; c.isTrigger = true; });
		return with(g.AddComponent<Collider2DCheck>(), c => { c.layerMask = mask; c.callback = callback; c.collideTriggers = true; });
	}

	/// <summary>
	/// Makes an object named name with a child "sprite" renderer showing tile, then adds T.
	/// Type.GetField without flags finds only public fields, so "tile" and "offset" are filled only
	/// on types that declare them publicly. This lets one helper serve every Instance type. offset
	/// defaults to (0.25, 0.25).
	/// </summary>
	static T handler<T>(string name, string tile, float ox = 0.25f, float oy = 0.25f) where T : Component
	{
		GameObject g = obj(name);
		if (tile != null) render(obj("sprite", g.transform), tile);
		T c = g.AddComponent<T>();
		var f = typeof(T).GetField("tile");
		if (f != null) f.SetValue(c, sprite(tile));
		var o = typeof(T).GetField("offset");
		if (o != null) o.SetValue(c, new Vector3(ox, oy));
		return c;
	}

	/// <summary>
	/// The collider is optional because block, lava and tilemapHide add and configure their own
	/// TilemapCollider2D.
	/// </summary>
	static Tilemap tilemap(string name, bool collider)
	{
		GameObject g = obj(name);
		Tilemap map = g.AddComponent<Tilemap>();
		g.AddComponent<TilemapRenderer>();
		if (collider) g.AddComponent<TilemapCollider2D>();
		return map;
	}

	/// <summary>
	/// The tile shapes merge through a CompositeCollider2D on a static body into one collider on
	/// the solid layer, tagged "block". The static Rigidbody2D is added first so the composite uses
	/// it.
	/// </summary>
	static Tilemap block(string name)
	{
		Tilemap map = tilemap(name, false);
		map.gameObject.layer = solid;
		map.tag = "block";
		map.gameObject.isStatic = true;
		with(map.gameObject.AddComponent<Rigidbody2D>(), r => r.bodyType = RigidbodyType2D.Static);
		map.gameObject.AddComponent<TilemapCollider2D>().usedByComposite = true;
		map.gameObject.AddComponent<CompositeCollider2D>();
		return map;
	}

	// ---- all prefabs ----

	public static void build()
	{
		// A non-null table means an earlier call already got past buildTable, so later calls
		// return at once. The finally clears Host.buildingPrefabs even when building throws.
		if (table != null) return;
		Host.buildingPrefabs = true;
		try { buildAll(); }
		finally { Host.buildingPrefabs = false; }
	}

	static void buildAll()
	{
		// Three tilesets result, each with one Sprite and one named Tile per sprite name and a
		// zeroed terranIds array of the same length: 8, 23 and 2 entries.
		tilesets = ScriptableObject.CreateInstance<TilesetData>();
		tilesets.tilesets = sources.Select((src, i) => new TilesetSprite
		{
			source = src,
			sprites = tilesetSprites[i].Select(sprite).ToArray(),
			tiles = tilesetSprites[i].Select(n => with(ScriptableObject.CreateInstance<Tile>(), t => { t.sprite = sprite(n); t.name = n; })).ToArray(),
			terranIds = new int[tilesetSprites[i].Length]
		}).ToArray();

		playerTable = with(ScriptableObject.CreateInstance<PlayerTable>(), t =>
		{
			t.jump = clip("jump"); t.jumpWater = clip("jumpWater"); t.hit = clip("hit"); t.heart = clip("heart");
		});
		// A single-frame SpriteAnim. slimeJump takes it as prefSplash, so it must exist before
		// buildTable runs.
		splash = with(obj("splash").AddComponent<SpriteAnim>(), a => { a.sprites = new[] { sprite("water") }; a.gameObject.AddComponent<SpriteRenderer>(); });
		// The arrow is a 0.4 by 0.1 trigger on a body that ignores gravity, dealing 1 damage.
		arrow = with(obj("arrow").AddComponent<SetHit>(), a =>
		{
			box(a.gameObject, 0.4f, 0.1f, true);
			a.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
			a._damage = 1;
		});
		// The lava element built inside buildTable reads this field, so it is set before table.
		particles = obj("particles").AddComponent<ParticleSystem>().gameObject.AddComponent<LineParticles>();
		torchLight = obj("torch light").AddComponent<Light>();
		assets = buildAssets();
		table = buildTable();
		buttonLevel = with(obj("level").AddComponent<ButtonLevel>(), b =>
		{
			b.gameObject.AddComponent<Button>();
			b.image = b.gameObject.AddComponent<Image>();
		});
	}

	/// <summary>
	/// A collectible drop. Its 0.4 trigger box starts disabled, and GetHit forwards hits to the
	/// CoinBounce. Only drops built with bounce get a Rigidbody2D and a water check (water layer,
	/// tagged "water"); the heart drop passes false, so its rigb and water stay unset.
	/// </summary>
	static CoinBounce coinBounce(string name, TCollectItem type, int coins, bool bounce)
	{
		GameObject g = obj(name);
		render(g, name);
		var c = g.AddComponent<CoinBounce>();
		c._type = type;
		c._coins = coins;
		c.col = with(box(g, 0.4f, 0.4f, true), b => b.enabled = false);
		c.objHit = inactive(obj("hit", g.transform));
		g.AddComponent<GetHit>().callback = c;
		if (bounce)
		{
			c.rigb = g.AddComponent<Rigidbody2D>();
			c.water = check("water", g.transform, 0, 0, 0.2f, 1 << water, c, "water");
		}
		return c;
	}

	/// <summary>
	/// Named from the enum value, for example "ice bat". It shows the stone sprite, uses a 0.5
	/// trigger box and passes hits to the IceCube.
	/// </summary>
	static IceCube ice(TEnemie enemie)
	{
		GameObject g = obj("ice " + enemie);
		render(g, "stone");
		box(g, 0.5f, 0.5f, true);
		var c = g.AddComponent<IceCube>();
		c.enemie = enemie;
		g.AddComponent<GetHit>().callback = c;
		return c;
	}

	static AssetsTable buildAssets()
	{
		var a = ScriptableObject.CreateInstance<AssetsTable>();
		a.coin = clip("coin"); a.save = clip("save"); a.buy = clip("buy"); a.bat = clip("bat");
		a.prefCoin = coinBounce("coin drop", TCollectItem.coin, 1, true);
		// Cap and heart drops give 0 coins and set permanentEvent; the coin drop gives 1 coin.
		a.prefCap = with(coinBounce("cap drop", TCollectItem.cap, 0, true), c => c.permanentEvent = true);
		a.prefHeart = with(coinBounce("heart drop", TCollectItem.heart, 0, false), h => h.permanentEvent = true);
		// This calls the box(TypeBox, string) overload rather than the collider helper: a normal
		// box shown with the "box opened" sprite.
		a.prefBox1 = box(TypeBox.normal, "box opened");
		a.prefHit = render(obj("hit"), "glow");
		// The explosion: a child "blast" trigger circle of radius 1 carries a SetHit of type
		// explosion dealing 2 damage, and p.cols lists that single collider. AudioPlay holds two
		// boom clips.
		a.prefPow = with(obj("pow").AddComponent<Pow>(), p =>
		{
			p.glow = render(obj("glow", p.transform), "glow");
			GameObject blast = obj("blast", p.transform);
			with(blast.AddComponent<CircleCollider2D>(), c => { c.radius = 1; c.isTrigger = true; });
			with(blast.AddComponent<SetHit>(), s => { s._tHit = THit.explosion; s._damage = 2; });
			p.cols = new Collider2D[] { blast.GetComponent<Collider2D>() };
			p.gameObject.AddComponent<AudioSource>();
			p.gameObject.AddComponent<AudioPlay>().clip = new[] { clip("boom 1"), clip("boom 2") };
		});
		a.prefSplash = inactive(render(obj("splash"), "water").gameObject);
		a.prefIceBreak = render(obj("ice break"), "stone").gameObject;
		a.prefOrbBreak = render(obj("orb break"), "iceOrb").gameObject;
		a.iceBat = ice(TEnemie.bat); a.iceSlimeStep = ice(TEnemie.slimeStep); a.iceSlimeJump = ice(TEnemie.slimeJump);
		a.iceCocoon = ice(TEnemie.cocoon); a.iceButterfly = ice(TEnemie.butterfly); a.iceSpin = ice(TEnemie.spin);
		// ss eases from 0 to 1. sb overshoots to 1.1 at time 0.7, then settles at 1 by time 1.
		a.curves = new[]
		{
			new WallCurveDef { type = TWallCurve.ss, curve = AnimationCurve.EaseInOut(0, 0, 1, 1) },
			new WallCurveDef { type = TWallCurve.sb, curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.1f), new Keyframe(1, 1)) }
		};
		return a;
	}

	/// <summary>
	/// Boxes have a non-trigger 0.5 box on the solid layer, so they block movement like terrain.
	/// Hits go through GetHit to a Status, and the "hit" child starts inactive.
	/// </summary>
	static InstanceBox box(TypeBox type, string tile)
	{
		InstanceBox b = handler<InstanceBox>(tile, tile, 0.25f, 0.25f);
		b.type = type;
		b.tag = "box";
		b.gameObject.layer = solid;
		box(b.gameObject, 0.5f, 0.5f, false);
		b.hit = inactive(obj("hit", b.transform));
		Status s = b.gameObject.AddComponent<Status>();
		b.gameObject.AddComponent<GetHit>().callback = s;
		return b;
	}

	/// <summary>
	/// A collectible tile with a 0.4 by 0.4 trigger and an inactive "hit" child; only the coin tile
	/// passes 1 coin.
	/// </summary>
	static InstanceItem item(string tile, TCollectItem type, int coins)
	{
		InstanceItem i = handler<InstanceItem>(tile, tile);
		i._type = type;
		i._coins = coins;
		box(i.gameObject, 0.4f, 0.4f, true);
		i.hit = inactive(obj("hit", i.transform));
		return i;
	}

	/// <summary>An enemy: its trigger hurts what it touches, its GetHit takes hits to its Status.</summary>
	static T pawn<T>(GameObject g, int hp) where T : Pawn
	{
		// Order matters here. The sprite child must already exist so that Status.render finds it.
		// The box added here is the object's first Collider2D, which is what Colliders.capsule
		// picks up. hp and maxHp start equal, and the SetHit's owner is the pawn itself.
		g.layer = enemy;
		box(g, 0.4f, 0.4f, true);
		var setHit = g.AddComponent<SetHit>();
		var status = with(g.AddComponent<Status>(), s => { s.hp = s.maxHp = hp; s.render = g.GetComponentInChildren<SpriteRenderer>(); });
		g.AddComponent<GetHit>().callback = status;
		var rb = with(g.AddComponent<Rigidbody2D>(), r => r.gravityScale = 0);
		var cols = with(g.AddComponent<Colliders>(), c => { c.rigb = rb; c.capsule = g.GetComponent<Collider2D>(); });
		var p = with(g.AddComponent<T>(), x => { x.status = status; x.cols = cols; });
		setHit._owner = p;
		return p;
	}

	static void enemyChecks(Pawn p, params string[] names)
	{
		foreach (string n in names)
		{
			bool view = n == "view" || n == "awake";
			Collider2DCheck c = check(p.name + "." + n, p.transform, n == "hole" || n == "wall" ? -0.3f : 0, n == "hole" || n == "jump" ? -0.3f : 0,
				view ? 3 : 0.15f, n == "water" ? 1 << water : solidMask, p, n == "water" ? "water" : "Untagged");
			typeof(Colliders).GetField(n).SetValue(p.cols, c);
		}
	}

	static InstanceEnemie enemyTile(string tile)
	{
		return handler<InstanceEnemie>(tile, tile);
	}

	static InstanceTile tile(string name, float ox = 0.25f, float oy = 0.25f) { return handler<InstanceTile>(name, name, ox, oy); }

	/// <summary>
	/// onTileObjects is filled before onTiles because the torch built there is reused in onTiles,
	/// so both lists hold the same object.
	/// </summary>
	static InstanceTable buildTable()
	{
		var t = ScriptableObject.CreateInstance<InstanceTable>();
		t.prefTilemap = tilemap("tilemap", false);
		t.prefTilemapBlock = block("block");
		t.prefTilemapWater = with(tilemap("water", true), w => { w.gameObject.layer = water; w.tag = "water"; });
		t.prefTileObject = render(obj("tile object"), "decor");
		// Plain box and polygon colliders on the solid layer, untagged.
		t.prefBox = box(obj("box collider", null, 0, 0, solid), 1, 1, false);
		t.prefPoly = obj("poly collider", null, 0, 0, solid).AddComponent<PolygonCollider2D>();

		t.onManagers = new MonoBehaviour[]
		{
			obj("music").AddComponent<MusicManager>(), obj("shaders").AddComponent<ShaderSetManager>(),
			obj("views").AddComponent<RectViewManager>(), obj("scripts").AddComponent<SceneScriptManager>()
		};
		t.onElements = new MonoBehaviour[] { hide(), move(), floatGroup(), glow(), lava(), tilemapHide() };
		t.onObjects = new MonoBehaviour[]
		{
			line(), with(obj("cascade").AddComponent<InstanceCascade>(), c => render(c.gameObject, "water")), iceObject(), impact(),
			ladder(), npc(), parallax(), obj("reference").AddComponent<InstanceReference>(), trigger(), obj("water area").AddComponent<InstanceWater>()
		};
		t.onTileObjects = new MonoBehaviour[] { torch(), spin(), butterfly(), mermaid() };
		t.onTiles = new MonoBehaviour[]
		{
			item("coin", TCollectItem.coin, 1), item("key", TCollectItem.key, 0), item("cap", TCollectItem.cap, 0),
			item("heart", TCollectItem.heart, 0), item("iceOrb", TCollectItem.iceOrb, 0),
			box(TypeBox.normal, "box"), box(TypeBox.explosive, "boxExplosive"), box(TypeBox.treasure, "boxTreasure"),
			bat(), slimeStep(), slimeJump(), cocoon(), mushroom(), t.onTileObjects[0],
			statue(NpcBuy.TBuy.save, "statueSave", 5), statue(NpcBuy.TBuy.life, "statueLife", 3), door(false), door(true), platform()
		};
		return t;
	}

	// ---- tiles ----

	static InstanceEnemie bat()
	{
		// The SpriteAnim goes on the sprite child that enemyTile made (child 0). Of the three
		// checks, view and water are switched off afterwards, leaving awake active. animMov rises
		// linearly from 0.5 to 1.
		InstanceEnemie e = enemyTile("bat");
		Bat b = pawn<Bat>(e.gameObject, 1);
		b.alert = inactive(obj("alert", b.transform));
		b.sAnim = with(e.transform.GetChild(0).gameObject.AddComponent<SpriteAnim>(), a => { a.sprites = new[] { sprite("bat") }; a.loop = true; a.enabled = false; });
		b.setHit = b.GetComponent<SetHit>();
		b.animMov = AnimationCurve.Linear(0, 0.5f, 1, 1);
		enemyChecks(b, "awake", "view", "water");
		inactive(b.cols.view.gameObject);
		inactive(b.cols.water.gameObject);
		return e;
	}

	static InstanceEnemie slimeStep()
	{
		InstanceEnemie e = enemyTile("slimeStep");
		SlimeStep s = pawn<SlimeStep>(e.gameObject, 2);
		s.alert = inactive(obj("alert", s.transform));
		enemyChecks(s, "hole", "view", "water", "wall");
		// Moves the hole check from (-0.3, -0.3), as placed by enemyChecks, down to (-0.3, -0.35).
		s.cols.hole.transform.localPosition = new Vector3(-0.3f, -0.35f);
		return e;
	}

	static InstanceEnemie slimeJump()
	{
		InstanceEnemie e = enemyTile("slimeJump");
		SlimeJump s = pawn<SlimeJump>(e.gameObject, 2);
		s.alert = inactive(obj("alert", s.transform));
		s.prefSplash = splash;
		enemyChecks(s, "jump", "hole", "view", "water", "wall", "awake");
		s.cols.hole.transform.localPosition = new Vector3(-0.3f, -0.35f);
		return e;
	}

	static MonoBehaviour cocoon()
	{
		// Built on a plain InstanceTile, not InstanceEnemie. Its awake check is shrunk from radius
		// 3 to 0.5 after enemyChecks.
		InstanceTile t = tile("cocoon");
		Cocoon c = pawn<Cocoon>(t.gameObject, 1);
		GameObject s = t.transform.GetChild(0).gameObject;
		s.AddComponent<ObjScale>().enabled = false;
		with(s.AddComponent<SpriteAnim>(), a => { a.sprites = new[] { sprite("cocoon") }; a.enabled = false; });
		c.solidLayer = solidMask;
		c.objLine = render(obj("thread", t.transform), "decor").gameObject;
		c.alert = inactive(obj("alert", t.transform));
		enemyChecks(c, "view", "awake");
		c.cols.awake.GetComponent<CircleCollider2D>().radius = 0.5f;
		return t;
	}

	static MonoBehaviour mushroom()
	{
		// A 0.5 by 0.3 trigger tagged "mushroom". The disabled SpriteAnim sits on the sprite child
		// made by handler.
		InstanceMushroom m = handler<InstanceMushroom>("mushroom", "mushroom", 0.25f, 0.25f);
		m.tag = "mushroom";
		box(m.gameObject, 0.5f, 0.3f, true);
		m.sAnim = with(m.transform.GetChild(0).gameObject.AddComponent<SpriteAnim>(), a => { a.sprites = new[] { sprite("mushroom") }; a.enabled = false; });
		return m;
	}

	static InstanceTorch torch()
	{
		InstanceTorch t = handler<InstanceTorch>("torch", "torch");
		// render is the child sprite made by handler; the "fire" glow child starts inactive.
		t.render = t.GetComponentInChildren<SpriteRenderer>();
		box(t.gameObject, 0.5f, 0.5f, true);
		t.vActive = new[] { inactive(render(obj("fire", t.transform), "glow").gameObject) };
		return t;
	}

	static InstanceTile statue(NpcBuy.TBuy type, string name, int cost)
	{
		// Tagged "Player" like the door, NPC and trigger objects. The offset (0.25, 0.5) matches
		// the 0.5 by 1 trigger. Because with returns the NpcBuy, the InstanceTile is looked up
		// again from it.
		InstanceTile t = tile(name, 0.25f, 0.5f);
		t.tag = "Player";
		box(t.gameObject, 0.5f, 1, true);
		return with(t.gameObject.AddComponent<NpcBuy>(), n =>
		{
			n.type = type;
			n.cost = cost;
			n.posDialog = obj("dialog", t.transform, 0, 1).transform;
			n.pos = obj("pos", t.transform, 0.6f, 0).transform;
			n.sel = inactive(obj("sel", t.transform));
			n.full = with(inactive(obj("full", t.transform)).AddComponent<SpriteAnim>(), a => a.enabled = false);
			n.hit = with(inactive(obj("broken", t.transform)).AddComponent<SpriteAnim>(), a => a.enabled = false);
		}).GetComponent<InstanceTile>();
	}

	static InstanceTile door(bool locked)
	{
		// locked chooses both the sprite and NpcDoor.locked. The "but" and "key" children sit 0.8
		// above the door and start hidden.
		InstanceTile t = tile(locked ? "doorLocked" : "door", 0.25f, 0.5f);
		t.tag = "Player";
		box(t.gameObject, 0.5f, 1, true);
		with(t.gameObject.AddComponent<NpcDoor>(), d =>
		{
			d.locked = locked;
			d.but = inactive(obj("but", t.transform, 0, 0.8f));
			d.normal = obj("closed", t.transform);
			d.key = inactive(obj("key", t.transform, 0, 0.8f));
			d.unlockAnim = with(inactive(obj("open", t.transform)).AddComponent<SpriteAnim>(), a => a.enabled = false);
		});
		return t;
	}

	static InstanceTile platform()
	{
		// A solid, non-trigger 0.5 by 0.25 box tagged "platform". The gear's ObjRotate starts
		// disabled with timeDisable 0.
		InstanceTile t = tile("movePlatform");
		t.tag = "platform";
		t.gameObject.layer = solid;
		box(t.gameObject, 0.5f, 0.25f, false);
		with(t.gameObject.AddComponent<InstancePlatform>(), p =>
		{
			p.objRotate = with(obj("gear", t.transform).AddComponent<ObjRotate>(), r => { r.enabled = false; r.timeDisable = 0; });
		});
		return t;
	}

	// ---- tile objects ----

	static InstanceTile spin()
	{
		// Tile objects use offset (0, 0) instead of the tiles' (0.25, 0.25). velRot is 180 on the
		// z axis, and RectView is added after the pawn setup.
		InstanceTile t = tile("spin", 0, 0);
		Spin s = pawn<Spin>(t.gameObject, 1);
		s.objSpin = obj("blades", t.transform).transform;
		s.velRot = new Vector3(0, 0, 180);
		t.gameObject.AddComponent<RectView>();
		return t;
	}

	static InstanceTile butterfly()
	{
		// sRender and sin both point at the sprite child. The awake check is shrunk from 3 to 0.4.
		InstanceTile t = tile("butterfly", 0, 0);
		Butterfly b = pawn<Butterfly>(t.gameObject, 1);
		b.sRender = t.GetComponentInChildren<SpriteRenderer>();
		b.alert = inactive(obj("alert", t.transform));
		b.sin = b.sRender.transform;
		enemyChecks(b, "view", "awake");
		b.cols.awake.GetComponent<CircleCollider2D>().radius = 0.4f;
		t.gameObject.AddComponent<RectView>();
		return t;
	}

	static InstanceTile mermaid()
	{
		// Besides the sprite child, a second renderer goes on the object itself. The path has one
		// waypoint 1.5 units to the right over a duration of 2, and Mermaid's playForward and
		// playBackward are (0, 4) and (2, 4).
		InstanceTile t = tile("mermaid", 0, 0);
		render(t.gameObject, "mermaid");
		with(t.gameObject.AddComponent<DOTweenPath>(), p => { p.wps.Add(new Vector3(1.5f, 0)); p.duration = 2; });
		with(t.gameObject.AddComponent<Mermaid>(), m => { m.playForward = new Vector2(0, 4); m.playBackward = new Vector2(2, 4); });
		return t;
	}

	// ---- objects ----

	static InstanceLine line()
	{
		GameObject g = obj("line");
		g.AddComponent<LineRenderer>();
		// prefDot is a separate root object, not a child of the line.
		return with(g.AddComponent<InstanceLine>(), l => l.prefDot = render(obj("dot"), "decor"));
	}

	static InstanceIce iceObject()
	{
		return with(obj("ice").AddComponent<InstanceIce>(), i =>
		{
			// Ice colliders are solid and tagged "ice", unlike the table's untagged prefBox and
			// prefPoly.
			i.prefBox = box(obj("ice box", null, 0, 0, solid, "ice"), 1, 1, false);
			i.prefPoly = obj("ice poly", null, 0, 0, solid, "ice").AddComponent<PolygonCollider2D>();
		});
	}

	static InstanceImpact impact()
	{
		GameObject g = obj("impact");
		return with(g.AddComponent<InstanceImpact>(), i =>
		{
			// The impact's trigger box is 1 by 1, and its AudioSource holds the "impact" clip.
			i.sfx = with(g.AddComponent<AudioSource>(), s => s.clip = clip("impact"));
			i.col = box(g, 1, 1, true);
		});
	}

	static InstanceLadder ladder()
	{
		GameObject g = obj("ladder");
		box(g, 0.4f, 1, true);
		// The ladder body is a 0.4 by 1 trigger. Its top is a solid, non-trigger 0.5 by 0.1 box
		// tagged "platform", kept as _platform.
		return with(g.AddComponent<InstanceLadder>(), l => l._platform = box(obj("ladder top", g.transform, 0, 0, solid, "platform"), 0.5f, 0.1f, false));
	}

	static InstanceNPC npc()
	{
		// Tagged "Player", as the statues and doors are, with a 1 by 1 trigger and a "dialog"
		// child at its origin.
		GameObject g = obj("npc", null, 0, 0, objects, "Player");
		render(g, "statueSave");
		box(g, 1, 1, true);
		return with(g.AddComponent<InstanceNPC>(), n => n.posDialog = obj("dialog", g.transform).transform);
	}

	static InstanceTrigger trigger()
	{
		GameObject g = obj("trigger", null, 0, 0, objects, "Player");
		box(g, 1, 1, true);
		return g.AddComponent<InstanceTrigger>();
	}

	static InstanceParallax parallax()
	{
		return with(obj("parallax").AddComponent<InstanceParallax>(), p =>
		{
			// Both lists are built from the same cave and forest names in the same order, so
			// lParallax[i] and vMusics[i] share a name. Each music loops at volume 0.8 with
			// AudioLoop tIni 2 and tEnd 10.
			p.lParallax = new[] { "cave", "forest" }.Select(n => with(obj(n).AddComponent<CameraBG>(), c => c.objCamera = render(obj("background", c.transform), "decor").transform)).ToArray();
			p.vMusics = new[] { "cave", "forest" }.Select(n =>
			{
				GameObject m = obj(n);
				with(m.AddComponent<AudioSource>(), s => { s.clip = clip("music " + n); s.volume = 0.8f; s.loop = true; });
				return with(m.AddComponent<AudioLoop>(), l => { l.tIni = 2; l.tEnd = 10; });
			}).ToArray();
		});
	}

	// ---- groups and layers ----

	static InstanceHide hide()
	{
		GameObject g = obj("hide");
		// The composite trigger sits on a static body added just before it. The chest's
		// TransformKeys has closed and open points 0.5 apart vertically and starts disabled. Host
		// registers the chest's "play" on h.onTrigger.
		with(g.AddComponent<Rigidbody2D>(), r => r.bodyType = RigidbodyType2D.Static);
		g.AddComponent<CompositeCollider2D>().isTrigger = true;
		InstanceHide h = g.AddComponent<InstanceHide>();
		var chest = with(obj("chest", g.transform, 0, 0).AddComponent<TransformKeys>(), k =>
		{
			k.p1 = obj("closed", g.transform).transform;
			k.p2 = obj("open", g.transform, 0, 0.5f).transform;
			render(k.gameObject, "boxTreasure");
			k.enabled = false;
		});
		Host.addPersistentListener(h.onTrigger, chest, "play");
		return h;
	}

	static InstanceTilemapHide tilemapHide()
	{
		// The tilemap's trigger collider is marked usedByComposite.
		Tilemap map = tilemap("hide", false);
		map.gameObject.AddComponent<TilemapCollider2D>().isTrigger = true;
		map.GetComponent<TilemapCollider2D>().usedByComposite = true;
		return map.gameObject.AddComponent<InstanceTilemapHide>();
	}

	static InstanceMove move()
	{
		return obj("move").AddComponent<InstanceMove>();
	}

	static InstanceFloat floatGroup()
	{
		GameObject g = obj("float");
		with(g.AddComponent<Rigidbody2D>(), r => r.bodyType = RigidbodyType2D.Static);
		g.AddComponent<FloatWater>();
		// A static body with FloatWater; InstanceFloat gets mass 2.
		return with(g.AddComponent<InstanceFloat>(), f => f.mass = 2);
	}

	static InstanceGlow glow()
	{
		return tilemap("glow", false).gameObject.AddComponent<InstanceGlow>();
	}

	static InstanceLava lava()
	{
		// A trigger composite tagged "lava" with a SetHit of type lava. The surface renderer is 1
		// by 0.5 with the "lava" material and a LavaOffset, and the glow is 1 by 1. prefPart takes
		// particles set earlier in buildAll. InstanceLava starts disabled.
		Tilemap map = tilemap("lava", false);
		GameObject g = map.gameObject;
		g.tag = "lava";
		with(g.AddComponent<Rigidbody2D>(), r => r.bodyType = RigidbodyType2D.Static);
		g.AddComponent<CompositeCollider2D>().isTrigger = true;
		g.AddComponent<TilemapCollider2D>().usedByComposite = true;
		with(g.AddComponent<SetHit>(), s => s._tHit = THit.lava);
		return with(g.AddComponent<InstanceLava>(), l =>
		{
			l.enabled = false;
			l.over = with(render(obj("surface", g.transform), "lava"), r => { r.size = new Vector2(1, 0.5f); r.sharedMaterial = material("lava"); });
			l.over.gameObject.AddComponent<LavaOffset>();
			l.glow = with(render(obj("glow", g.transform), "glow"), r => r.size = new Vector2(1, 1));
			l.prefPart = particles;
		});
	}
}
