// Stand-in for the Unity engine: time, input, levels, preferences, screen, GUI, logging and settings.
// The host (see Host) sets what a player and a screen would give.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	// An unknown axis reads 0 and an unknown button false.
	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> held = new HashSet<string>();
		static HashSet<string> heldBefore = new HashSet<string>();
		static bool wentDown;

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return wentDown; } }

		internal static void NextFrame()
		{
			wentDown = held.Except(heldBefore).Any();
			heldBefore = new HashSet<string>(held);
		}

		internal static void Clear()
		{
			axes.Clear();
			held.Clear();
			heldBefore.Clear();
			wentDown = false;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	// A load asked for in a frame takes effect at the end of that frame.
	public static class Application
	{
		internal static string levelToLoad;
		internal static AsyncOperation loading;

		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static bool isQuitting { get; internal set; }

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			loading = new AsyncOperation();
			return loading;
		}

		public static void Quit()
		{
			isQuitting = true;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static float GetFloat(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	// Each call draws its text into the frame's list of what is on screen (Host.onScreen).
	public static class GUI
	{
		public static void Label(Rect position, string text) { Host.onScreen.Add(text); }

		// True in the frame in which the host clicked a point inside it.
		public static bool Button(Rect position, string text)
		{
			Host.onScreen.Add(text);
			return Host.click.HasValue && position.Contains(Host.click.Value);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text) { Host.onScreen.Add(text); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfTypeAll(type); }

		// Nothing is loaded from disk here, so there is nothing to unload.
		public static void UnloadUnusedAssets() { }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color fogColor;
	}
}
