using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's three scenes, built in code as a designer would set them in the editor: the scripts
/// of src/ with their values, prefabs, and tiles baked with the project's own editor tools. Art is
/// a blank placeholder: meshes are bare bounds, textures and clips bare names.
/// </summary>
public static class Scenes {
	public static void Register() {
		Engine.Register("Splash", Splash);
		Engine.Register("Loading", () => Add<SetQuality>(Make("Loading")));
		// t1 is built inside EditorConsole, so the baking tools' messages are held back.
		Engine.Register("t1", () => EditorConsole(Game));
	}

	/// <summary>While the editor builds a scene, its tools' messages stay in its console; errors still show.</summary>
	static void EditorConsole(Action build) {
		// The old sink is captured first, so the filter forwards to it rather than to itself.
		Action<string> sink = Engine.onLog;
		Engine.onLog = line => { if (line.StartsWith("Error")) sink?.Invoke(line); };
		try {
			build();
		} finally {
			// It is restored in finally, so a build that throws still leaves logging as it was.
			Engine.onLog = sink;
		}
	}

	static void Splash() {
		GameObject web = Panel("WebSplash", null, new Rect(0, 0, Screen.width, Screen.height), "WebSplash").gameObject;
		GameObject mobile = Panel("MobileSplash", null, new Rect(0, 0, Screen.width, Screen.height), "MobileSplash").gameObject;
		GameObject splash = Make("SplashScreen");
		Add<SpecificSplashScreen>(splash, s => { s.WebSplash = web; s.MobileSplash = mobile; });
		Add<LoadGame>(splash);
	}

	static void Game() {
		Game game = Add<Game>(Make("Game"), g => { g.cheatyUnlock = false; g.enableAnalytics = true; g.GamePoints = new[] { 0, 30, 80, 160, 300 }; });
		game.FPSScript = Add<FPS>(Label("FPS", null, 0.15f, 0.95f).gameObject, f => f.enableSmartFPS = true);
		Add<DebugLog>(Label("DebugLog", null, 0.15f, 0.85f).gameObject);

		Camera menuCamera = Add<Camera>(Anim(Make("MenuCamera", null, 0, 6, -80), "moveToGarage", "moveToMenu", "moveToOptions", "moveToMenuFromOptions"));
		GameObject mainCameraObject = Make("MainCamera", null, 0, 6, -5);
		mainCameraObject.tag = "MainCamera";
		// The main camera starts off, so the menu camera is what shows first. StartGame and
		// CrashGUI get both cameras.
		Camera mainCamera = Add<Camera>(mainCameraObject, c => c.enabled = false);

		GameObject player = Make("Player", null, 0, 0, 5);
		player.tag = "Player";
		Add<Rigidbody>(player, r => r.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation);
		game.Player = player.transform;
		game.PlayerMovementScript = Add<PlayerMovement>(player, m => { m.crashForceY = 8; m.distToGround = 0.5f; });
		Add<ShowVelocity>(player);
		Add<Follow>(mainCameraObject, f => f.target = player.transform);
		// The road's top is at y 0 (a box 1 high centred at -0.5), so the shadow lies 0.01 above
		// it.
		GameObject shadow = Model(Make("Shadow", null, 0, 0.01f, 5), 2, 0, 3, "shadow");
		Add<Rigidbody>(shadow);
		Add<Drag>(shadow, d => d.parent = player.transform);

		GameObject mainMenu = Anim(Make("MainMenu", null, 0, 4, -70), "CreateMainMenu", "removeMainMenu");
		GameObject options = Anim(Make("OptionsMenu", null, 10, 4, -70), "CreateOptionsMenu", "RemoveOptionsMenu");
		GameObject garage = Anim(Make("CarChooser", null, -10, 0, -70), "EnableCarChooser");
		GameObject worlds = Make("Worlds");

		Button<Play>("Play", mainMenu, p => { p.MenuCamera = menuCamera; p.MainMenu = mainMenu.transform; p.CarChooser = garage.transform; });
		Button<goToOptions>("Options", mainMenu, o => { o.MenuCamera = menuCamera; o.MainMenu = mainMenu.transform; o.OptionsMenu = options.transform; });
		GameObject exit = Button<Exit>("Exit", mainMenu).gameObject;
		GameObject total = Make("TotalPoints", mainMenu.transform);
		Add<TotalPoints>(total, t => t.textMesh = Add<TextMesh>(total));
		// This is called after the buttons and TotalPoints are in place, so they are already
		// children of the menu when the item runs.
		Host.Menu(Add<ShowOnlyWhileNotDriving>(mainMenu).gameObject, "getAllRenderer");

		GameObject counterObject = Make("QualityCounter", options.transform);
		QualityCounter counter = Add<QualityCounter>(counterObject, q => q.textMesh = Add<TextMesh>(counterObject));
		Button<QualityUp>("QualityUp", options, b => b.qualityCounterScript = counter);
		Button<QualityDown>("QualityDown", options, b => b.qualityCounterScript = counter);
		Button<Apply>("Apply", options, a => { a.qualityCounterScript = counter; a.Worlds = worlds; });
		Button<Dismiss>("Dismiss", options, d => { d.qualityCounterScript = counter; d.MenuCamera = menuCamera; d.MainMenu = mainMenu.transform; d.OptionsMenu = options.transform; });

		Transform[] cars = Enumerable.Range(0, 6).Select(Car).ToArray();
		GameObject showPoint = Make("ShowPoint", garage.transform);
		CarChooser chooser = Add<CarChooser>(garage, c => { c.cars = cars; c.ShowPoint = showPoint.transform; c.rotationSpeed = 30; c.blackMaterial = new Material { name = "black" }; });
		game.CarChooserScript = chooser;
		Button<CarChooserLeft>("CarLeft", garage, b => b.chooserScript = chooser);
		Button<CarChooserRight>("CarRight", garage, b => b.chooserScript = chooser);
		Button<StartGame>("StartGame", garage, s => { s.MainCamera = mainCamera; s.MenuCamera = menuCamera; });
		Button<BackToMenu>("BackToMenu", garage, b => { b.MenuCamera = menuCamera; b.MainMenu = mainMenu.transform; });
		GameObject needed = Make("PointsNeededForUnlock", garage.transform);
		Add<PointsNeededForUnlock>(needed, p => { p.textMesh = Add<TextMesh>(needed); p.carChooserScript = chooser; });
		// As with the main menu, this runs after the garage's buttons, show point and label exist.
		Host.Menu(Add<ShowOnlyInCertainPhase>(garage, s => s.activePlaystate = PlayState.Garage).gameObject, "getAllRenderer");
		GameObject radio = Make("Radio", garage.transform);
		Sound(radio, "radio0", 30);
		// The source starts on radio0, the first of the six clips radio0 to radio5.
		Add<Radio>(radio, r => r.radios = Enumerable.Range(0, 6).Select(i => Clip("radio" + i, 30)).ToArray());

		Add<MusicManager>(Sound(Make("Music"), "theme", 60, true).gameObject);
		Add<FuelMeter>(Make("FuelMeter"), f => { f.pos = new Vector2(0.05f, 0.05f); f.size = new Vector2(0.3f, 0.05f); f.margin = Margin.Left; f.progressBarEmpty = Picture("fuelEmpty"); f.progressBarFull = Picture("fuelFull"); });
		Add<PointsLabel>(Label("PointsLabel", null, 0.9f, 0.9f).gameObject);
		// These are two 200-pixel squares at pixel x 0 and 600. They are made without a texture,
		// so Show lists them only once one is set.
		GUITexture left = Panel("LeftButton", null, new Rect(0, 0, 200, 200), null), right = Panel("RightButton", null, new Rect(600, 0, 200, 200), null);
		GameObject touch = Make("TouchButtons");
		Add<FingerManager>(touch, f => {
			f.left = left; f.right = right;
			f.LeftTexture = Picture("left"); f.LeftTexturePressed = Picture("leftPressed");
			f.RightTexture = Picture("right"); f.RightTexturePressed = Picture("rightPressed");
		});
		Add<PlayerSpecific>(touch, p => { p.left = left.gameObject; p.right = right.gameObject; p.exitButton = exit; });

		GameObject scenery = Make("MenuScenery");
		// Add runs its setter at once, so each lambda reads the current i: 0, 1 and 2.
		for (int i = 0; i < 3; i++) Add<setTileInWorld>(Model(Make("menuRoad" + i, scenery.transform), 20, 0.1f, 20, "road"), s => s.tileIndex = i);
		Add<GUIPositioner>(Model(Make("MenuLogo", scenery.transform), 4, 1, 0.1f, "logo"), p => { p.size = new Vector2(0.5f, 0.2f); p.position = new Vector2(0.5f, 0.95f); p.marginHorizontal = MarginHorizontal.Center; p.marginVertical = MarginVertical.Top; });
		Host.Menu(Add<ShowOnlyWhileNotDriving>(scenery).gameObject, "getAllRenderer");
		Add<Hide>(Make("SpawnMarker", null, 0, 0, 5));
		Add<RemoveOnStart>(Make("DesignNote"));
		GameObject pool = Make("Pool");
		Add<PoolManager>(pool);
		Add<PoolClass>(pool);

		WorldManager worldManager = Add<WorldManager>(Make("WorldManager"), w => w.nextWorldEnabledAfterEveryXCoins = 10);
		// worlds already went to Apply above; the tiles are laid under it here.
		worldManager.worlds = Tiles(worlds.transform);
		// These items run only after worlds is assigned, one after another in this order.
		foreach (var item in new[] { "Update rmW Array", "Update Lengths Array", "Update Testing Array" }) Host.Menu(worldManager.gameObject, item);

		GameObject crash = Sound(Make("CrashGUI"), "count", 0.1f).gameObject;
		Add<CrashGUI>(crash, c => {
			c.points = Label("Points", crash.transform, 0.5f, 0.6f);
			c.distance = Label("Distance", crash.transform, 0.5f, 0.52f);
			c.levelBar = Label("LevelBar", crash.transform, 0.5f, 0.44f);
			c.restartText = Label("Restart", crash.transform, 0.35f, 0.25f, "Restart");
			c.backText = Label("Back", crash.transform, 0.65f, 0.25f, "Back");
			c.background = Panel("Background", crash.transform, new Rect(200, 100, 400, 280), "background");
			c.DeathScreen = Panel("DeathScreen", crash.transform, new Rect(0, 0, Screen.width, Screen.height), "deathScreen");
			c.carChooser = chooser; c.worldManager = worldManager; c.MainCamera = mainCamera; c.MenuCamera = menuCamera;
		});
		// LevelBar was made by the CrashGUI setter just above, so it can be found only after that
		// Add.
		Add<LevelBar>(crash.transform.Find("LevelBar").gameObject);
	}

	static Transform Car(int i) {
		// The body's mesh stands on its origin at y 0.6, spanning 0.6 to 1.6.
		GameObject car = Make("car" + i), body = Model(Make("body", car.transform, 0, 0.6f, 0), 1.6f, 1, 3, "car" + i);
		Add<CarModel>(car, m => {
			// Stats grow with the index: car0 gets forward speed 20, tank 10 and mass 1; car5 gets
			// 30, 15 and 2.
			m.forwardSpeed = 20 + 2 * i; m.movementSpeed = 40; m.maxRotationX = 10; m.maxRotationY = 15; m.maxRotationZ = 10;
			m.fuelTank = 10 + i; m.fuelConsumption = 1; m.slowDownSpeed = 0.5f; m.mass = 1 + 0.2f * i; m.drag = 5; m.angularDrag = 0.05f;
			m.EngineAudio = Sound(Make("engine", car.transform), "engine", 1, true);
			m.CrashAudio = Sound(Make("crash", car.transform), "crash", 2);
			m.Fire = Add<ParticleSystem>(Make("fire", car.transform));
			m.Smoker = Add<ParticleSystem>(Make("smoke", car.transform));
			m.Sparkles = Add<ParticleSystem>(Make("sparkles", car.transform));
			m.allRenderer = new[] { body.GetComponent<Renderer>() };
			m.GroundTester = Make("groundTester", car.transform, 0, 0.2f, 0).transform;
		});
		GameObject collider = Make("collider", car.transform);
		// The collider child carries the Player tag as well as the Player object.
		collider.tag = "Player";
		Box(collider, 1.6f, 1, 3, 0.6f);
		// Only the root is marked. inScene reads the root's prefab flag, so every child is out of
		// the scene too.
		return AsPrefab(car).transform;
	}

	/// <summary>Seven road tiles of 120 units, the first the starter tile and the last the finish.</summary>
	static GameObject[] Tiles(Transform worlds) {
		GameObject piece = AsPrefab(Make("roadPiece"));
		piece.layer = 10;
		// A 20 x 1 x 20 box centred at (0, -0.5, 10) spans z 0 to 20 with its top at y 0, and six
		// such pieces make a 120-unit tile.
		Box(piece, 20, 1, 20, -0.5f).center = new Vector3(0, -0.5f, 10);
		Model(Make("model", piece.transform), 20, 1, 20, "road");

		GameObject coin = AsPrefab(Model(Make("coin"), 1, 1, 0.2f, "coin"));
		Add<Coin>(Sound(coin, "coin", 0.3f).gameObject, c => {
			c.probabilityInPercent = 80; c.rotationSpeed = 5; c.jumpheight = 0.5f; c.jumpTime = 0.5f; c.moveSpeed = 2; c.resizeSpeed = 2;
			c.endPositionOnScreen = new Vector3(0.9f, 0.9f, 5);
			c.prefab = AsPrefab(Model(Make("coinModel"), 1, 1, 0.2f, "gold")).transform;
			c.prefabFast = AsPrefab(Model(Make("coinModelFast"), 1, 1, 0.2f, "flatGold")).transform;
		});
		// The pick-up trigger, 1.5 x 2 x 1.5, is larger than the 1 x 1 x 0.2 coin.
		Box(coin, 1.5f, 2, 1.5f, 0.5f, true);
		GameObject gas = AsPrefab(Model(Make("gas"), 1, 1.5f, 1, "gasCan"));
		Add<gas>(Sound(gas, "refill", 0.5f).gameObject, g => { g.probabilityInPercent = 100; g.rotationSpeed = 3; g.jumpheight = 0.3f; g.jumpTime = 0.6f; g.moveSpeed = 2; g.resizeSpeed = 2; g.endPositionOnScreen = new Vector3(0.1f, 0.1f, 5); });
		Box(gas, 1.5f, 2, 1.5f, 0.5f, true);
		GameObject barrier = AsPrefab(Model(Make("barrier"), 3, 2, 1, "barrier"));
		barrier.tag = "DeathCollider";
		Box(barrier, 3, 2, 1, 1);
		GameObject ramp = AsPrefab(Model(Make("ramp"), 4, 0.6f, 8, "ramp"));
		ramp.tag = "jump";
		ramp.layer = 10;
		Box(ramp, 4, 0.6f, 8);
		GameObject tree = AsPrefab(Model(Make("tree"), 2, 6, 2, "tree"));
		Add<ReleaseMeObject>(tree);
		GameObject rock = AsPrefab(Model(Make("rock"), 2, 2, 2, "rock"));
		rock.tag = "DeathCollider";
		Add<Rigidbody>(rock);
		Add<AgressiveRock>(rock);
		Box(rock, 2, 2, 2, 1);
		GameObject catBox = AsPrefab(Model(Make("catBox"), 1.5f, 1.5f, 1.5f, "box"));
		Add<Rigidbody>(catBox, r => r.isKinematic = true);
		Add<CatBox>(Sound(catBox, "meow0", 1).gameObject, c => { c.miaus = new[] { Clip("meow0", 1), Clip("meow1", 1), Clip("meow2", 1) }; c.treshhold = 5; });
		Box(catBox, 1.5f, 1.5f, 1.5f, 0.75f);
		GameObject truck = AsPrefab(Model(Make("fireTruck"), 3, 3, 8, "fireTruck"));
		Add<TooClose>(truck, t => {
			t.totalBlinkTime = 3; t.blinkTime = 0.2f; t.audioSource = Sound(Make("siren", truck.transform), "siren", 3);
			t.light1 = Model(Make("light1", truck.transform, -1, 3, 0), 0.3f, 0.3f, 0.3f, "blueLight").GetComponent<Renderer>();
			t.light2 = Model(Make("light2", truck.transform, 1, 3, 0), 0.3f, 0.3f, 0.3f, "blueLight").GetComponent<Renderer>();
		});
		Add<EnemyMovement>(truck, e => { e.speed = 5; e.moveForrward = true; });
		// The trigger, 12 x 4 x 30, reaches well beyond the 3 x 3 x 8 truck.
		Box(truck, 12, 4, 30, 2, true);
		GameObject gate = AsPrefab(Make("armGate"));
		Add<MoveArm>(gate, a => { a.baseRotation = 0; a.extendedRotation = 90; a.Arm = Model(Make("arm", gate.transform, -8, 2, 0), 8, 0.5f, 0.5f, "arm").transform; });
		// Gate and finish triggers are 20 wide, the whole width of the road.
		Box(gate, 20, 4, 2, 2, true);
		GameObject crate = AsPrefab(Model(Make("crate"), 1.5f, 1.5f, 1.5f, "crate"));
		Add<Rigidbody>(crate);
		Add<launchOnCollision>(crate, l => { l.force = new Vector3(0, 5, 2); l.top = Model(Make("lid", crate.transform, 0, 0.8f, 0), 1.5f, 0.1f, 1.5f, "crate").transform; });
		GameObject finish = AsPrefab(Make("finishLine"));
		Add<FinishedGame>(finish);
		Box(finish, 20, 5, 1, 2, true);

		var tiles = new GameObject[7];
		for (int i = 0; i < tiles.Length; i++) {
			tiles[i] = Make("tile" + i, worlds);
			Add<ReleaseMeWorld>(tiles[i]);
			Add<objectInstantiater>(Make("items", tiles[i].transform));
			// The last tile gets no Tiler; its road is the single box 120 long below.
			if (i < 6) Add<Tiler>(tiles[i], t => { t.prefab = piece.transform; t.tiles = 6; t.lastTileIndex = 0; });
		}
		// Slot x lies within the road's half width of 10, and z within the tile's 0 to 120.
		Slots(tiles[0], (coin, 0, 20), (coin, 0, 25), (coin, 0, 30), (ramp, 0, 70), (barrier, 4, 100), (tree, -9, 60));
		Cone(tiles[0], -1, 45);
		Slots(tiles[1], (coin, 0, 10), (coin, 0, 20), (coin, 0, 30), (coin, 0, 40), (coin, 0, 50), (gas, 0, 70), (rock, 7, 90), (tree, 9, 30));
		Slots(tiles[2], (coin, -3, 20), (coin, -3, 30), (coin, -3, 40), (truck, 6, 40), (catBox, 0, 90), (tree, -9, 100));
		Cone(tiles[2], 3, 60);
		Slots(tiles[3], (coin, 0, 10), (coin, 0, 20), (coin, 0, 30), (gate, 0, 60), (crate, -6, 80), (gas, 0, 100));
		Slots(tiles[4], (coin, 3, 20), (coin, 3, 30), (coin, 3, 40), (barrier, -5, 60), (gas, 0, 90), (tree, 9, 50));
		Slots(tiles[5], (coin, 0, 30), (coin, 0, 40), (gas, 0, 60), (tree, -9, 20), (tree, 9, 80));
		Cone(tiles[5], 2, 100);
		// At x 12 the billboard stands past the road's edge at 10.
		GameObject billboard = Make("billboard", tiles[5].transform, 12, 0, 50);
		Add<PositionTile>(billboard, p => { p.positionThisTile = true; p.model = Model(Make("board", billboard.transform), 6, 3, 0.2f, "billboard").transform; });
		Slots(tiles[6], (coin, 0, 20), (coin, 0, 40), (gas, 0, 60), (finish, 0, 100));
		GameObject road = Make("road", tiles[6].transform);
		road.layer = 10;
		Box(road, 20, 1, 120, -0.5f).center = new Vector3(0, -0.5f, 60);
		// Start and end mark the tile's two ends, at z 0 and 120.
		Add<setModel>(tiles[6], s => { s.start = Make("start", tiles[6].transform).transform; s.end = Make("end", tiles[6].transform, 0, 0, 120).transform; });

		// The editor's part: the Tilers lay their roads in an edit-mode frame, then the menus bake.
		Engine.EditFrame();
		Host.Menu(tiles[6], "Update Model");
		foreach (var tile in tiles) {
			Host.Menu(tile.transform.Find("items").gameObject, "Do Update");
			Host.Menu(tile, "Update WorldData");
			Host.Menu(tile, "Find All Objects");
		}
		return tiles;
	}

	static void Slots(GameObject tile, params (GameObject prefab, float x, float z)[] slots) {
		// This relies on the items child each tile got in Tiles. Without one, Find gives null and
		// the slot would land at the scene root.
		foreach (var (prefab, x, z) in slots)
			Add<Prefab>(Make(prefab.name + "Slot", tile.transform.Find("items"), x, 0, z), p => p.prefab = prefab);
	}

	/// <summary>Cones stand in the tile itself: ReleaseMeWorld finds them by their name.</summary>
	static void Cone(GameObject tile, float x, float z) {
		GameObject cone = Model(Make("cone", tile.transform, x, 0, z), 0.6f, 1, 0.6f, "cone");
		Add<Rigidbody>(cone);
		Add<launchOnPlayerCollision>(cone, l => { l.force = new Vector3(0, 4, 6); l.randomX = true; l.XMin = 2; l.XMax = 5; });
		Box(cone, 0.6f, 1, 0.6f, 0.5f, true);
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var g = new GameObject(name);
		// The parent is set first, then localPosition, so x, y and z are relative to the parent:
		// light1 stands 1 left of and 3 above the truck's origin.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static T Add<T>(GameObject g, Action<T> set = null) where T : Component {
		T c = g.AddComponent<T>();
		// For an object already live, AddComponent has called OnEnable before these values are
		// set.
		set?.Invoke(c);
		return c;
	}
	static GameObject AsPrefab(GameObject g) {
		Engine.KeepAsPrefab(g);
		return g;
	}
	static T Button<T>(string name, GameObject parent, Action<T> set = null) where T : MonoBehaviour {
		GameObject button = Model(Make(name, parent.transform), 2, 1, 0.2f, "button");
		// A box matching the button's model, so a click can hit it.
		Box(button, 2, 1, 0.2f);
		return Add(button, set);
	}
	static GameObject Model(GameObject g, float width, float height, float depth, string material) {
		// The bounds are centred at half the height, so a model stands on its origin: a tree 6
		// high spans y 0 to 6.
		Add<MeshFilter>(g, f => f.sharedMesh = new Mesh { name = material, bounds = new Bounds(new Vector3(0, height / 2, 0), new Vector3(width, height, depth)) });
		Add<Renderer>(g, r => r.material = new Material { name = material });
		return g;
	}
	static BoxCollider Box(GameObject g, float width, float height, float depth, float centerY = 0, bool trigger = false) =>
		Add<BoxCollider>(g, b => { b.size = new Vector3(width, height, depth); b.center = new Vector3(0, centerY, 0); b.isTrigger = trigger; });
	static GameObject Anim(GameObject g, params string[] clips) {
		Add<Animation>(g, a => a.clipNames.AddRange(clips));
		return g;
	}
	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };
	static AudioSource Sound(GameObject g, string clip, float length, bool loop = false) =>
		Add<AudioSource>(g, a => { a.clip = Clip(clip, length); a.loop = loop; });
	/// <summary>
	/// A null name gives no texture, and Show lists no panel without one.
	/// </summary>
	static Texture2D Picture(string name) => name == null ? null : new Texture2D { name = name };
	/// <summary>A text at x and y across the screen (0..1), 200 by 40 pixels around that point.</summary>
	static GUIText Label(string name, Transform parent, float x, float y, string text = "") =>
		Add<GUIText>(Make(name, parent, x, y), t => { t.text = text; t.pixelInset = new Rect(-100, -20, 200, 40); });
	static GUITexture Panel(string name, Transform parent, Rect pixels, string picture) =>
		Add<GUITexture>(Make(name, parent), t => { t.pixelInset = pixels; t.texture = Picture(picture); });
}
