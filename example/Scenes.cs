/*
 * Builds each level's objects for Run. World wipes everything and adds the managers and a camera,
 * Level adds Cordy on top, and one builder per level adds that level's script and fills its fields
 * with fresh objects. The helpers Obj, Add, Shape, Sparks and Animated make objects in the forms
 * those scripts look up. Each component's Awake runs inside AddComponent, before the builder sets
 * its fields, so filled fields are only seen from Start on, in the first Player.Frame.
 */
using UnityEngine;

/// <summary>
/// The engine's part: each builder makes what a job's level holds, its objects, components, field
/// values and dispatcher wiring, in a fresh world.
/// </summary>
public static class Scenes
{
	public static GameObject Obj(string name, Transform parent = null)
	{
		var g = new GameObject(name);
		// if (parent) is false for null or a destroyed transform, leaving the object at the root;
		// setting parent keeps the child's world position rather than moving it to the parent.
		if (parent) g.transform.parent = parent;
		return g;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	public static Renderer Shape(string name, Transform parent = null)
	{
		var r = Add<MeshRenderer>(name, parent);
		// Each shape gets its own Material, so a colour or texture set on one shape leaves the
		// others unchanged.
		r.sharedMaterial = new Material();
		return r;
	}

	public static ZapFX Sparks(string name, int count, Transform parent = null)
	{
		var zap = Add<ZapFX>(name, parent);
		// Sparks start disabled; ZapFX.Zap enables every child renderer and its Hide coroutine
		// disables them again after duration seconds.
		for (int i = 0; i < count; i++) Shape("spark" + i, zap.transform).enabled = false;
		return zap;
	}

	public static AnimationPlayer Animated(GameObject g)
	{
		// Animation must be on the same object, because AnimationPlayer.BlendTo and Pause look it
		// up with GetComponent.
		g.AddComponent<Animation>();
		return g.AddComponent<AnimationPlayer>();
	}

	public static Door Door(Transform parent = null)
	{
		var door = Add<Door>("Door", parent);
		Animated(door.gameObject);
		return door;
	}

	/// <summary>
	/// lookAt stays zero, so the camera aims at the target itself; rotationEasing 0.2 turns it a
	/// fifth of the remaining angle each frame, and View(cordy, 2, -4) sits 2 up and 4 back along
	/// -z.
	/// </summary>
	public static CordyCamera.Attribs View(Transform target, float y, float z) => new() { target = target, position = new(0, y, z), rotationEasing = 0.2f };

	/// <summary>A fresh world with the managers and the main camera.</summary>
	public static void World()
	{
		// Clear marks every old object dead, empties the frame loop's lists and resets timeScale,
		// real time and the loaded level name, so nothing from an earlier level survives.
		Player.Clear();
		var managers = Obj("Managers");
		managers.AddComponent<PauseManager>();
		managers.AddComponent<RealTime>();
		managers.AddComponent<SettingsMgr>();
		managers.AddComponent<MetagameHelper>();
		managers.AddComponent<ResultUI>();
		// Camera.main returns the first active object with an enabled Camera, and after Clear this
		// is the only one.
		Add<Camera>("Main Camera");
	}

	/// <summary>A world with Cordy, whom the camera follows.</summary>
	public static Cordy Level()
	{
		World();
		var cordy = Add<Cordy>("Cordy");
		cordy.gameObject.AddComponent<CordyCamera>().attribs = View(cordy.transform, 2, -4);
		cordy.gameObject.AddComponent<CordyInput>();
		var sfx = Add<CordySFX>("SFX", cordy.transform);
		sfx.charge = sfx.gameObject.AddComponent<AudioSource>();
		return cordy;
	}

	public static KeystrokeEvent Hub03()
	{
		Level();
		var hub = Add<Hub03>("Hub03");
		var keystroke = hub.gameObject.AddComponent<KeystrokeEvent>();
		keystroke.key = KeyCode.Space;
		keystroke.onKeyDown += hub.SomeAction;
		return keystroke;
	}

	public static Maze Maze()
	{
		Level();
		var maze = Add<Maze>("Maze");
		var mover = Obj("MountainMover");
		maze.mountainMoverPlayer = Animated(mover);
		maze.mountainMoverChasis = Shape("Chassis", mover.transform);
		Shape("Leg", mover.transform);
		maze.mountainMoverScreen = Shape("Screen", maze.mountainMoverChasis.transform);
		maze.mountainMoverZapFX = Sparks("Zap", 3);
		maze.mountainMoverLegZapFX = Sparks("LegZap", 2);
		maze.mountainMoverLookAt = Obj("LookAt", mover.transform).transform;
		maze.sleepScreen = new Texture2D(64, 64);
		maze.wakeScreen = new Texture2D(64, 64);
		maze.chasisMat = new Material();
		maze.outDoor = Door();
		maze.moutainMoverPowerUpSound = maze.gameObject.AddComponent<AudioSource>();
		maze.cameraAttribs = View(maze.mountainMoverLookAt, 4, -8);
		return maze;
	}

	public static Maze02 Maze02()
	{
		Level();
		var maze = Add<Maze02>("Maze02");
		var boss = Add<AudioSource>("Boss");
		boss.gameObject.AddComponent<SharedSoundFX>();
		maze.cameraSettings = View(boss.transform, 3, -6);
		maze.crabot = Obj("Crabot");
		maze.crabot.transform.position = new(5, 0, 2);
		maze.crabot.AddComponent<Rigidbody>();
		maze.crabot.AddComponent<SimpleCrabotInput>();
		Animated(Obj("Rig", maze.crabot.transform));
		maze.steps = Obj("Steps");
		// Player.Frame skips inactive objects, so the steps get no Update until something sets
		// active back to true.
		maze.steps.active = false;
		maze.socket = Obj("Socket").transform;
		maze.socket.position = new(0, 1, 3);
		var sparksParent = Obj("SparksParent").transform;
		sparksParent.position = new(0, 2, -3);
		// Parenting keeps world position, so these sparks stay at the world origin, with local
		// position (0, -2, 3) under a parent at (0, 2, -3).
		maze.sparks = Sparks("Sparks", 3, sparksParent);
		maze.secondarySparks = Sparks("Sparks2", 2);
		var ball = Add<Outlet>("BallDynamicRed(Clone)");
		Shape("Ball", ball.transform);
		Add<Collider>("Hit", ball.transform);
		return maze;
	}

	public static Maze03 Maze03()
	{
		Level();
		var maze = Add<Maze03>("Maze03");
		maze.screen = Shape("Screen");
		maze.outlet = Add<Outlet>("Outlet");
		Shape("Plug", maze.outlet.transform);
		Shape("Light", maze.outlet.transform);
		maze.cameraAttribs = View(maze.outlet.transform, 2, -3);
		maze.flourishAttribs = View(Obj("Boss").transform, 5, -10);
		maze.spiralZap = Sparks("Spiral", 4);
		// ZapFX.Zap's GetComponent<Parametric>() finds this Helix and spreads the 4 sparks at u =
		// 0, 1/3, 2/3 and 1. With radius 1, height 4 and two turns, u = 1/3 gives 240° and (-0.5,
		// 1.33, -0.87).
		maze.spiralZap.gameObject.AddComponent<Helix>();
		maze.secondarySparks = Sparks("Sparks2", 2);
		maze.thirdSparks = Sparks("Sparks3", 2);
		maze.doorSparks = Sparks("DoorSparks", 2);
		maze.rotor1 = Obj("Rotor1").transform;
		maze.rotor2 = Obj("Rotor2").transform;
		maze.doorSpline = Add<Parametric>("DoorSpline");
		// Points are relative to the spline object, so with it at (10, 0, 0) the path runs through
		// (10, 0, 0), (10, 0, 2) and (13, 0, 2).
		maze.doorSpline.points = new Vector3[] { new(0, 0, 0), new(0, 0, 2), new(3, 0, 2) };
		maze.doorSpline.transform.position = new(10, 0, 0);
		maze.doorJoint = Obj("DoorJoint").transform;
		maze.doorJoint.position = new(10, 0, -1);
		Door(maze.doorJoint);
		return maze;
	}

	public static PlanetCore PlanetCore()
	{
		Level();
		var core = Add<PlanetCore>("PlanetCore");
		core.flowerRotor = Obj("Rotor").transform;
		core.flowerPetalsParent = Obj("Petals", core.flowerRotor).transform;
		for (int i = 1; i <= 5; i++) Obj("petal" + i, core.flowerPetalsParent);
		core.starParticles = Add<ParticleEmitter>("Stars");
		core.starParticles.gameObject.AddComponent<ParticleRenderer>();
		core.starParticles.gameObject.active = false;
		core.laserCannonFX = Obj("LaserCannon");
		core.laserCannonFX.active = false;
		core.powerupSFX = core.gameObject.AddComponent<AudioSource>();
		return core;
	}

	public static InventoryMgr BundleTest()
	{
		World();
		var inventory = Add<InventoryMgr>("Inventory");
		inventory.Materials = new[] { new InventoryMgr.Record { id = "iron" }, new InventoryMgr.Record { id = "copper" }, new InventoryMgr.Record { id = "glass" } };
		inventory.gameObject.AddComponent<BundleTest>();
		return inventory;
	}

	public static GameObject DebugTimeControl()
	{
		World();
		var g = Obj("Debug");
		g.AddComponent<DebugTimeControl>();
		return g;
	}

	public static GenCubes GenCubes()
	{
		World();
		var gen = Add<GenCubes>("GenCubes");
		gen.fpsDisplay = gen.gameObject.AddComponent<GUIText>();
		gen.textures = new[] { new Texture2D(512, 512), new Texture2D(1024, 1024), new Texture2D(2048, 2048) };
		foreach (var texture in gen.textures) texture.SetPixel(0, 0, Color.red);
		return gen;
	}

	public static WWWConfig Market(string url)
	{
		World();
		var config = Add<WWWConfig>("Config");
		config.data["MarketUrl"] = url;
		config.data["EditorDammy"] = "https://example.com/editor";
		config.gameObject.AddComponent<GoToMarketTest>();
		return config;
	}

	public static JackFX JackFX()
	{
		World();
		var spline = Add<Parametric>("Tunnel");
		// The last point repeats the first, closing a 10 by 10 square; with 5 points each of the 4
		// sides spans 0.25 of u, so u = 0.3 gives f = 1.2 and (2, 0, 10).
		spline.points = new Vector3[] { new(0, 0, 0), new(0, 0, 10), new(10, 0, 10), new(10, 0, 0), new(0, 0, 0) };
		var jack = spline.gameObject.AddComponent<JackFX>();
		jack.mat = new Material();
		return jack;
	}
}
