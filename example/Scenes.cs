/*
 * Builds every scene in code: register gives Host one builder per scene name, and each builder
 * creates GameObjects and components through the helpers imported from Prefabs (obj, with, render,
 * sprite and others) and wires their fields to each other. A level is built in a fixed order.
 * Managers and services come first, then the HUD and dialog bubble, then the player, which needs
 * the HUD. The map comes next, and its InstanceManager receives the player, the tables and a list
 * of managers; non-editor levels end by loading their map file. The menu builds a settings panel
 * and level buttons, then keeps its ButtonStyleTable in styles and applies it to the panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Prefabs;

/// <summary>
/// The scenes as the editor saved them: "editor" (the map-testing scene), "intro", "menu", and the
/// level scenes "map01" … "map06", each built from its map with its level script.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Assigned only by menu(), so it stays null until the menu scene has been built.
	/// </summary>
	public static ButtonStyleTable styles;

	public static void register()
	{
		// The editor scene uses level number 1 with no level script and the editor-only
		// components.
		Host.registerScene("editor", () => level(1, null, true));
		Host.registerScene("menu", menu);
		Host.registerScene("intro", intro);
		// Six entries for six level scenes; the first level gets no script, so ScriptMapA goes
		// with level 2.
		System.Type[] scripts = { null, typeof(ScriptMapA), typeof(ScriptMapB), typeof(ScriptMapC), typeof(ScriptMapD), typeof(ScriptMapE) };
		for (int i = 0; i < scripts.Length; i++)
		{
			// Copies are taken inside the loop body so each lambda keeps its own level number and
			// script; capturing i itself would leave every builder seeing the loop's final value,
			// 6. Example: i = 2 registers SaveMaster.getLevelName(2) to build level 3 with
			// ScriptMapB.
			int n = i + 1;
			System.Type script = scripts[i];
			Host.registerScene(SaveMaster.getLevelName(i), () => level(n, script, false));
		}
	}

	static Text text(string name, Transform parent, string value)
	{
		return with(obj(name, parent).AddComponent<Text>(), t => t.text = value);
	}

	static Image image(string name, Transform parent, string sprite = null)
	{
		// A null name leaves the Image without a sprite instead of looking one up.
		return with(obj(name, parent).AddComponent<Image>(), i => i.sprite = sprite == null ? null : Prefabs.sprite(sprite));
	}

	static void gameMaster()
	{
		// Called by level, intro and menu alike; every call creates new settings instances.
		with(obj("game").AddComponent<GameMaster>(), g =>
		{
			g.gameSettings = ScriptableObject.CreateInstance<GameSettings>();
			g.audioSettings = with(ScriptableObject.CreateInstance<AudioSettings>(), a =>
			{
				a.audioMixer = new AudioMixer();
				// Evaluated at 0, 0.5 and 1 the curve gives -80, -6 and 0; the out tangent 160 at
				// the start is steeper than the straight-line slope of 148 up to 0.5, so the value
				// climbs fastest at the bottom and flattens toward the top, where the in tangent
				// is 0.
				a.volumeCurve = new AnimationCurve(new Keyframe(0, -80, 0, 160), new Keyframe(0.5f, -6, 40, 40), new Keyframe(1, 0));
			});
			g.videoSettings = ScriptableObject.CreateInstance<VideoSettings>();
		});
	}

	// ---- level scenes ----

	/// <summary>
	/// A level: managers, HUD, dialog bubble, the player and its camera, and the map. The editor
	/// scene loads its map in LoadInGame.Start; a level scene holds its map already built.
	/// </summary>
	static void level(int n, System.Type script, bool editor)
	{
		build();
		GameObject levelObj = obj("level");
		// Only the editor scene gets LoadInGame; level scenes call manager.loadInGame at the end
		// instead.
		if (editor) levelObj.AddComponent<LoadInGame>();
		InstanceManager manager = levelObj.AddComponent<InstanceManager>();
		levelObj.AddComponent<TMX_MapLoader>();

		gameMaster();
		with(obj("assets").AddComponent<GameAssets>(), g => { g.assetsTable = assets; g.gameObject.AddComponent<AudioSource>(); });
		with(obj("stats").AddComponent<StatsCurrent>(), s => s.currentLevel = n);
		obj("input").AddComponent<InputGame>();
		// MusicManager and SceneScriptManager start disabled here; both are later handed to
		// manager.lManagers.
		var music = with(obj("music").AddComponent<MusicManager>(), m => m.enabled = false);
		var shaders = with(obj("shaders").AddComponent<ShaderSetManager>(), s =>
		{
			s.defaultAO = material("default"); s.lineAO = material("line"); s.waterAO = material("water");
			s.lava = material("lava"); s.lavaAO = material("lavaAO"); s.lavaIn = material("lavaIn");
		});
		var scripts = with(obj("scripts").AddComponent<SceneScriptManager>(), s => s.enabled = false);
		// No script object at all for the editor scene and the first level.
		if (script != null)
		{
			GameObject g = obj("script");
			g.AddComponent<AudioSource>().clip = clip("tremor");
			// AddComponent(Type) returns a plain Component, so every type in register's list must
			// derive from SceneScriptBase or this cast throws.
			var s = (SceneScriptBase)g.AddComponent(script);
			// Only ScriptMapD receives the particles prefab.
			if (s is ScriptMapD d) d.prefFrag = particles;
			scripts.lScripts.Add(s);
		}
		// Editor-only extras: TiledObjectTypes, and LowEffects with its low and default materials
		// and the torch light.
		if (editor)
		{
			obj("objecttypes").AddComponent<TiledObjectTypes>();
			with(obj("effects").AddComponent<LowEffects>(), l => { l.mat = material("low"); l.matDefault = material("default"); l.point = torchLight; });
		}

		// The HUD must exist before buildPlayer, which hands it to the player's StatusHud.
		HUD hud = hudCanvas();
		bubble();
		Player player = buildPlayer(hud);

		GameObject map = obj("map");
		map.AddComponent<Grid>().cellSize = new Vector3(0.5f, 0.5f, 0);
		manager.instanceMap = map.AddComponent<InstanceMap>();
		// The manager tracks the player through its InstanceTile, which buildPlayer gives the
		// player sprite and a (0.25, 0.5) offset.
		manager.player = player.GetComponent<InstanceTile>();
		manager.tilesetTable = tilesets;
		manager.instanceTable = table;
		manager.bg = new InstanceManager.BG { top = border("bg.top"), bot = border("bg.bot"), left = border("bg.left"), right = border("bg.right") };
		// Needs buildPlayer to have run, since player.camera is only set there, and the
		// RectViewManager sits on that camera.
		manager.lManagers.AddRange(new Component[] { music, shaders, player.camera.GetComponent<RectViewManager>(), scripts });
		// Level 3, for example, loads "map3.tmx"; the editor skips this because LoadInGame loads
		// its own map.
		if (!editor) manager.loadInGame("map" + n + ".tmx");
	}

	/// <summary>A strip around the map: whatever falls into it dies.</summary>
	static Transform border(string name)
	{
		// The transform returned here fills one side of InstanceManager.BG.
		GameObject g = render(obj(name), "stone").gameObject;
		box(g, 1, 1, true);
		g.AddComponent<SetDie>();
		return g.transform;
	}

	static HUD hudCanvas()
	{
		GameObject g = obj("hud");
		g.AddComponent<Canvas>();
		// hp, coins, key and caps start as empty texts; the spell image shows iceOrb and the
		// bullets image has no sprite.
		return with(g.AddComponent<HUD>(), h =>
		{
			h.hp = text("hud.hp", g.transform, "");
			h.coins = text("hud.coins", g.transform, "");
			h.key = text("hud.key", g.transform, "");
			h.caps = text("hud.caps", g.transform, "");
			h.spell = image("hud.spell", g.transform, "iceOrb");
			h.bullets = image("hud.bullets", g.transform);
		});
	}

	static void bubble()
	{
		// Created with a RectTransform from the start instead of through obj, as is its text child
		// below.
		var g = new GameObject("bubble", typeof(RectTransform));
		g.AddComponent<Canvas>();
		with(g.AddComponent<BubbleDialog>(), b =>
		{
			b.but = image("bubble.button", g.transform, "key");
			b.but.gameObject.AddComponent<ObjScale2>();
			// SetParent with false keeps the text's local layout values instead of its world
			// position.
			b.text = with(new GameObject("bubble.text", typeof(RectTransform)).AddComponent<Text>(), t => t.transform.SetParent(g.transform, false));
			b.coin = image("bubble.coin", g.transform, "coin");
			b.arrow = image("bubble.arrow", g.transform, "decor");
			b.arrow.gameObject.AddComponent<ObjScale2>();
			b.bg = image("bubble.bg", g.transform);
			b.tab = image("bubble.tab", g.transform);
		});
	}

	static Player buildPlayer(HUD hud)
	{
		GameObject root = obj("player");
		// The one Rigidbody2D on the root; Colliders gets this same body as rigb.
		var rb = root.AddComponent<Rigidbody2D>();
		GameObject spriteObj = obj("player.sprite", root.transform);
		SpriteRenderer sprite = render(spriteObj, "player");
		Animator anim = spriteObj.AddComponent<Animator>();
		// The player starts with 3 of 3 hp.
		StatusHud status = with(root.AddComponent<StatusHud>(), s => { s.hp = s.maxHp = 3; s.hud = hud; s.render = sprite; });
		with(root.AddComponent<InstanceTile>(), t => { t.tile = Prefabs.sprite("player"); t.offset = new Vector3(0.25f, 0.5f); });
		Player p = root.AddComponent<Player>();

		// The body carries the capsule and all hit receivers: GetHit and GetBlockHit report to
		// status, GetHitItem to the Player.
		GameObject body = obj("player.body", root.transform, 0, 0, objects, "Player");
		var capsule = with(body.AddComponent<CapsuleCollider2D>(), c => c.size = new Vector2(0.4f, 0.9f));
		var cols = with(body.AddComponent<Colliders>(), c => { c.rigb = rb; c.capsule = capsule; });
		body.AddComponent<GetHit>().callback = status;
		body.AddComponent<GetHitItem>().callback = p;
		with(body.AddComponent<GetBlockHit>(), g => { g.callback = status; g.relativeVelocity = 8; });
		// A 0.2 by 0.2 child trigger of the body whose GetTriggerKill has status as callback and
		// THit.smash as hit kind.
		with(obj("player.crush", body.transform, 0, 0.3f, objects, "block").AddComponent<GetTriggerKill>(), k =>
		{
			k.callback = status;
			k._tHit = THit.smash;
			with(k.gameObject.AddComponent<BoxCollider2D>(), c => { c.size = new Vector2(0.2f, 0.2f); c.isTrigger = true; });
		});
		// Actor lives on the body but animates through the sprite child's Animator.
		Actor actor = with(body.AddComponent<Actor>(), a => { a.anim = anim; a.player = p; });
		// Five probes from check: jump and ice share offset, size and mask and differ only in the
		// extra "ice" argument; water uses a mask with only the water bit set; mushroom passes
		// mask 0 with "mushroom".
		cols.jump = check("player.jump", body.transform, 0, -0.45f, 0.15f, solidMask, p);
		cols.wall = check("player.wall", body.transform, 0.25f, 0, 0.1f, solidMask, p);
		cols.water = check("player.water", body.transform, 0, 0, 0.2f, 1 << water, p, "water");
		cols.ice = check("player.ice", body.transform, 0, -0.45f, 0.15f, solidMask, p, "ice");
		cols.mushroom = check("player.mushroom", body.transform, 0, -0.45f, 0.2f, 0, p, "mushroom");

		// The camera is a child of the player root yet follows root through CameraFollow, one unit
		// up at distance 10; its limit object gets a null parent, so it does not move with the
		// player.
		Camera camera = with(obj("camera", root.transform, 0, 0, objects, "MainCamera").AddComponent<Camera>(), c =>
		{
			c.gameObject.AddComponent<CameraShake>();
			with(c.gameObject.AddComponent<CameraFollow>(), f =>
			{
				f.target = root.transform; f.offset = new Vector3(0, 1, 0); f.distance = 10;
				f.limit = obj("camera.limit", null, 0, -7.5f).transform;
			});
			c.gameObject.AddComponent<RectViewManager>();
			// A second camera, child of the main one, carries CameraGlow.
			obj("glow camera", c.transform).AddComponent<Camera>().gameObject.AddComponent<CameraGlow>();
		});
		GameObject fly = obj("player.fly", root.transform, -0.5f, 0.8f);
		// TargetFollow keeps the fly at (-0.5, 0.8) from root, the same numbers it was created
		// with.
		with(fly.AddComponent<TargetFollow>(), f => { f.target = root.transform; f.offset = new Vector3(-0.5f, 0.8f); });
		render(obj("fly.sprite", fly.transform), "butterfly").gameObject.AddComponent<Senoid>();

		// Player's fields are filled last, once every part they point to exists.
		with(p, x =>
		{
			x.status = status; x.cols = cols; x.actor = actor;
			x.playerTable = playerTable;
			x.prefSplash = splash;
			x.camera = camera;
			x.bow = with(obj("player.bow", root.transform).AddComponent<Bow>(), b => b.prefArrow = arrow);
			x.fly = fly.transform;
			x.steps = with(obj("player.steps", root.transform).AddComponent<AudioSource>(), s => s.clip = clip("steps"));
			x.iceOrb = iceSpell(root.transform, p);
		});
		return p;
	}

	static IceSpell iceSpell(Transform parent, Player player)
	{
		GameObject g = obj("player.spell", parent);
		IceSpell spell = g.AddComponent<IceSpell>();
		spell.canvas = obj("spell.canvas", g.transform, 0, 1).AddComponent<Canvas>();
		spell.circ = image("spell.circle", spell.canvas.transform, "iceOrb");
		// The shield starts inactive: a 0.6-radius trigger whose SetHit has THit.ice, 0 damage and
		// the player as owner.
		spell.iceShield = with(inactive(obj("spell.shield", g.transform)).AddComponent<SetHit>(), s =>
		{
			s._tHit = THit.ice; s._damage = 0; s._owner = player;
			with(s.gameObject.AddComponent<CircleCollider2D>(), c => { c.radius = 0.6f; c.isTrigger = true; });
		});
		// Three orbs start disabled with inactive sprite and collider, phased by t: i * 2 is an
		// integer divided by 3f, giving 0, 0.667 and 1.333.
		for (int i = 0; i < 3; i++)
		{
			GameObject o = obj("orb." + i, g.transform);
			IceOrb orb = o.AddComponent<IceOrb>();
			orb.enabled = false;
			orb.t = i * 2 / 3f;
			orb.sprite = inactive(render(obj("orb.sprite", o.transform), "iceOrb").gameObject);
			orb.col = inactive(obj("orb.col", o.transform));
			with(orb.col.AddComponent<CircleCollider2D>(), c => { c.radius = 0.2f; c.isTrigger = true; });
			with(orb.col.AddComponent<SetIce>(), s => { s.pawn = player; s.orb = orb; });
			orb.particle = o.AddComponent<ParticleSystem>();
			spell.lOrbs.Add(orb);
		}
		return spell;
	}

	// ---- intro: a title that moves on to the menu ----

	static void intro()
	{
		gameMaster();
		// LoadScene targets "menu", one of the names register adds.
		with(obj("intro").AddComponent<LoadScene>(), l => l.scene = "menu");
		text("title", null, "Press").gameObject.AddComponent<LocalizedText>();
	}

	// ---- menu ----

	static void menu()
	{
		build();
		gameMaster();
		obj("input").AddComponent<InputGame>();
		with(obj("eventsystem"), e => e.AddComponent<InputModuleActions>());

		GameObject panel = obj("settings");
		panel.AddComponent<Canvas>();
		panel.AddComponent<UISettings>();
		// The title uses LocalizedTextEvent, while row labels get LocalizedText through label.
		with(text("title", panel.transform, "Settings"), t => t.gameObject.AddComponent<LocalizedTextEvent>());
		dropdown("language", panel.transform, "Language").gameObject.AddComponent<DropdownLanguages>();
		dropdown("quality", panel.transform, "Quality").gameObject.AddComponent<DropdownQuality>();
		dropdown("resolution", panel.transform, "Resolution").gameObject.AddComponent<DropdownResolutions>();
		// Three inactive images named after, and drawn with, "xboxOne", "xbox" and "playstation",
		// kept in that order in DropdownControls.controls.
		DropdownControls controls = with(dropdown("controls", panel.transform, "Controls").gameObject.AddComponent<DropdownControls>(), d =>
			d.controls = new[] { "xboxOne", "xbox", "playstation" }.Select(n => inactive(image("controls." + n, panel.transform, n).gameObject)).ToArray());
		Dropdown layout = dropdown("layout", panel.transform, "Layout");
		// Options by index: 0 automatic, 1 Xbox, 2 Playstation; each change passes that index to
		// controls.setLayout.
		layout.options = new[] { "automatic", "Xbox", "Playstation" }.Select(o => new Dropdown.OptionData(o)).ToList();
		layout.onValueChanged.AddListener(controls.setLayout);
		// The third field picks the control: 0 and 1 are cast to AudioSettings.TAudio for a volume
		// slider with default 8 of maxValue 10, and 2 makes the brightness slider. For example,
		// ("effects", "Effects", 1) gives TAudio 1 and the label "effects.label".
		foreach (var (name, key, type) in new[] { ("music", "Music", 0), ("effects", "Effects", 1), ("brightness", "Brightness", 2) })
		{
			Slider s = with(obj(name, panel.transform).AddComponent<Slider>(), x => x.maxValue = 10);
			if (type < 2) with(s.gameObject.AddComponent<SliderAudioVolume>(), v => { v.type = (AudioSettings.TAudio)type; v.defaultValue = 8; });
			else s.gameObject.AddComponent<SliderBrightness>();
			label(name, panel.transform, key);
		}
		obj("fullscreen", panel.transform).AddComponent<Toggle>().gameObject.AddComponent<ToggleFullScreen>();
		label("fullscreen", panel.transform, "Full screen");
		button("reset", panel.transform, "Reset").gameObject.AddComponent<ButtonResetDefault>();
		button("save", panel.transform, "Save").gameObject.AddComponent<ButtonSaveConfirm>();
		// The same four sprites feed three prompt forms: a UI Image, a world SpriteRenderer, and
		// LayoutButtonActive, which gets four child objects instead.
		with(obj("prompt.submit", panel.transform).AddComponent<Image>().gameObject.AddComponent<LayoutButtonUI>(), l =>
		{
			l.key1 = sprite("key"); l.key2 = sprite("coin"); l.xbox = sprite("slimeStep"); l.ps3 = sprite("bat");
		});
		with(render(obj("prompt.world", panel.transform), "key").gameObject.AddComponent<LayoutButton>(), l =>
		{
			l.key1 = sprite("key"); l.key2 = sprite("coin"); l.xbox = sprite("slimeStep"); l.ps3 = sprite("bat");
		});
		with(obj("prompt.move", panel.transform).AddComponent<LayoutButtonActive>(), l =>
		{
			l.key1 = obj("arrows", l.transform); l.key2 = obj("wasd", l.transform);
			l.xbox = obj("stick", l.transform); l.ps3 = obj("ps stick", l.transform);
		});
		with(obj("sign", panel.transform).AddComponent<TextMesh>(), t => t.text = "Press").gameObject.AddComponent<LocalizedTextMesh>();
		// The inner with sets the text to "Levels"; the outer with wires the component's onUpdate
		// to its own breakAll.
		with(with(obj("sign.event", panel.transform).AddComponent<TextMesh>(), t => t.text = "Levels").gameObject.AddComponent<LocalizedTextMeshEvent>(),
			e => e.onUpdate.AddListener(e.breakAll));

		GameObject levels = obj("levels");
		levels.AddComponent<Canvas>();
		// Six level buttons cloned from buttonLevel, ids 0 to 5, named by SaveMaster.getLevelName
		// like the scenes register adds.
		for (int i = 0; i < 6; i++)
		{
			ButtonLevel b = Object.Instantiate(buttonLevel, levels.transform);
			b.id = i;
			b.name = SaveMaster.getLevelName(i);
			b._on = sprite("door");
			b.off = sprite("doorLocked");
		}
		button("reset progress", levels.transform, "Reset progress").onClick.AddListener(SaveMaster.reset);
		with(obj("generator", levels.transform).AddComponent<ButtonGenerator>(), g =>
		{
			g.button = buttonLevel;
			// 26 copies of the same door sprite for each state.
			g.on = Enumerable.Repeat(sprite("door"), 26).ToArray();
			g.off = Enumerable.Repeat(sprite("doorLocked"), 26).ToArray();
		});

		styles = with(ScriptableObject.CreateInstance<ButtonStyleTable>(), s =>
		{
			s.name = "styles";
			s.colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.yellow, pressedColor = Color.gray, disabledColor = Color.gray };
			s.normal = new ButtonStyleTable.TText { font = new Font(), fontSize = 20 };
			s.dropDown = new ButtonStyleTable.TText { font = new Font(), fontSize = 18, fontStyle = FontStyle.Bold };
			s.dropDownItem = new ButtonStyleTable.TText { font = new Font(), fontSize = 16 };
		});
		// Only the settings panel is passed, after all its widgets exist; the level buttons under
		// levels are not.
		styles.setAllStyles(panel);
		styles.setAllText(panel);
	}

	static void label(string name, Transform parent, string key)
	{
		// The label object is named after its widget, e.g. "music.label".
		text(name + ".label", parent, key).gameObject.AddComponent<LocalizedText>();
	}

	static Dropdown dropdown(string name, Transform parent, string key)
	{
		// The label goes beside the row under parent, while the caption text is a child of the
		// row.
		GameObject row = obj(name, parent);
		label(name, parent, key);
		return with(row.AddComponent<Dropdown>(), d => d.captionText = text(name + ".caption", row.transform, ""));
	}

	static Button button(string name, Transform parent, string key)
	{
		Button b = obj(name, parent).AddComponent<Button>();
		// Unlike dropdown, the label here is a child of the button itself.
		label(name, b.transform, key);
		return b;
	}
}
