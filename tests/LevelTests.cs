/*
 * Tests that load level scenes through Scenes, advance them with Player.Frame and Player.Run, and
 * check pauses, camera moves, materials, animations, sounds and level loads. Output captures
 * console text by swapping the global Console.Out. Deg reads a single-axis rotation angle back out
 * of a quaternion. Parallel runs are switched off, because Console.Out, Time.timeScale and
 * Camera.main are shared by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	/// <summary>
	/// Routes Console.Out to a StringWriter while act runs and returns what it wrote. The finally
	/// block puts the previous writer back even if act throws, so a failing test cannot leave
	/// output redirected for later tests.
	/// </summary>
	internal static string Output(Action act)
	{
		var old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try { act(); } finally { Console.SetOut(old); }
		return text.ToString();
	}

	/// <summary>
	/// For a rotation about one axis, that axis's quaternion component is sin(θ/2) and w is
	/// cos(θ/2), so 2·atan2 gives θ. For example, 90° about y gives y = w ≈ 0.7071, atan2 = 45°,
	/// doubled to 90°. Results are meaningless if the rotation mixes axes.
	/// </summary>
	static float Deg(float s, float w) => 2 * MathF.Atan2(s, w) * Mathf.Rad2Deg;

	static Vector3 Cam => Camera.main.transform.position;

	/// <summary>
	/// Space starts a three-step printout that emits one number per frame with timeScale held at 0,
	/// and restores timeScale to 1 after the third step.
	/// </summary>
	[Fact]
	public void Hub03PrintsOneStepAFrameWhilePaused()
	{
		Scenes.Hub03();
		Assert.Equal("1\n", Output(() => { Player.Press(KeyCode.Space); Player.Frame(); }));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("2\n", Output(Player.Frame));
		Assert.Equal("3\n", Output(Player.Frame));
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Before the effect, the leg shares the chassis's material rather than chasisMat. At 3 s the
	/// game is paused with the camera pulled back, and by 9 s the sequence has finished even though
	/// timeScale stayed 0 in between.
	/// </summary>
	[Fact]
	public void MountainMoverPowersUpInRealTimeWhilePausedAndGivesTheCameraBack()
	{
		var maze = Scenes.Maze();
		Player.Frame();
		var leg = maze.mountainMoverChasis.transform.root.Find("Leg").GetComponent<Renderer>();
		Assert.Same(maze.mountainMoverChasis.sharedMaterial, leg.sharedMaterial);
		Assert.NotSame(maze.chasisMat, leg.sharedMaterial);
		Assert.Same(maze.sleepScreen, maze.mountainMoverScreen.sharedMaterial.mainTexture);
		maze.DoMountainMoverFX(null);
		Player.Run(3);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new Vector3(0, 4, -8), Cam);
		var spark = maze.mountainMoverZapFX.GetComponentInChildren<Renderer>();
		Assert.True(spark.enabled);
		Player.Run(6);
		Assert.False(spark.enabled);
		Assert.Equal("bodyUp", maze.mountainMoverPlayer.GetComponent<Animation>().clip);
		Assert.Equal("open", maze.outDoor.GetComponent<Animation>().clip);
		Assert.Same(maze.wakeScreen, maze.mountainMoverScreen.sharedMaterial.mainTexture);
		Assert.Equal(Color.white, leg.sharedMaterial.color);
		Assert.True(maze.moutainMoverPowerUpSound.isPlaying);
		Assert.Equal(new Vector3(0, 2, -4), Cam);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// In voxel mode the camera stays at its default position. With music disabled, the power-up
	/// sound does not play, but the door still opens.
	/// </summary>
	[Fact]
	public void VoxelModeKeepsTheCameraAndMutedMusicSilencesThePowerUp()
	{
		var maze = Scenes.Maze();
		SettingsMgr.Inst.Mode = RenderMode.Voxel;
		Scenes.Add<Jukebox>("Jukebox").IsMusicEnabled = false;
		Player.Frame();
		maze.DoMountainMoverFX(null);
		Player.Run(3);
		Assert.Equal(new Vector3(0, 2, -4), Cam);
		Player.Run(6);
		Assert.False(maze.moutainMoverPowerUpSound.isPlaying);
		Assert.Equal("open", maze.outDoor.GetComponent<Animation>().clip);
	}

	/// <summary>
	/// By 8 s the ball and hit marker sit on the socket and the crabot has become kinematic. Its
	/// flourish animation is left set but disabled, the boss audio is at half volume, and the steps
	/// are active at the crabot's position.
	/// </summary>
	[Fact]
	public void BossFlourishDocksTheBallAndLeavesTheStepsAtTheCrabot()
	{
		var maze = Scenes.Maze02();
		Player.Frame();
		maze.DoBossFlourish(null);
		Player.Run(3);
		Assert.Equal(new Vector3(0, 3, -6), Cam);
		Player.Run(5);
		Assert.Equal(maze.socket.position, GameObject.Find("Ball").transform.position);
		Assert.Equal(maze.socket.position, GameObject.Find("Hit").transform.position);
		Assert.True(maze.crabot.GetComponent<Rigidbody>().isKinematic);
		var rig = maze.crabot.GetComponentInChildren<Animation>();
		Assert.Equal("flourish", rig.clip);
		Assert.False(rig.enabled);
		Assert.Equal(0.5f, GameObject.Find("Boss").GetComponent<AudioSource>().volume);
		Assert.Equal(maze.crabot.transform.position, maze.steps.transform.position);
		Assert.True(maze.steps.active);
		Assert.Equal(new Vector3(0, 2, -4), Cam);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// With no socket, the ball docks at the sparks' parent. A second DoBossFlourish after the
	/// first has finished must not pause the game again.
	/// </summary>
	[Fact]
	public void FlourishRunsOnceAndDocksAtTheSparksWithoutASocket()
	{
		var maze = Scenes.Maze02();
		maze.socket = null;
		Player.Frame();
		maze.DoBossFlourish(null);
		Player.Run(8);
		maze.DoBossFlourish(null);
		Player.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(maze.sparks.transform.parent.position, GameObject.Find("Ball").transform.position);
	}

	/// <summary>
	/// At 2.5 s the outlet is still off while the camera is close in. By 4 s the outlet is enabled,
	/// its light is near full green and the screen is white.
	/// </summary>
	[Fact]
	public void ScreenFlipLightsTheOutletAndTurnsItOnOncePlayResumes()
	{
		var maze = Scenes.Maze03();
		Player.Frame();
		var light = maze.outlet.GetComponentInChildren<Renderer>().sharedMaterial;
		Assert.False(maze.outlet.enabled);
		Assert.Equal(Color.black, light.color);
		maze.OnScreenFlipped(null);
		Player.Run(2.5f);
		Assert.False(maze.outlet.enabled);
		Assert.Equal(new Vector3(0, 2, -3), Cam);
		Player.Run(1.5f);
		Assert.True(maze.outlet.enabled);
		Assert.InRange(light.color.g, 0.95f, 1);
		Assert.Equal(Color.white, maze.screen.sharedMaterial.color);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Charging before the screen flip must not pause the game. After the flip, a charge moves the
	/// door joint along the spline and turns the two rotors by about ±30°. It also places a spark
	/// on the inverted helix, and the door opens one second later.
	/// </summary>
	[Fact]
	public void ChargingTheOnOutletMovesTheDoorAlongTheSplineAndOpensIt()
	{
		var maze = Scenes.Maze03();
		Player.Frame();
		maze.outlet.Charge(null);
		Player.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, maze.spiralZap.duration);
		maze.OnScreenFlipped(null);
		Player.Run(4);
		var joint = maze.doorJoint;
		// Offset of the joint from the spline's start. The door must keep this offset when it
		// reaches the spline's end at parameter 1.
		var offset = joint.position - maze.doorSpline.GetPositionAt(0);
		maze.outlet.Charge(null);
		Player.Run(9.5f);
		Assert.Equal(joint.position + new Vector3(0, 6, -8), Cam);
		Assert.Equal(maze.doorSpline.GetPositionAt(1) + offset, joint.position);
		Assert.InRange(Deg(joint.localRotation.y, joint.localRotation.w), 85, 90);
		Assert.InRange(Deg(maze.rotor1.localRotation.z, maze.rotor1.localRotation.w), -31, -29);
		Assert.InRange(Deg(maze.rotor2.localRotation.z, maze.rotor2.localRotation.w), 29, 31);
		var helix = maze.spiralZap.GetComponent<Helix>();
		Assert.True(helix.invertDirection);
		var spark = maze.spiralZap.GetComponentsInChildren<Renderer>()[1].transform.position;
		// The second renderer in the zap is the spark. It must lie within 1e-4 of the helix point
		// at parameter 1/3.
		Assert.True((helix.GetPositionAt(1 / 3f) - spark).magnitude < 1e-4f && spark.z > 0.8f);
		Player.Run(1);
		Assert.Equal("open", joint.GetComponentInChildren<Animation>().clip);
		Assert.Equal(5, maze.flourishAttribs.position.y);
		Assert.Equal(new Vector3(0, 2, -4), Cam);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Starts the zap and records each petal the first time its local x rotation is nonzero, so the
	/// result is the order in which petals begin to open. The loop stops once a level loads, or
	/// after 900 frames if none does. Run(4) then lets the effects settle before the caller's
	/// assertions.
	/// </summary>
	static string OpenPetals(PlanetCore core)
	{
		Player.Frame();
		core.OnZap(null);
		var order = new List<string>();
		for (int i = 0; i < 900 && Application.loadedLevelName == null; i++)
		{
			Player.Frame();
			foreach (Transform petal in core.flowerPetalsParent.GetComponentsInChildren<Transform>())
				if (petal.localRotation.x != 0 && !order.Contains(petal.gameObject.name)) order.Add(petal.gameObject.name);
		}
		Player.Run(4);
		return string.Join(" ", order);
	}

	[Fact]
	public void FlowerPowerOpensEveryPetalThenGoesToTitle()
	{
		var core = Scenes.PlanetCore();
		Assert.Equal("petal1 petal2 petal3 petal4 petal5", OpenPetals(core));
		// Skip(1) drops the parent transform, which GetComponentsInChildren returns first. Each
		// petal must end at 90° to two decimal places.
		Assert.All(core.flowerPetalsParent.GetComponentsInChildren<Transform>().Skip(1), p => Assert.Equal(90, Deg(p.localRotation.x, p.localRotation.w), 2));
		Assert.InRange(core.starParticles.maxSize, 17.5f, 18.5f);
		Assert.True(core.laserCannonFX.active);
		Assert.InRange(Deg(core.flowerRotor.localRotation.y, core.flowerRotor.localRotation.w), -155, -150);
		Assert.True(core.powerupSFX.isPlaying);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	/// <summary>
	/// With firstPetal set, opening starts at that petal and wraps around past the last one.
	/// </summary>
	[Fact]
	public void PetalsOpenInReverseOrFromTheFirstPetal()
	{
		var core = Scenes.PlanetCore();
		core.reversePetalOrder = true;
		Assert.Equal("petal5 petal4 petal3 petal2 petal1", OpenPetals(core));
		core = Scenes.PlanetCore();
		core.firstPetal = 3;
		Assert.Equal("petal3 petal4 petal5 petal1 petal2", OpenPetals(core));
	}

	/// <summary>
	/// A pause taken before the zap must not stop the sequence from reaching the title level. Muted
	/// music keeps the power-up sound off.
	/// </summary>
	[Fact]
	public void FlowerPowerGoesOnAfterAPauseAndStaysSilentWithMusicOff()
	{
		var core = Scenes.PlanetCore();
		Scenes.Add<Jukebox>("Jukebox").IsMusicEnabled = false;
		PauseManager.Inst.Pause();
		OpenPetals(core);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(core.powerupSFX.isPlaying);
	}
}
