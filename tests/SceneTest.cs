using System;
using UnityEngine;
using Xunit;

// The stand-in's state is static: tests run one at a time, each on a cleared host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	/// <summary>
	/// Each frame is 0.02 s, so one second is 50 frames.
	/// </summary>
	protected const float frame = 0.02f;

	protected SceneTest()
	{
		// xUnit makes a new instance for each test, so every test starts on a cleared host.
		Host.Reset();
	}

	// An object at the origin showing a material of its own, with the component.
	protected static T Make<T>(string name) where T : Component
	{
		return Scenes.Shown(name, Vector3.zero, Vector3.one).AddComponent<T>();
	}

	// The frame of its AnimationMaterialList that a body part of Scenes.Character shows.
	protected static int FrameOf(Component character, int part)
	{
		string material = character.transform.Find("Frame_000").Find("Frame_000_" + part).renderer.sharedMaterial.name;
		// The frame number is read from the 13th character of the material name on.
		return int.Parse(material.Substring(12));
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame(frame);
	}

	// A button held for one frame, then released.
	protected static void Press(string button)
	{
		Host.SetButton(button, true);
		Host.Frame(frame);
		Host.SetButton(button, false);
	}

	// An axis held for some frames, then released.
	protected static void Hold(string axis, float value, int frames)
	{
		Host.SetAxis(axis, value);
		Frames(frames);
		Host.SetAxis(axis, 0);
	}

	protected static CharacterController Walker(Vector3 position)
	{
		return Scenes.Make("Walker", position, Vector3.one).AddComponent<CharacterController>();
	}

	// One step to the point, then a frame.
	protected static void WalkTo(CharacterController walker, Vector3 point)
	{
		// One Move call covers the whole offset, so the walker crosses into or out of a trigger
		// within a single frame.
		walker.Move(point - walker.transform.position);
		Host.Frame(frame);
	}

	protected static T Trigger<T>(Vector3 position) where T : Component
	{
		// Named after its type, so GameObject.Find(type name) reaches it.
		return Scenes.Box(typeof(T).Name, position, new Vector3(4, 4, 4), true).gameObject.AddComponent<T>();
	}

	// A trigger whose first child, the step it shows, stands at the same place.
	protected static Transform Stepped<T>(Vector3 position) where T : Component
	{
		T trigger = Trigger<T>(position);
		return Scenes.Shown("Step", position, Vector3.one, trigger.gameObject).transform;
	}

	// A walker steps into a trigger at the point.
	protected static void Enter(Vector3 point)
	{
		CharacterController walker = Walker(Vector3.zero);
		// A frame passes first, so the step that follows counts as an entry.
		Host.Frame(frame);
		WalkTo(walker, point);
	}

	protected static void RunUntil(Func<bool> done, float seconds = 10)
	{
		// done is checked before each frame; with the default of 10 s, that is at most 500 frames.
		for (float t = 0; !done(); t += frame) {
			Assert.True(t < seconds, "not done within " + seconds + " s");
			Host.Frame(frame);
		}
	}
}
