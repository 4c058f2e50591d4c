using System;
using UnityEngine;
using Xunit;

// The stand-in's state is static: tests run one at a time, each on a cleared host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected const float frame = 0.02f;

	protected SceneTest()
	{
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

	protected static void RunUntil(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; !done(); t += frame) {
			Assert.True(t < seconds, "not done within " + seconds + " s");
			Host.Frame(frame);
		}
	}
}
