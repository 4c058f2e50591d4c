// Stand-in for the Unity engine: the host's side. It runs frames as Unity's player loop would, and
// gives the input, clicks, mouse and screen that a player and a display would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> sleeping = new List<MonoBehaviour>();
		internal static bool inFrame;
		internal static Vector2? click;

		// The object under the mouse, which gets OnMouseOver each frame.
		public static GameObject mouseOver;

		// The texts drawn by OnGUI in the last frame.
		public static List<string> onScreen = new List<string>();

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		public static void SetButton(string buttonName, bool held)
		{
			if (held) Input.held.Add(buttonName);
			else Input.held.Remove(buttonName);
		}

		// A click at a screen point (GUI coordinates, from the top left) in the next frame.
		public static void Click(float x, float y) { click = new Vector2(x, y); }

		internal static void Register(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			sleeping.Add(behaviour);
			if (inFrame) WakePending();
		}

		// Wakes, in the order they were added, the scripts whose objects are active.
		internal static void WakePending()
		{
			MonoBehaviour next;
			while ((next = sleeping.FirstOrDefault(b => b.destroyed || b.gameObject.activeInHierarchy)) != null) {
				sleeping.Remove(next);
				if (next.destroyed) continue;
				next.awoken = true;
				next.Send("Awake");
			}
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		static void StartThenSend(MonoBehaviour b, string message)
		{
			if (!Runs(b)) return;
			if (!b.started) {
				b.started = true;
				b.Send("Start");
			}
			if (message != null) b.Send(message);
		}

		// One frame of the given length.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Input.NextFrame();
			inFrame = true;
			WakePending();
			MonoBehaviour[] scripts = behaviours.ToArray();
			foreach (MonoBehaviour b in scripts) StartThenSend(b, null);
			foreach (MonoBehaviour b in scripts) StartThenSend(b, "Update");
			foreach (MonoBehaviour b in scripts) if (Runs(b)) b.StepCoroutines();
			foreach (MonoBehaviour b in scripts) StartThenSend(b, "LateUpdate");
			Physics.SendTriggerMessages();
			if (mouseOver != null && mouseOver.activeInHierarchy)
				foreach (MonoBehaviour b in mouseOver.components.OfType<MonoBehaviour>().ToArray()) b.Send("OnMouseOver");
			onScreen.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) b.Send("OnGUI");
			click = null;
			inFrame = false;
			if (Application.levelToLoad != null) LoadLevel();
		}

		// Frames of the given length until the seconds have passed.
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			for (float t = 0; t < seconds - deltaTime * 0.5f; t += deltaTime) Frame(deltaTime);
		}

		// The running scene ends: every GameObject is destroyed.
		static void LoadLevel()
		{
			foreach (GameObject g in Object.all.OfType<GameObject>().Where(g => g.transform.parent == null).ToArray()) g.DestroyNow();
			Application.loadedLevelName = Application.levelToLoad;
			Application.levelToLoad = null;
			if (Application.loading != null) {
				Application.loading.isDone = true;
				Application.loading.progress = 1;
				Application.loading = null;
			}
		}

		// Clears the scene, input, preferences, settings and flags between runs.
		public static void Reset()
		{
			foreach (GameObject g in Object.all.OfType<GameObject>().ToArray()) g.DestroyNow();
			Object.all.Clear();
			behaviours.Clear();
			sleeping.Clear();
			Input.Clear();
			PlayerPrefs.values.Clear();
			Physics.Clear();
			Time.deltaTime = 0;
			Screen.SetResolution(1024, 768, false);
			RenderSettings.fog = false;
			RenderSettings.fogStartDistance = 0;
			RenderSettings.fogEndDistance = 0;
			RenderSettings.fogColor = new Color();
			Application.loadedLevelName = string.Empty;
			Application.levelToLoad = null;
			Application.loading = null;
			Application.isQuitting = false;
			mouseOver = null;
			onScreen.Clear();
			click = null;
			inFrame = false;
		}
	}
}
