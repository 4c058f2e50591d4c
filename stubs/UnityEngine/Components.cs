// Stand-in for the Unity engine: assets and data components. There is no renderer and no sound card:
// each holds what the scripts set, for the host and tests to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Mesh : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class AudioSource : Behaviour
	{
		float sourceVolume = 1;

		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp(value, 0, 1); } }

		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		// The first enabled Camera on an active GameObject tagged MainCamera.
		public static Camera main
		{
			get { return all.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float time;

		// Runs the system forward by t seconds, from its start when restart is set.
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				system.time = (restart ? 0 : system.time) + t;
		}

		public void Play() { isPlaying = true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
