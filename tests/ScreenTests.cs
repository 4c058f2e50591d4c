/*
 * Checks the older screens by their effects. These are the level loaded and Application.isQuitting
 * after clicks at screen points, and the strings left in Host.onScreen. They also include the
 * LevelMenu selection over a grid of Level_Choice objects, the timed credit textures, and the
 * counts, font size and console line of the debug and text helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The older menus, the credits and the debug and text helpers.
public class ScreenTests : SceneTest
{
	// A click at a screen point, and the level it loaded.
	static string Click(float x, float y)
	{
		Host.Click(x, y);
		Host.Frame(frame);
		// The name is read one frame after the click, so a click that loads nothing gives back the
		// empty name.
		return Application.loadedLevelName;
	}

	[Fact]
	public void MainMenuGUIWarmsItsParticlesTurnsAndAnswersItsButtons()
	{
		ParticleSystem particles = Make<ParticleSystem>("MainMenu");
		particles.gameObject.AddComponent<MainMenuGUI>();
		Host.Frame(frame);
		Assert.Equal(50, particles.time);
		Assert.True(particles.isPlaying);
		// After one frame of 0.02 s the yaw is 0.02°, matching the elapsed seconds.
		Assert.Equal(frame, particles.transform.eulerAngles.y, 4);
		Assert.Contains(Host.onScreen, text => text.StartsWith("Created by Sample Studio, 2013."));
		Assert.Equal(string.Empty, Click(800, 100));
		Assert.False(Application.isQuitting);
		Assert.Equal(string.Empty, Click(800, 420));
		Assert.True(Application.isQuitting);
		Assert.Equal("LoadingScreen3", Click(800, 250));
		Make<ParticleSystem>("MainMenu").gameObject.AddComponent<MainMenuGUI>();
		Assert.Equal("LoadingScreen", Click(800, 180));
	}

	[Fact]
	public void GUIMainMenuDrawsItsVersionAndAnswersItsButtons()
	{
		Make<GUI_Main_Menu>("Menu");
		Host.Frame(frame);
		Assert.Contains("V0.02, Created by Jordan Smith, May 29, 2014, Sample College", Host.onScreen);
		Assert.Equal(string.Empty, Click(512, 720));
		Assert.True(Application.isQuitting);
		Assert.Equal("Level02-02-Sam", Click(512, 630));
		Make<GUI_Main_Menu>("Menu");
		Assert.Equal("Level01-02-Sam", Click(512, 600));
	}

	[Fact]
	public void LevelMenuSelectionPulsesAndMovesWithinItsRowsAndColumns()
	{
		for (int x = 1; x <= 8; x++)
			for (int y = 1; y <= 9; y++) Scenes.Make("Level_Choice0" + x + "0" + y, Vector3.zero, Vector3.one);
		LevelMenu menu = Make<LevelMenu>("Menu");
		Frames(3);
		Assert.True(menu.selectedObject.transform.localScale != Vector3.one);
		// Held for 21 frames, Vertical moves the selection by one step.
		Hold("Vertical", -1, 21);
		Assert.Equal("Level_Choice0201", menu.selectedObject.name);
		Assert.True(GameObject.Find("Level_Choice0101").transform.localScale == Vector3.one);
		Hold("Vertical", -1, 500);
		Hold("Horizontal", 1, 500);
		// Holding 500 frames each way stops at the last tile, 0809, so the selection stays inside
		// the grid.
		Assert.Equal("Level_Choice0809", menu.selectedObject.name);
		Hold("Vertical", 1, 5);
		Frames(20);
		Hold("Horizontal", -1, 5);
		// Short holds of 5 frames, with 20 frames between them, each move one step: up to 07, then
		// left to 08.
		Assert.Equal("Level_Choice0708", menu.selectedObject.name);
	}

	[Fact]
	public void CreditsShowEachTextureForFiveSecondsThenLoadTheMainMenu()
	{
		Credits credits = Make<Credits>("Credits");
		credits.credits = new List<Texture2D> { new Texture2D(), new Texture2D() };
		Host.Run(4.9f);
		Assert.Null(credits.renderer.sharedMaterial.mainTexture);
		Host.Run(0.2f);
		// Nothing shows before 5 seconds; each texture then holds for 5 seconds, and the menu
		// loads 5 seconds after the last one.
		Assert.Same(credits.credits[0], credits.renderer.sharedMaterial.mainTexture);
		Host.Run(5);
		Assert.Same(credits.credits[1], credits.renderer.sharedMaterial.mainTexture);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Run(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DebugAndTextHelpersCountSizeAndLog()
	{
		Mesh mesh = new Mesh();
		new AudioClip();
		new Texture2D();
		Make<DetectLeaks>("Leaks");
		Host.Frame(frame);
		Assert.Equal(new[] { "ALL = 8", "Textures = 1", "Audio = 1", "Meshes = 1", "Materials = 1", "GameObjects = 1", "Components = 3" }, Host.onScreen);
		UnityEngine.Object.Destroy(mesh);
		Host.Frame(frame);
		Assert.Contains("Meshes = 0", Host.onScreen);

		Screen.SetResolution(800, 600, false);
		GUIText text = Make<GUIText>("Text");
		text.gameObject.AddComponent<FontSize>().size = 0.5f;
		Host.Frame(frame);
		// A size of 0.5 at 800×600 gives a font size of 30.
		Assert.Equal(30, text.fontSize);

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Make<ChangeTextureSize>("Textures");
		Host.Frame(frame);
		// Console.Out is restored before the assert, so a failure does not leave the log capturing
		// later output.
		Console.SetOut(console);
		Assert.Contains("I have 0", log.ToString());
	}
}
