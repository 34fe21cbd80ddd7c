/*
 * Registers a builder for each scene name with Host, which runs it on every load: the four menu
 * scenes get only the shared system object, and the game scene gets the full set. Every object
 * comes from make, which sets the parent before the local position, so coordinates given for a
 * child are offsets from its parent. Nothing under the inactive prefab holder is woken, updated or
 * collided until Instantiate copies it out with no parent, which leaves the copy active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects the game's scenes hold, with the fields their scripts read, as the engine
/// would load them. Art is blank placeholders; prefabs sit under an inactive holder.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The light prefabs and both sprite lists on the ball are built by walking this array, so
	/// index i of each comes from the same tag.
	/// </summary>
	static readonly string[] lightTags = { "enemy_blue", "enemy_pink", "enemy_yellow", "enemy_red", "enemy_orange", "enemy_green" };
	static readonly string[] mapNames = { "stage_easy_1", "stage_easy_2", "stage_normal_1", "stage_normal_3", "stage_hard_1" };
	/// <summary>
	/// Used for the section sprite, its body, its walls, its spawn area and the map's cave sprite,
	/// so their widths agree.
	/// </summary>
	const float caveWidth = 68.26f;

	public static void register() {
		Host.addScene("GameScene", buildGame);
		foreach(var name in new[] { "StartScene", "HelpScene", "MoreGamesScene", "ResultScene" })
			Host.addScene(name, buildMenu);
	}

	static GameObject make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static Sprite blank(float width, float height) {
		// The rect is in pixels at 100 pixels per unit, so blank(0.5f, 0.5f) gives a 50 by 50 rect
		// that spans half a unit; the texture stays 1 by 1.
		return Sprite.Create(new Texture2D(1, 1, TextureFormat.RGB24, false), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
	}

	static void draw(GameObject o, float width, float height) {
		o.AddComponent<SpriteRenderer>().sprite = blank(width, height);
	}

	static T collide<T>(GameObject o, bool isTrigger) where T : Collider2D, new() {
		var c = o.AddComponent<T>();
		c.isTrigger = isTrigger;
		return c;
	}

	static GameObject light(string tag, GameObject prefabs) {
		var light = make(tag, 0, 0, prefabs, tag);
		draw(light, 0.5f, 0.5f);
		collide<BoxCollider2D>(light, true).size = new Vector2(0.5f, 0.5f);
		return light;
	}

	static Text text(string name, GameObject parent) {
		return make(name, 0, 0, parent).AddComponent<Text>();
	}

	static GameObject shared() {
		var o = make("system");
		o.AddComponent<MenuController>();
		// AddComponent wakes each behaviour at once, so the seven AudioSources are on the object
		// before AudioController's Awake runs; its audioController field is set just after that
		// Awake and is in place by Start on the first frame.
		for(int i = 0; i < 7; i++)
			o.AddComponent<AudioSource>();
		o.AddComponent<AudioController>().audioController = o;
		o.AddComponent<RankingManager>();
		o.AddComponent<SNSManager>();
		o.AddComponent<AdController>();
		o.AddComponent<GameUtils>();
		return o;
	}

	static void buildMenu() {
		shared();
	}

	static void buildGame() {
		var system = shared();
		system.AddComponent<DebugHelper>();
		system.AddComponent<Const>();
		var camera = make("camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<OnRenderCallback>();
		make("level").AddComponent<OnLevelLoadCallback>();

		var prefabs = make("prefabs");
		prefabs.SetActive(false);

		var death = make("death_animation", 0, 0, prefabs);
		draw(death, 1, 1);
		death.AddComponent<Animator>();

		// Sections are one cave wide and centred on their position, with a wall above and below.
		var maps = new List<GameObject>();
		foreach(var name in mapNames) {
			var map = make(name, 0, 0, prefabs, "stage");
			draw(map, caveWidth, 10);
			collide<BoxCollider2D>(map, false).size = new Vector2(caveWidth, 10);
			map.AddComponent<BgScroller>();
			// Each wall is one unit high and centred 5.5 from the middle, so it spans 5 to 6 above
			// and -6 to -5 below, meeting the 10-unit body at its edges.
			foreach(var y in new[] { 5.5f, -5.5f })
				collide<BoxCollider2D>(make("wall", 0, y, map, "wall"), false).size = new Vector2(caveWidth, 1);
			var spawn = make("spawn_collider", 0, 0, map, "spawn_collider");
			draw(spawn, caveWidth, 7);
			var area = collide<PolygonCollider2D>(spawn, true);
			// The corners are offsets from the spawn object that cover the full width and the 7
			// units from -3.5 to 3.5, inside the walls.
			area.points = new[] { new Vector2(-caveWidth / 2, -3.5f), new Vector2(caveWidth / 2, -3.5f), new Vector2(caveWidth / 2, 3.5f), new Vector2(-caveWidth / 2, 3.5f) };
			maps.Add(map);
		}

		var lights = new List<GameObject>();
		foreach(var tag in lightTags) {
			var coloured = light(tag, prefabs);
			coloured.AddComponent<RandomLightMover>();
			lights.Add(coloured);
		}

		var hud = make("hud").AddComponent<HUDContoller>();
		hud.startLayer = make("start_layer", 0, 0, hud.gameObject);
		hud.resultPanel = make("result_panel", 0, 0, hud.gameObject);
		hud.settingsPanel = make("settings_panel", 0, 0, hud.gameObject);
		hud.settingsPanel.SetActive(false);
		hud.rankingManager = system.GetComponent<RankingManager>();

		// At about half the engine's gravity a held press lifts the orb and a tap every 0.2 s holds it level.
		var orb = make("orb");
		draw(orb, 0.5f, 0.5f);
		orb.AddComponent<Rigidbody2D>().gravityScale = 0.53f;
		collide<BoxCollider2D>(orb, true).size = new Vector2(0.5f, 0.5f);
		var glow = make("glow", 0, 0, orb);
		draw(glow, 1, 1);
		var scale = make("scale", 0, 0, orb);
		draw(scale, 1, 1);
		scale.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		var collision = orb.AddComponent<CollisionController>();
		collision.scaleObject = scale;
		collision.deathAnimator = death;
		collision.ballObj = orb;

		var ball = make("ball").AddComponent<BallController>();
		ball.ballObject = orb;
		ball.scaleObject = scale;
		ball.intensObject = glow;
		ball.scoreText = text("score", hud.gameObject);
		ball.bestScoreText = text("best", hud.gameObject);
		ball.result_best_text = text("result_best", hud.resultPanel);
		ball.result_current_text = text("result_current", hud.resultPanel);
		ball.pauseButtonObj = make("pause_button", 0, 0, hud.gameObject);
		ball.pauseImage = make("pause_image", 0, 0, hud.gameObject);
		ball.pauseImage.SetActive(false);
		ball.pauseTimerText = text("pause_timer", hud.gameObject);
		// The timer text's own object is the one switched on and off, so the status line reads its
		// activeInHierarchy to tell whether a countdown shows.
		ball.pauseTimerObj = ball.pauseTimerText.gameObject;
		ball.pauseTimerObj.SetActive(false);
		ball.lightSprites = new List<Sprite>();
		ball.lightScaleSprites = new List<Sprite>();
		foreach(var tag in lightTags) {
			ball.lightSprites.Add(blank(0.5f, 0.5f));
			ball.lightScaleSprites.Add(blank(1, 1));
		}

		var map0 = make("map").AddComponent<MapController>();
		map0.caveSprite = blank(caveWidth, 10);
		map0.mapList = maps;

		// The bar stands at the right of the screen: lights spawn at it, inside the section there.
		var bar = make("bar", 8, 0);
		draw(bar, 0.5f, 8);
		// The host's physics step skips any pair where neither side has a Rigidbody2D, and the
		// sections have none, so this body is what lets the bar's overlaps with them count.
		bar.AddComponent<Rigidbody2D>().isKinematic = true;
		collide<BoxCollider2D>(bar, false).size = new Vector2(0.5f, 8);
		bar.AddComponent<BarCollider>();
		var spawner = make("light_spawner").AddComponent<RandomLightController>();
		spawner.lightObjects = lights;
		spawner.barObject = bar;

		var positions = make("light_positions").AddComponent<LightPositionManager>();
		// Copies of this template, tagged enemy, are what the status line counts; the template
		// itself sits under the inactive holder and is never counted.
		positions.obj = light("enemy", prefabs);
		positions.posObj = make("light_area", -7, 3);
		// The corners lie one unit from (-7, 3), so the diamond's box runs from x -8 to -6 and y 2
		// to 4, the same ranges set below.
		collide<PolygonCollider2D>(positions.posObj, true).points = new[] { new Vector2(-1, 0), new Vector2(0, -1), new Vector2(1, 0), new Vector2(0, 1) };
		positions.minX = -8;
		positions.maxX = -6;
		positions.minY = 2;
		positions.maxY = 4;

		var ambient = make("ambient", 0, 3);
		draw(ambient, 20, 2);
		ambient.AddComponent<AmbientScroller>();
	}
}
