/*
 * Runs each level's script in a fresh world built by Scenes and prints the state it leaves behind.
 * Most blocks follow the same order. First the level is built, then one Player.Frame runs each new
 * behaviour's Start. A direct call, key or click then starts what is checked, and Player.Run
 * advances a count of 1/60 s frames before fields are read back. A key or click set with Press or
 * Click is seen only by the next Frame, which then clears it.
 */
using System;
using System.Linq;
using UnityEngine;

// Plays the engine's part for every job: builds its level, sets it going as the level would, runs
// frames until it ends and prints what came of it.
static float Deg(float s, float w) => MathF.Round(2 * MathF.Atan2(s, w) * Mathf.Rad2Deg);
static string Cam() => Camera.main.transform.position.ToString();

Scenes.Hub03();
// Start and the Return press share the first frame; Space, which Scenes.Hub03 wires to
// Hub03.SomeAction, comes on the second.
Player.Press(KeyCode.Return);
Player.Frame();
Player.Press(KeyCode.Space);
Player.Frame();
Console.WriteLine($"Hub03: time scale {Time.timeScale} while paused");
// Run takes (int)(seconds × 60) frames, so 0.1 s is 6 frames.
Player.Run(0.1f);
Console.WriteLine($"Hub03: time scale {Time.timeScale} after");

foreach (var mode in new[] { RenderMode.Normal, RenderMode.Voxel })
{
	var maze = Scenes.Maze();
	// Set once SettingsMgr.Inst exists (its Awake runs inside AddComponent) and before the first
	// frame, so Start already sees the mode.
	SettingsMgr.Inst.Mode = mode;
	Player.Frame();
	maze.DoMountainMoverFX(null);
	Player.Run(3);
	string during = Cam();
	Player.Run(6);
	Console.WriteLine($"Maze ({mode}): camera {during} in the cutscene, {Cam()} after; mover {maze.mountainMoverPlayer.GetComponent<Animation>().clip}, door {maze.outDoor.GetComponent<Animation>().clip}, "
		+ $"wake screen {maze.mountainMoverScreen.sharedMaterial.mainTexture == maze.wakeScreen}, chassis {maze.mountainMoverChasis.sharedMaterial.color.g}, sound {maze.moutainMoverPowerUpSound.isPlaying}, time scale {Time.timeScale}");
}

var maze02 = Scenes.Maze02();
Player.Frame();
maze02.DoBossFlourish(null);
maze02.DoBossFlourish(null);
Player.Run(8);
Console.WriteLine($"Maze02: ball at {GameObject.Find("Ball").transform.position}, crabot kinematic {maze02.crabot.GetComponent<Rigidbody>().isKinematic}, "
	+ $"rig {maze02.crabot.GetComponentInChildren<Animation>().clip}, steps at {maze02.steps.transform.position} active {maze02.steps.active}, camera {Cam()}, time scale {Time.timeScale}");

var maze03 = Scenes.Maze03();
Player.Frame();
maze03.outlet.Charge(null);
Player.Run(1);
Console.WriteLine($"Maze03: charged while off, time scale {Time.timeScale}; outlet {maze03.outlet.GetComponentInChildren<Renderer>().sharedMaterial.color.g:0.00}");
maze03.OnScreenFlipped(null);
Player.Run(4);
Console.WriteLine($"Maze03: screen flipped, outlet {maze03.outlet.GetComponentInChildren<Renderer>().sharedMaterial.color.g:0.00} on {maze03.outlet.enabled}");
maze03.outlet.Charge(null);
Player.Run(12);
var joint = maze03.doorJoint;
Console.WriteLine($"Maze03: boss cutscene, door at {joint.position} turned {Deg(joint.localRotation.y, joint.localRotation.w)}, {joint.GetComponentInChildren<Animation>().clip}; "
	+ $"rotors {Deg(maze03.rotor1.localRotation.z, maze03.rotor1.localRotation.w)} {Deg(maze03.rotor2.localRotation.z, maze03.rotor2.localRotation.w)}, spiral {maze03.spiralZap.duration}, camera {Cam()}, time scale {Time.timeScale}");

var core = Scenes.PlanetCore();
Player.Frame();
core.OnZap(null);
string order = "";
// Only an Application.LoadLevel call ends this loop, since each fresh world starts with no level
// name.
while (Application.loadedLevelName == null)
{
	Player.Frame();
	// The Petals transform comes first in this list; each petal's name is added the first frame
	// its x rotation leaves 0, which records the opening order.
	foreach (Transform petal in core.flowerPetalsParent.GetComponentsInChildren<Transform>())
		if (petal.localRotation.x != 0 && !order.Contains(petal.gameObject.name)) order += petal.gameObject.name + " ";
}
Player.Run(4);
// Skip(1) drops the Petals transform itself, leaving the five petals.
Console.WriteLine($"PlanetCore: opened {order}each turned {string.Join(" ", core.flowerPetalsParent.GetComponentsInChildren<Transform>().Skip(1).Select(p => Deg(p.localRotation.x, p.localRotation.w)))}; "
	+ $"stars {core.starParticles.maxSize:0.0}, laser {core.laserCannonFX.active}, rotor {Deg(core.flowerRotor.localRotation.y, core.flowerRotor.localRotation.w)}, sound {core.powerupSFX.isPlaying}, level {Application.loadedLevelName}");

Scenes.BundleTest();
Player.Frame();

var debug = Scenes.DebugTimeControl();
Console.WriteLine($"DebugTimeControl: gone on wake {debug.GetComponent<DebugTimeControl>() == null}");

var gen = Scenes.GenCubes();
// Each click gets its own frame because GUI.Button sees it only in that frame's OnGUI; nine clicks
// in all, each at y = 20.
foreach (var (x, clicks) in new[] { (20, 2), (260, 1), (20, 1), (140, 1), (20, 1), (140, 2), (20, 1) })
	for (int i = 0; i < clicks; i++) { Player.Click(x, 20); Player.Frame(); }
Texture2D copy = (Texture2D)gen.GetComponentsInChildren<Renderer>().Last().sharedMaterial.mainTexture;
Console.WriteLine($"GenCubes: {gen.cubeCount} cubes, duplicated per size {string.Join(" ", gen.texCount)}, size {gen.currentTexture}, last copy {copy.GetPixel(0, 0).g}/{copy.GetPixel(0, 256).g}");

foreach (var url in new[] { "market://details?id=example", "" })
{
	var config = Scenes.Market(url);
	config.GetComponent<GoToMarketTest>().GoToMarket(config);
}

var jack = Scenes.JackFX();
Player.Frame();
string start = Cam();
Player.Run(2);
Console.WriteLine($"JackFX: {jack.GetComponentsInChildren<MeshFilter>().Length} segments of {jack.GetComponentInChildren<MeshFilter>().mesh.vertices.Length} vertices; camera {start} then {Cam()}");
