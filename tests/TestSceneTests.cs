/*
 * Tests for small test scenes: material logging, a debug component that removes itself, cube
 * generation through GUI buttons, market links, the tunnel effect and key events. Console output
 * is captured through LevelTests.Output.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TestSceneTests
{
	/// <summary>
	/// Runs GoToMarket on the config's own GoToMarketTest component and returns everything it
	/// printed.
	/// </summary>
	static string Go(WWWConfig config) => LevelTests.Output(() => config.GetComponent<GoToMarketTest>().GoToMarket(config));

	/// <summary>
	/// Clicks at height 20, then advances one frame so the GUI can handle the click.
	/// </summary>
	static void Click(float x)
	{
		Player.Click(x, 20);
		Player.Frame();
	}

	[Fact]
	public void BundleTestLogsEveryMaterialIdAtStart()
	{
		Scenes.BundleTest();
		Assert.Equal("Mat: iron\nMat: copper\nMat: glass\n", LevelTests.Output(Player.Frame));
	}

	[Fact]
	public void DebugTimeControlTakesItselfOffOnWake() => Assert.Null(Scenes.DebugTimeControl().GetComponent<DebugTimeControl>());

	/// <summary>
	/// The duplicated cube gets its own 1024-wide texture copy, red at the origin. A white band
	/// covers exactly rows 512–611, since rows 511 and 612 are not white. The copy is placed 10
	/// units up.
	/// </summary>
	[Fact]
	public void ButtonsMakeCubesCycleSizesAndDuplicateWithAWhiteBand()
	{
		var gen = Scenes.GenCubes();
		Click(20);
		Click(260);
		Click(140);
		Click(20);
		Click(140);
		Click(140);
		Assert.Equal(GenCubes.TexEnum.Tex512, gen.currentTexture);
		Assert.Equal(2, gen.cubeCount);
		Assert.Equal(new[] { 0, 1, 0 }, gen.texCount);
		var cubes = gen.GetComponentsInChildren<MeshRenderer>();
		Assert.Same(gen.textures[0], cubes[0].material.mainTexture);
		var copy = (Texture2D)cubes[1].material.mainTexture;
		Assert.NotSame(gen.textures[1], copy);
		Assert.Equal(Color.red, copy.GetPixel(0, 0));
		Assert.Equal(Color.white, copy.GetPixel(1023, 512));
		Assert.Equal(Color.white, copy.GetPixel(0, 611));
		Assert.NotEqual(Color.white, copy.GetPixel(0, 511));
		Assert.NotEqual(Color.white, copy.GetPixel(0, 612));
		Assert.Equal(new Vector3(0, 10, 0), cubes[1].transform.position);
	}

	[Fact]
	public void GoToMarketOpensTheMarketUrl()
	{
		Assert.Equal("Free Update is available in the market\nmarket://details?id=example\n", Go(Scenes.Market("market://details?id=example")));
	}

	/// <summary>
	/// In the editor, a fixed dummy URL is opened instead of the configured one. An empty URL
	/// prints only the "No update yet" message.
	/// </summary>
	[Fact]
	public void EditorOpensTheDummyAndAnEmptyUrlOpensNothing()
	{
		var config = Scenes.Market("market://details?id=example");
		Application.isEditor = true;
		Assert.EndsWith("market\nhttps://example.com/editor\n", Go(config));
		Assert.Equal("No update yet...\n", Go(Scenes.Market("")));
	}

	/// <summary>
	/// The tunnel has 10 segments of 16×8 vertices each. The first triangle's normal points toward
	/// the spline's start, so faces are seen from inside. After 5 s the camera sits on the spline
	/// at parameter 301/900, looking partly along x.
	/// </summary>
	[Fact]
	public void JackFXBuildsAnInwardTunnelAndFliesTheCameraAlongIt()
	{
		var jack = Scenes.JackFX();
		var spline = jack.GetComponent<Parametric>();
		Player.Frame();
		var segments = jack.GetComponentsInChildren<MeshFilter>();
		Assert.Equal(10, segments.Length);
		var mesh = segments[0].mesh;
		Assert.Equal(16 * 8, mesh.vertices.Length);
		Vector3 a = mesh.vertices[mesh.triangles[0]], b = mesh.vertices[mesh.triangles[1]], c = mesh.vertices[mesh.triangles[2]];
		Assert.True(Vector3.Dot(Vector3.Cross(b - a, c - a), spline.GetPositionAt(0) - a) > 0);
		Player.Run(5);
		Assert.True((spline.GetPositionAt(301 / 900f) - Camera.main.transform.position).magnitude < 0.01f);
		Assert.InRange((Camera.main.transform.rotation * Vector3.forward).x, 0.3f, 0.95f);
	}

	/// <summary>
	/// Only Space raises onKeyDown, and the handler receives the keystroke dispatcher itself as the
	/// sender.
	/// </summary>
	[Fact]
	public void KeystrokeEventCallsItsHandlersOnlyForItsKey()
	{
		var keystroke = Scenes.Hub03();
		var senders = new List<Dispatcher>();
		keystroke.onKeyDown += senders.Add;
		Player.Press(KeyCode.Return);
		Player.Frame();
		Assert.Empty(senders);
		Player.Press(KeyCode.Space);
		Player.Frame();
		Assert.Equal(new Dispatcher[] { keystroke }, senders);
	}
}
