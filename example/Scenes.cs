// The game's scenes and prefabs, laid out in code with the objects each script finds by name or tag and
// the references Unity's Inspector would set. Art is a blank placeholder: plain renderers, no meshes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Lays out the game's prefabs and scenes in code, as objects, components and field values that the
/// game scripts read. Register builds the prefabs into a name-keyed table and publishes the cars
/// and button sound to Engine.Resources. Build, which the host installs as Engine.SceneBuilder,
/// makes one scene's objects for the engine to activate, and it must run after Register because
/// scenes look prefabs up in that table. The two share the roots list: while it is non-null, every
/// parentless object made through Obj is gathered as a scene root, and it is null during Register
/// so prefabs stay out of every scene. Set fills script fields by name from alternating name and
/// value pairs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Gathers parentless objects while Build runs and is null at all other times, so objects made
	/// then belong to no scene list.
	/// </summary>
	static List<GameObject> roots;
	/// <summary>
	/// Filled by Register and read by Prefab and by direct lookups; a name that was never
	/// registered throws KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>Checkpoints of every track: the finish line first, then round the loop.</summary>
	public static readonly Vector3[] CheckpointPositions =
		{ new Vector3(0, 0, 0), new Vector3(0, 0, 200), new Vector3(100, 0, 200), new Vector3(100, 0, 0) };
	/// <summary>
	/// The game manager is placed here and the AI cars line up beside it, at z -10, ten units
	/// behind the finish checkpoint at the origin.
	/// </summary>
	public static readonly Vector3 StartPosition = new Vector3(0, 0, -10);

	/// <summary>Sets fields by name, as the Inspector does.</summary>
	public static void Set(object target, params object[] namesAndValues)
	{
		// Arguments alternate field name and value, so an odd count throws
		// IndexOutOfRangeException. GetField finds only public fields, and a name with no such
		// field returns null, so SetValue then throws.
		for (int i = 0; i < namesAndValues.Length; i += 2)
			target.GetType().GetField((string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
	}

	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		// A root joins roots only while a scene is being built; under Register it stays a loose
		// prefab. A child is attached to its parent instead.
		if (parent is null) { if (roots != null) roots.Add(g); }
		else g.transform.parent = parent;
		// This is set after parenting, so the position is relative to the parent; for example, a
		// wheel sits at (-0.8, 0, 1.2) from the car's origin.
		g.transform.localPosition = position;
		return g;
	}

	static T With<T>(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = "Untagged") where T : Component
	{
		return Obj(name, parent, position, tag).AddComponent<T>();
	}

	static GUIText Text(string name, string text = "") { var t = With<GUIText>(name); t.text = text; return t; }
	static GUITexture Button(string name) { return With<GUITexture>(name); }
	/// <summary>
	/// Register must already have made the named prefab, or the lookup throws.
	/// </summary>
	static Transform Prefab(string name) { return prefabs[name].transform; }

	/// <summary>Makes the prefabs; Car1–Car3 and buttonSound are what Resources.Load hands out. With
	/// secondController the player's cars drive with CarControl1 instead of CarControl.</summary>
	public static void Register(bool secondController = false)
	{
		// Clearing roots keeps the prefabs below out of any scene. Clearing the table means a
		// second call, such as the host's controller command, replaces every prefab instead of
		// mixing old and new ones.
		roots = null;
		prefabs.Clear();
		var sound = Obj("buttonSound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SFXvolume>();
		sound.AddComponent<buttonsound>();
		prefabs["buttonSound"] = sound;
		var music = Obj("MenuMusic", tag: "Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicMenu>();
		prefabs["MenuMusic"] = music;
		prefabs["BannerAd"] = Obj("BannerAd", tag: "BannerAd");
		prefabs["BannerAd"].AddComponent<AdBannerdestroy>();
		prefabs["InterstitialAd"] = Obj("InterstitialAd", tag: "InterstitialAd");
		// Order matters here: Rocket reads the Explosion prefab through Prefab, and each player
		// car's weapon takes the Rocket prefab's rigidbody.
		var explosion = Obj("Explosion");
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<destroyTime>();
		prefabs["Explosion"] = explosion;
		prefabs["Rocket"] = Rocket("Rocket", typeof(RocketMovement), typeof(rocketExplosionPlayer));
		prefabs["EnemyRocket"] = Rocket("EnemyRocket", typeof(RocketMovementEnemy), typeof(rocketExplosion));
		// Each pickup is a trigger collider plus its script, stored under the object's own name.
		foreach (var pickup in new[] { Tuple.Create("Coin", typeof(CoinPickupItem)), Tuple.Create("NitroPickup", typeof(NitropickupItems)), Tuple.Create("RocketPickup", typeof(RocketPickupItem)) })
		{
			var g = Obj(pickup.Item1);
			g.AddComponent<Collider>().isTrigger = true;
			g.AddComponent(pickup.Item2);
			prefabs[pickup.Item1] = g;
		}
		for (int n = 1; n <= 3; n++)
		{
			// The models hold only a renderer; the BuyCar and CarUpgrade scenes point their car
			// fields at them.
			prefabs["Car" + n + "Model"] = Obj("Car" + n + "Model");
			prefabs["Car" + n + "Model"].AddComponent<Renderer>();
			prefabs["Car" + n] = PlayerCar(n, secondController);
		}
		// Only these four entries are published. Register never clears Engine.Resources, so a
		// second call overwrites them.
		foreach (var name in new[] { "Car1", "Car2", "Car3", "buttonSound" }) Engine.Resources[name] = prefabs[name];
	}

	static GameObject Rocket(string name, Type movement, Type explosion)
	{
		var g = Obj(name);
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>();
		g.AddComponent<Collider>();
		g.AddComponent(movement);
		// The explosion script receives the Explosion prefab's transform and a clip named boom.
		Set(g.AddComponent(explosion), "explosion", Prefab("Explosion"), "boom", new AudioClip("boom"));
		return g;
	}

	/// <summary>Four wheel colliders, their meshes and a nitro emitter, named as the car scripts
	/// expect them in the Inspector.</summary>
	static object[] Wheels(GameObject car)
	{
		var parts = new List<object>();
		foreach (var w in new[] { "FL", "FR", "RL", "RR" })
		{
			// Letter 0 picks front or rear and letter 1 picks left or right, so "RL" gives (-0.8,
			// 0, -1.2).
			var at = new Vector3(w[1] == 'L' ? -0.8f : 0.8f, 0, w[0] == 'F' ? 1.2f : -1.2f);
			var collider = With<WheelCollider>("Wheel" + w, car.transform, at);
			collider.radius = 0.4f;
			collider.suspensionDistance = 0.2f;
			// The parts come out as alternating pairs ready for Set: wheelFL with its collider,
			// wheelFLTrans with the mesh transform, and so on, ending with nitroEmitter.
			parts.AddRange(new object[] { "wheel" + w, collider, "wheel" + w + "Trans", Obj("wheel" + w + "Mesh", car.transform, at).transform });
		}
		parts.AddRange(new object[] { "nitroEmitter", With<ParticleSystem>("NitroEmitter", car.transform, new Vector3(0, 0, -2)) });
		return parts.ToArray();
	}

	static GameObject PlayerCar(int n, bool secondController)
	{
		var car = Obj("Car" + n, tag: "Player");
		car.AddComponent<Rigidbody>().mass = 1000;
		car.AddComponent<AudioSource>();
		car.AddComponent<Collider>();
		var control = car.AddComponent(secondController ? typeof(CarControl1) : typeof(CarControl));
		// Wheels runs first because it creates the wheel children that the anti-roll scripts below
		// read back. topSpeed is 140 + 10n, so Car1 gets 150, Car2 160 and Car3 170.
		Set(control, Wheels(car));
		Set(control, "topSpeed", 140f + 10 * n, "nitroSound", new AudioClip("nitro"));
		car.AddComponent<Respawn>();
		// Indices 0 and 1 are used as the front left and right wheels and 2 and 3 as the rear
		// pair, matching the FL, FR, RL, RR order in which Wheels adds them.
		var wheels = car.GetComponentsInChildren(typeof(WheelCollider));
		Set(car.AddComponent<antiRollFront>(), "WheelL", wheels[0], "WheelR", wheels[1]);
		Set(car.AddComponent<antiRollBars>(), "WheelL", wheels[2], "WheelR", wheels[3]);
		Set(car.AddComponent<playSound>(), "nitroSound", new AudioClip("nitro"));
		// A separate child sphere of radius 1.5, tagged PlayerColl, sits alongside the car's own
		// collider.
		With<SphereCollider>("PlayerColl", car.transform, tag: "PlayerColl").radius = 1.5f;
		// Aim sits 30 units ahead of the car and carries a trigger collider.
		With<CarAim>("Aim", car.transform, new Vector3(0, 0, 30)).gameObject.AddComponent<Collider>().isTrigger = true;
		Set(With<weapon>("Weapon", car.transform, new Vector3(0, 0.5f, 2.5f)), "rocket", prefabs["Rocket"].rigidbody);
		return car;
	}

	/// <summary>Builds the named scene's objects; the engine then makes them live.</summary>
	public static IEnumerable<GameObject> Build(string level)
	{
		// A fresh list, so every parentless object made below is gathered as a root of this scene.
		roots = new List<GameObject>();
		// Every scene gets this camera; Camera.main finds it by the MainCamera tag.
		With<Camera>("Main Camera", tag: "MainCamera");
		switch (level)
		{
			case "MainMenu": MainMenu(); break;
			case "Quit": Set(With<quitMenu>("quitMenu"), "yes", Text("yes", "YES"), "no", Text("no", "NO")); break;
			case "Leave": Set(With<leaveGame>("leaveGame"), "leave", Text("leave", "LEAVE"), "restart", Text("restart", "RESTART"), "back", Text("back", "BACK")); break;
			case "Lobby": Lobby(); break;
			case "BuyCar":
				Set(With<BuyCarYesNo>("BuyCarYesNo"), "yes", Text("yes"), "no", Text("no"), "title", Text("title"), "spawnPoint", Obj("spawnPoint").transform,
					"car1", Prefab("Car1Model"), "car2", Prefab("Car2Model"), "car3", Prefab("Car3Model"));
				break;
			case "CarUpgrade": CarUpgrade(); break;
			case "TrackSelect":
				Set(With<TrackSelect>("TrackSelect"), "leftButton", Button("leftButton"), "rightButton", Button("rightButton"), "selectButton", Button("selectButton"),
					"buyButton", Button("buyButton"), "backButton", Button("backButton"), "locked", Button("locked"), "currCoinsGUI", Text("currCoinsGUI"),
					"priceGUI", Text("priceGUI"), "trackPrize", Text("trackPrize"), "dataGUI", Text("dataGUI"), "noCoinsGUI", Text("noCoinsGUI", "NOT ENOUGH COINS"));
				break;
			case "BuyTrack": Set(With<buyTrack>("buyTrack"), "yes", Text("yes"), "no", Text("no"), "title", Text("title")); break;
			case "loading": With<loading>("loading"); Text("loadingText", "LOADING..."); break;
			case "TrackEnd":
				var trophy = With<Renderer>("trophy");
				Set(With<TrackEnd>("TrackEnd"), "continu", Text("continu"), "restart", Text("restart"), "title", Text("title"), "trophy", trophy.gameObject);
				break;
			case "BuyCoins":
				Set(With<BuyCoins>("BuyCoins"), "pack1", Button("pack1"), "pack2", Button("pack2"), "pack3", Button("pack3"), "pack4", Button("pack4"),
					"back", Text("back"), "title", Text("title"));
				break;
			case "NotEnoughMoney": Set(With<NotEnoughMoney>("NotEnoughMoney"), "yes", Text("yes"), "no", Text("no"), "title", Text("title")); break;
			case "Credits":
				Set(With<Credits>("Credits"), "intro", new[] { "CREDITS", "PROGRAMMING", "ART", "MUSIC", "THANKS FOR PLAYING" });
				break;
			// Only Level3 passes true, which adds the script n in place of Inventory; otherwise
			// the four levels share one layout.
			case "Level1": case "Level2": case "Level3": case "Level4": Race(level == "Level3"); break;
			// LoadNow catches this ArgumentException, logs it and keeps the current scene.
			default: throw new ArgumentException("no scene named " + level);
		}
		// The list is handed over and roots is nulled, so objects made later through Obj are not
		// added to a scene already returned.
		var built = roots;
		roots = null;
		return built;
	}

	static void MainMenu()
	{
		var menu = With<MainMenu>("MainMenu");
		var sfx = Text("sfx", "SFX");
		// These two texts are centred at x 520, at y 123 and 51. The other texts keep a zero
		// pixelOffset, so their boxes centre on the bottom-left corner.
		sfx.pixelOffset = new Vector2(520, 123);
		var music = Text("music", "MUSIC");
		music.pixelOffset = new Vector2(520, 51);
		Set(menu, "startGame", Text("startGame", "START"), "quitGame", Text("quitGame", "QUIT"), "sfx", sfx, "music", music,
			"startButt", Button("startButt"), "startButtD", Button("startButtD"), "quitButt", Button("quitButt"), "quitButtD", Button("quitButtD"),
			"logoD9", Button("logoD9"), "logoEvbenia", Button("logoEvbenia"), "click", new AudioClip("click"), "clickSound", prefabs["buttonSound"]);
		// MusicManager receives the MenuMusic prefab itself, which Build never activates.
		Set(With<MusicManager>("MusicManager"), "MenuMusic", prefabs["MenuMusic"]);
		AdLoaders();
	}

	static void AdLoaders()
	{
		var ads = Obj("AdLoader");
		Set(ads.AddComponent<AdbannerLoader>(), "BannerAd", prefabs["BannerAd"]);
		Set(ads.AddComponent<InterstitialAdLoader>(), "InterstitialAd", prefabs["InterstitialAd"]);
	}

	static void Lobby()
	{
		Set(With<CarSelect>("CarSelect"), "leftButton", Button("leftButton"), "rightButton", Button("rightButton"), "selectButton", Button("selectButton"),
			"buyButton", Button("buyButton"), "backButton", Button("backButton"), "locked", Button("locked"), "currCoinsGUI", Text("currCoinsGUI"),
			"accGUI", Text("accGUI"), "topGUI", Text("topGUI"), "dataGUI", Text("dataGUI"), "priceGUI", Text("priceGUI"),
			"noCoinsGUI", Text("noCoinsGUI", "NOT ENOUGH COINS"));
		// Three bare model renderers in a row at x 0, 10 and 20, named like the prefab models.
		for (int n = 1; n <= 3; n++) With<Renderer>("Car" + n + "Model", position: new Vector3(10 * (n - 1), 0, 0));
		var music = Obj("LobbyMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicvolumeLobby>();
	}

	static void CarUpgrade()
	{
		Set(With<CarUpgrade>("CarUpgrade"), "upgradeTitle", Text("upgradeTitle"), "buyTorqButtonTXT", Text("buyTorqButtonTXT"),
			"buySpeedButtonTXT", Text("buySpeedButtonTXT"), "buyNitroLvlButtonTXT", Text("buyNitroLvlButtonTXT"), "equipTitle", Text("equipTitle"),
			"buyNitroButtonTXT", Text("buyNitroButtonTXT"), "buyRocketButtonTXT", Text("buyRocketButtonTXT"), "currCoinsGUI", Text("currCoinsGUI"),
			"buyNitroButton", Button("buyNitroButton"), "buyRocketButton", Button("buyRocketButton"), "buyACCButton", Button("buyACCButton"),
			"buyTOPButton", Button("buyTOPButton"), "buyNitroLvlButton", Button("buyNitroLvlButton"), "backButton", Button("backButton"),
			"nextButton", Button("nextButton"), "car1", Prefab("Car1Model"), "car2", Prefab("Car2Model"), "car3", Prefab("Car3Model"));
	}

	/// <summary>A race: the manager and HUD, the named GUI elements, the checkpoints, three AI cars,
	/// respawn points, pickup spawners, zones, props, music and ads. The player's car comes from
	/// Resources when GameManaging wakes.</summary>
	static void Race(bool olderHud)
	{
		var manager = Obj("GameManager", position: StartPosition);
		// The timer text starts out reading GO.
		Set(manager.AddComponent<GameManaging>(), "timerDisplay", Text("timer", "GO"));
		manager.AddComponent<InGamePause>();
		manager.AddComponent(olderHud ? typeof(n) : typeof(Inventory));
		// These elements are created with no references set, so the only way to reach them is by
		// name.
		foreach (var name in new[] { "fireButton", "nitroButton", "reverse", "reverse2", "left", "right", "reset", "next", "wrongWay", "GUIdashboard", "GUIsettings" })
			Button(name);
		foreach (var name in new[] { "guiSpeed", "guiRocket", "guiNitro", "GUIaimLock", "lapCheckpoint", "inventoryText" })
			Text(name);
		Set(With<FPS>("FPS"), "fpstext", Text("fps"));
		// Checkpoint0 to Checkpoint3 sit at CheckpointPositions, each a trigger with a renderer.
		// The same transform array goes to the counter and to every AI car.
		var checkpoints = CheckpointPositions.Select((p, i) =>
		{
			var c = With<Checkpoints>("Checkpoint" + i, position: p);
			c.gameObject.AddComponent<Renderer>();
			c.gameObject.AddComponent<Collider>().isTrigger = true;
			return c.transform;
		}).ToArray();
		With<CheckpointCounterOnPlayer>("CheckpointArray").checkPointArray = checkpoints;
		var aiScripts = new[] { typeof(AIScript1), typeof(AIScript2), typeof(AIScript3) };
		var aiWeapons = new[] { typeof(AIWeapon1), typeof(AIWeapon2), typeof(AIWeapon3) };
		for (int i = 0; i < 3; i++)
		{
			string id = "Enemy" + (i + 1);
			var waypoints = With<PathScript>("Waypoints" + (i + 1));
			// One shared loop of four waypoints, shifted 3 units on x for each car, so Enemy2's
			// first point is (3, 0, 100). For Enemy1 the names run WP10 to WP13.
			var path = new[] { new Vector3(0, 0, 100), new Vector3(50, 0, 230), new Vector3(130, 0, 100), new Vector3(50, 0, -60) }
				.Select((p, k) => With<WayPoint>("WP" + (i + 1) + k, waypoints.transform, p + new Vector3(3 * i, 0, 0))).ToArray();
			// The modulo links the last waypoint back to the first, closing the loop; only the
			// first one is flagged as the start.
			for (int k = 0; k < path.Length; k++) { path[k].next = path[(k + 1) % path.Length]; path[k].isStart = k == 0; }
			Set(waypoints, "waypointContainer", waypoints.gameObject);
			// The x offset is -6 for the first car and 6 * i after that, so the cars stand at x
			// -6, 6 and 12. Each is tagged with its own id.
			var enemy = Obj(id, position: StartPosition + new Vector3(i == 0 ? -6 : 6 * i, 0, 0), tag: id);
			enemy.AddComponent<Rigidbody>().mass = 1000;
			enemy.AddComponent<AudioSource>();
			enemy.AddComponent<Collider>();
			var ai = enemy.AddComponent(aiScripts[i]);
			// As with the player cars, the wheel fields are set first, then the checkpoints and
			// this car's own waypoint container.
			Set(ai, Wheels(enemy));
			Set(ai, "checkPointArray", checkpoints, "waypointContainer", waypoints.gameObject);
			enemy.AddComponent<AIRespawn>();
			enemy.AddComponent<AIavoidance>();
			// The weapon child sits 2.5 ahead and 0.5 up and is given the EnemyRocket prefab's
			// rigidbody.
			Set(Obj("EnemyWeapon" + (i + 1), enemy.transform, new Vector3(0, 0.5f, 2.5f)).AddComponent(aiWeapons[i]),
				"rocket", prefabs["EnemyRocket"].rigidbody);
		}
		var respawns = new[] { new Vector3(0, 0, -20), new Vector3(0, 0, 150), new Vector3(100, 0, 150), new Vector3(100, 0, -20) };
		// Respawn0 to Respawn3 carry only a Rigidbody and the Respawn tag.
		for (int i = 0; i < respawns.Length; i++) With<Rigidbody>("Respawn" + i, position: respawns[i], tag: "Respawn");
		Set(With<CoinsRespawn>("CoinSpawner", position: new Vector3(0, 0, 50)), "coin", prefabs["Coin"]);
		Set(With<NitroRespawn>("NitroSpawner", position: new Vector3(0, 0, 100)), "nitro", prefabs["NitroPickup"]);
		Set(With<RocketRespawn>("RocketSpawner", position: new Vector3(50, 0, 200)), "rocket", prefabs["RocketPickup"]);
		foreach (var zone in new[] { "water", "nitroZone", "brakeZone" })
			With<Collider>(char.ToUpper(zone[0]) + zone.Substring(1), position: new Vector3(50, 0, 100), tag: zone).isTrigger = true;
		var barrel = Obj("Barrel", position: new Vector3(-5, 0, 120), tag: "Barrel");
		barrel.AddComponent<Rigidbody>();
		barrel.AddComponent<Collider>();
		barrel.AddComponent<destroyableRigidbody>();
		var crate = Obj("Crate", position: new Vector3(5, 0, 120));
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<destroyableRigidSleep>();
		var flag = With<Renderer>("Flag", position: new Vector3(0, 5, 0));
		flag.gameObject.AddComponent<TextureAnimation>();
		var music = Obj("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<Musicvolume>();
		var sfx = Obj("SFX");
		sfx.AddComponent<AudioSource>();
		sfx.AddComponent<SFXvolume>();
		AdLoaders();
	}
}
