/*
 * Drives StartMenu through its states with pressed buttons, held axes and Host.mouseOver, and
 * checks where its camera glides and what it loads. The Loading scripts load the level from the
 * load preference or from nextLevel, and Loading1 does so while drawing its text. Glide and Guide
 * are shared steps, and Guide ends back at the level select, so calls to it can follow one
 * another.
 */
using UnityEngine;
using Xunit;

// The start menu and the loading screens.
public class MenuTests : SceneTest
{
	static void Glide(StartMenu menu, Camera goal)
	{
		// Arrival needs an exact position match; the 25 extra frames then show the menu stays
		// there instead of moving on.
		RunUntil(() => menu.transform.position == goal.transform.position);
		Frames(25);
		Assert.True(menu.transform.position == goal.transform.position);
	}

	// Fire1 on a help button: the guide shows its page there; the button given brings the menu back.
	static void Guide(StartMenu menu, string page, string back)
	{
		Press("Fire1");
		Assert.Equal(StartMenu.MenuState.HelpGuide, menu.currentState);
		Assert.Equal(page, menu.HelpGuide.renderer.sharedMaterial.name);
		Glide(menu, menu.HelpGuidePosition);
		Press(back);
		Assert.Equal(StartMenu.MenuState.LevelSelect, menu.currentState);
		Glide(menu, menu.LevelSelectPosition);
	}

	[Fact]
	public void AnyKeyLeadsToLevelSelectWhereOnlyAnOpenTileLoads()
	{
		StartMenu menu = Scenes.StartMenu();
		Vector3 home = menu.transform.position;
		Host.Frame(frame);
		Assert.Equal(StartMenu.MenuState.PressAnyButton, menu.currentState);
		Press("Jump");
		Assert.Equal(StartMenu.MenuState.LevelSelect, menu.currentState);
		// Turned back on its way, the camera glides home; a key on the way sends it to the level select again.
		Frames(40);
		Vector3 turned = menu.transform.position;
		Press("Back");
		Frames(10);
		// Ten frames after Back the camera is nearer home than where it turned, so it reversed
		// partway through its glide.
		Assert.True(Vector3.Distance(menu.transform.position, home) < Vector3.Distance(turned, home));
		Press("Jump");
		Glide(menu, menu.LevelSelectPosition);

		Host.SetAxis("Horizontal", 1);
		Host.Frame(frame);
		Host.SetAxis("Horizontal", 0);
		GameObject tile = GameObject.Find("Level_Choice0102");
		Assert.Same(tile, menu.selectedObject);
		Assert.Same(tile.renderer.sharedMaterial, menu.selectedObjectPreview.renderer.sharedMaterial);
		// The select mark stays hidden for this tile, and Fire1 below loads nothing, so this tile
		// is not open.
		Assert.False(menu.selectedObjectPreviewSelect.renderer.enabled);
		Frames(5);
		// A selected tile pulses, so five frames on its scale is no longer one.
		Assert.True(tile.transform.localScale != Vector3.one);
		Press("Fire1");
		Frames(2);
		Assert.Equal(string.Empty, Application.loadedLevelName);

		Host.mouseOver = GameObject.Find("Level_Choice0101");
		Host.Frame(frame);
		Assert.Same(Host.mouseOver, menu.selectedObject);
		// Selecting another tile puts the old tile's scale back to exactly one.
		Assert.True(tile.transform.localScale == Vector3.one);
		Assert.True(menu.selectedObjectPreviewSelect.renderer.enabled);
		Press("Fire1");
		// An open tile stores its level under the load key and goes through the Loading scene, not
		// straight to the level.
		Assert.Equal("Level01-1.01", PlayerPrefs.GetString("load"));
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void HelpButtonsShowTheirGuideAndQuitQuits()
	{
		StartMenu menu = Scenes.StartMenu();
		// Set before the first frame, startInMenu skips PressAnyButton and puts the camera at the
		// level select at once.
		menu.startInMenu = true;
		Vector3 home = menu.transform.position;
		Host.Frame(frame);
		Assert.Equal(StartMenu.MenuState.LevelSelect, menu.currentState);
		Assert.True(menu.transform.position == menu.LevelSelectPosition.transform.position);
		Frames(25);

		Host.SetAxis("Horizontal", -1);
		Host.Frame(frame);
		Host.SetAxis("Horizontal", 0);
		Assert.Equal("Controls_Button", menu.selectedObject.name);
		Guide(menu, "controls_0", "Back");
		Host.SetAxis("Vertical", -1);
		Host.Frame(frame);
		Host.SetAxis("Vertical", 0);
		Assert.Equal("Hints_Button", menu.selectedObject.name);
		// The hints guide is left with Jump here, the other two guides with Back.
		Guide(menu, "hints_0", "Jump");
		Host.mouseOver = GameObject.Find("Credits_Button");
		Host.Frame(frame);
		Guide(menu, "credits_0", "Back");

		Host.mouseOver = GameObject.Find("Quit_Button");
		Host.Frame(frame);
		Host.mouseOver = null;
		Assert.False(Application.isQuitting);
		// Fire1 on the Quit button sets isQuitting but leaves the menu running, so Back still
		// takes it to PressAnyButton.
		Press("Fire1");
		Assert.True(Application.isQuitting);

		Press("Back");
		Assert.Equal(StartMenu.MenuState.PressAnyButton, menu.currentState);
		RunUntil(() => menu.transform.position == home);
	}

	[Fact]
	public void LoadingScreensLoadTheirLevels()
	{
		PlayerPrefs.SetString("load", "Level02-1.01");
		Scenes.Loading();
		Host.Frame(frame);
		Assert.Equal("Level02-1.01", Application.loadedLevelName);

		// With nextLevel set, Loading loads that level even though the load key still holds
		// Level02-1.01.
		Scenes.Make("Loading", Vector3.zero, Vector3.one).AddComponent<Loading>().nextLevel = "Level03-1.01";
		Host.Frame(frame);
		Assert.Equal("Level03-1.01", Application.loadedLevelName);

		Scenes.Make("Loading1", Vector3.zero, Vector3.one).AddComponent<Loading1>();
		Host.Frame(frame);
		Assert.Contains("Created by Sample Studio, 2013", Host.onScreen);
		// Loading1 draws its text and starts the load in its first frame, with progress still at
		// 0.
		Assert.Contains("Now Loading... progress = 0", Host.onScreen);
		Assert.Contains(Host.onScreen, text => text.StartsWith("Use ARROWKEYS or WASD to move"));
		Assert.Equal("Level01-1.01", Application.loadedLevelName);
	}
}
