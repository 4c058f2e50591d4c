// The start: the host's part. It builds the start menu and each scene the game loads after it, and plays
// them frame by frame with scripted input, printing what happens.
using System;
using UnityEngine;

static class Program
{
	const float frame = 0.02f;
	static string level = string.Empty;
	static float time;

	static void Main()
	{
		StartMenu menu = Scenes.StartMenu();
		Step();
		Console.WriteLine("menu: " + menu.currentState + ", selected " + menu.selectedObject.name);
		Host.SetButton("Jump", true);
		Step();
		Host.SetButton("Jump", false);
		Console.WriteLine("any key -> menu: " + menu.currentState);
		while (menu.transform.position != menu.LevelSelectPosition.transform.position) Step();
		Console.WriteLine("camera at LevelSelectPosition after " + time.ToString("F2") + " s");
		Step();
		Console.WriteLine("Fire1 on " + menu.selectedObject.name + " (open: " + menu.selectedObject.GetComponent<LevelSelectInfo>().isOpen + ")");
		Host.SetButton("Fire1", true);
		Step();
		Host.SetButton("Fire1", false);
		while (level != PlayerPrefs.GetString("load")) Step();
		Console.WriteLine("walking forward");
		Host.SetAxis("Vertical", 1);
		for (int i = 1; level != "LoadingScreen"; i++) {
			Step();
			if (i % 50 == 0 && TP_Motor.Instance != null) Console.WriteLine("player at " + TP_Motor.Instance.transform.position);
			if (time > 60) throw new Exception("the level did not end");
		}
	}

	// One frame; when a level has loaded, its scene is built.
	static void Step()
	{
		Host.Frame(frame);
		time += frame;
		if (Application.loadedLevelName == level) return;
		level = Application.loadedLevelName;
		Console.WriteLine("level loaded: " + level + " (PlayerPrefs load = " + PlayerPrefs.GetString("load") + ")");
		if (level == "Loading") Scenes.Loading();
		else if (level == PlayerPrefs.GetString("load")) Scenes.Level();
	}
}
