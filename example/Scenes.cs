// The host's part: builds the scenes the game loads, as Unity would load them from the project's scene files.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Program calls these builders right after Host reports a newly loaded level, so what they create
/// lives until the next load, when Host destroys every root GameObject.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Position and scale are set before parenting, so the given position is the one assigned to
	/// the transform.
	/// </summary>
	public static GameObject Make(string name, Vector3 position, Vector3 scale, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.transform.localScale = scale;
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	// An object whose Renderer shows a material of its own, named after it.
	public static GameObject Shown(string name, Vector3 position, Vector3 scale, GameObject parent = null)
	{
		GameObject g = Make(name, position, scale, parent);
		g.AddComponent<Renderer>().sharedMaterial = new Material { name = name };
		return g;
	}

	/// <summary>
	/// Each material is named after the stem and its index: Materials("controls", 1) gives one
	/// material, "controls_0". A count of 0 gives an empty list.
	/// </summary>
	public static List<Material> Materials(string stem, int count)
	{
		List<Material> list = new List<Material>();
		for (int i = 0; i < count; i++) list.Add(new Material { name = stem + "_" + i });
		return list;
	}

	public static Camera MainCamera(Vector3 position)
	{
		GameObject camera = Make("Main Camera", position, Vector3.one);
		// Camera.main returns the first enabled Camera on an active object with this tag, so the
		// camera made here is the one scripts find as main.
		camera.tag = "MainCamera";
		return camera.AddComponent<Camera>();
	}

	public static StartMenu StartMenu()
	{
		// The menu script sits on the main camera at z -10. Program steps frames until this
		// transform's position equals LevelSelectPosition's, which Vector3 == allows within 1e-5.
		StartMenu menu = MainCamera(new Vector3(0, 0, -10)).gameObject.AddComponent<StartMenu>();
		// These two cameras stand for the places the menu camera goes: LevelSelectPosition is 10
		// units above the start, and HelpGuidePosition is also 10 units to the left.
		menu.LevelSelectPosition = Make("LevelSelectPosition", new Vector3(0, 10, -10), Vector3.one).AddComponent<Camera>();
		menu.HelpGuidePosition = Make("HelpGuidePosition", new Vector3(-10, 10, -10), Vector3.one).AddComponent<Camera>();
		// Only the first level tile is open; Program presses Fire1 on the selected object and then
		// waits for the PlayerPrefs value "load" to become the loaded level.
		Tile("Level_Choice0101", 1, 1, true, "Level01-1.01");
		Tile("Level_Choice0102", 1, 2, false, "Level01-1.02");
		string[] buttons = { "Controls_Button", "Hints_Button", "Options_Button", "Credits_Button", "Quit_Button" };
		// Buttons get soX 1 to 5 and soY 0, so they stand in a column at x 0, y 8, 6, 4, 2 and 0,
		// and they load no level.
		for (int i = 0; i < buttons.Length; i++) Tile(buttons[i], i + 1, 0, false, string.Empty);
		menu.selectedObjectPreview = Shown("selectedObjectPreview", new Vector3(3, 10, 0), Vector3.one);
		menu.selectedObjectPreviewSelect = Shown("selectedObjectPreviewSelect", new Vector3(3, 10, 0), Vector3.one);
		menu.HelpGuide = Shown("HelpGuide", new Vector3(-10, 10, 0), Vector3.one);
		HelpGuideMenu guide = menu.HelpGuide.AddComponent<HelpGuideMenu>();
		// Each help list holds one material.
		guide.controls = Materials("controls", 1);
		guide.hints = Materials("hints", 1);
		guide.options = Materials("options", 1);
		guide.credits = Materials("credits", 1);
		guide.quit = Materials("quit", 1);
		return menu;
	}

	static void Tile(string name, int soX, int soY, bool isOpen, string loadLevel)
	{
		// A tile's place comes from its grid indices: soX 1, soY 2 gives (4, 8, 0).
		LevelSelectInfo info = Shown(name, new Vector3(soY * 2, 10 - soX * 2, 0), Vector3.one).AddComponent<LevelSelectInfo>();
		info.soX = soX;
		info.soY = soY;
		info.isOpen = isOpen;
		info.loadLevel = loadLevel;
	}

	public static void Loading()
	{
		Make("LoadLevel", Vector3.zero, Vector3.one).AddComponent<LoadLevel>();
	}

	// A paper cut-out character: its body plane Frame_000 (layer 20, with CharacterBody and the parts
	// Frame_000_1..9, the first three animated) and the Cylinder1..9 that show the plane seen by the camera.
	public static GameObject Character<TAnimation, TMotor>(string name, Vector3 position) where TAnimation : Component where TMotor : Component
	{
		GameObject character = Make(name, position, Vector3.one);
		character.AddComponent<CharacterController>();
		character.AddComponent<TAnimation>();
		character.AddComponent<TMotor>();
		// The body plane stands 0.4 in front of the character along -z and is 1 wide, 2 high and
		// 0.05 thick.
		GameObject plane = Make("Frame_000", position + new Vector3(0, 0, -0.4f), new Vector3(1, 2, 0.05f), character);
		plane.layer = 20;
		plane.AddComponent<Collider>();
		GameObject cylinder = Make("Cylinder", position, Vector3.one, character);
		List<GameObject> parts = new List<GameObject>();
		// Nine parts go under the plane and nine cylinders under "Cylinder"; only the parts are
		// kept for the body lists.
		for (int i = 1; i <= 9; i++) {
			parts.Add(Shown("Frame_000_" + i, plane.transform.position, Vector3.one, plane));
			Shown("Cylinder" + i, position, Vector3.one, cylinder);
		}
		// The first part gets 42 frame materials (Frame_000_1_0 to Frame_000_1_41), and the second
		// and third get 10 each.
		int[] frames = { 42, 10, 10 };
		for (int i = 0; i < frames.Length; i++) parts[i].AddComponent<AnimationMaterialList>().animationFrames = Materials(parts[i].name, frames[i]);
		CharacterBody body = plane.AddComponent<CharacterBody>();
		body.leftArm = new List<GameObject> { parts[0] };
		body.animatedObjectEight = new List<GameObject> { parts[1] };
		body.face = new List<GameObject> { parts[2] };
		// The remaining lists are left empty rather than null.
		body.rightArm = new List<GameObject>();
		body.leftLeg = new List<GameObject>();
		body.rightLeg = new List<GameObject>();
		body.staticObject = new List<GameObject>();
		body.animatedObjectFour = new List<GameObject>();
		return character;
	}

	public static Collider Box(string name, Vector3 position, Vector3 scale, bool isTrigger = false)
	{
		Collider box = Make(name, position, scale).AddComponent<Collider>();
		box.isTrigger = isTrigger;
		return box;
	}

	// A level: ground with a checkpoint at the start, the player, the camera behind it and the end ahead.
	public static TP_Motor Level()
	{
		// The ground spans x -10..10, y -1..0 and z -10..30, so its top is at y 0.
		Box("Ground", new Vector3(0, -0.5f, 10), new Vector3(20, 1, 40));
		Box("Checkpoint", new Vector3(0, -0.5f, 0), new Vector3(2, 1, 2)).tag = "Checkpoint";
		// A CharacterController with scale one is 2 high, so a player centred at y 1 has its
		// bottom on the ground top at 0.
		TP_Motor player = Character<Animation_Drew, TP_Motor>("Drew", new Vector3(0, 1, 0)).GetComponent<TP_Motor>();
		MainCamera(new Vector3(0, 1, -5)).gameObject.AddComponent<TP_Camera>().TargetLookAt = player.transform;
		// The trigger spans z 11..13. The player's box is 1 deep, so overlap begins once its
		// centre passes z 10.5 while walking along +z.
		EndLevelTrigger end = Box("EndLevelTrigger", new Vector3(0, 1, 12), new Vector3(6, 4, 2), true).gameObject.AddComponent<EndLevelTrigger>();
		// The fade object is placed between the camera at z -5 and the player at z 0.
		end.fadeToBlack = Shown("FadeToBlack", new Vector3(0, 1, -4), Vector3.one);
		end.beginAnimationSpeed = 1275;
		end.endAnimationSpeed = 1275;
		return player;
	}
}
