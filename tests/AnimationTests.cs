using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Character animation and scenery.
public class AnimationTests : SceneTest
{
	static GameObject Character<TAnimation, TMotor>(string name) where TAnimation : Component where TMotor : Component
	{
		Scenes.MainCamera(new Vector3(0, 1, -5));
		Scenes.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(4, 1, 4));
		return Scenes.Character<TAnimation, TMotor>(name, new Vector3(0, 1, 0));
	}

	// The frames a body part shows over some frames, each run of one value kept once.
	static string Shown(Component character, int frames)
	{
		List<int> shown = new List<int> { FrameOf(character, 1) };
		for (int i = 0; i < frames; i++) {
			Host.Frame(frame);
			if (FrameOf(character, 1) != shown[shown.Count - 1]) shown.Add(FrameOf(character, 1));
		}
		return "," + string.Join(",", shown) + ",";
	}

	[Fact]
	public void DrewsBodyFramesFollowItsJump()
	{
		TP_Motor drew = Character<Animation_Drew, TP_Motor>("Drew").GetComponent<TP_Motor>();
		Frames(30);
		Press("Jump");
		List<string> seen = new List<string> { "stand" };
		foreach (string shown in Shown(drew, 100).Trim(',').Split(',')) {
			int body = int.Parse(shown);
			string state = body <= 7 ? "stand" : body <= 24 ? "run" : body <= 27 ? "up" : body <= 30 ? "fly" : body <= 33 ? "fall" : body <= 36 ? "land" : "grounded";
			if (state != seen[seen.Count - 1]) seen.Add(state);
		}
		Assert.Equal(new[] { "stand", "up", "fly", "fall", "land", "grounded", "stand" }, seen);
		Assert.InRange(FrameOf(drew, 2), 0, 9);
		Assert.InRange(FrameOf(drew, 3), 0, 9);
	}

	[Fact]
	public void BirdTakesOffFliesAndLandsInItsColour()
	{
		GameObject bird = Character<Animation_Bird, TP_Motor_Quatavio>("Bird");
		Color red = new Color(1, 0, 0, 1);
		bird.GetComponent<Animation_Bird>().colorBird = red;
		Frames(10);
		Assert.InRange(FrameOf(bird.transform, 1), 0, 4);
		Assert.Equal(red, bird.transform.Find("Frame_000").Find("Frame_000_1").renderer.sharedMaterial.color);

		bird.GetComponent<TP_Motor_Quatavio>().currentVelocity = Vector3.forward;
		string flight = Shown(bird.transform, 60);
		Assert.Contains(",5,6,7,", flight);
		foreach (string later in flight.Substring(flight.IndexOf(",7,") + 1).Trim(',').Split(',')) Assert.InRange(int.Parse(later), 7, 11);
		bird.GetComponent<TP_Motor_Quatavio>().currentVelocity = Vector3.zero;
		Assert.Contains(",7,6,5,4,3,", Shown(bird.transform, 60));
	}

	// The tree Cat and Obvalor take materials from: Assets/Frame_000/<part digit>/<image>, where the images
	// of parts 1, 2 and 3 are a000..a007, b000..b007 and f000..f007; each part starts on image 3.
	static T Talking<T>(string name) where T : Component
	{
		GameObject character = Character<T, TP_Motor_Cat>(name);
		GameObject plane = Scenes.Make("Frame_000", Vector3.zero, Vector3.one, Scenes.Make("Assets", Vector3.zero, Vector3.one));
		string[] stems = { "a00", "b00", "f00" };
		for (int part = 1; part <= 3; part++) {
			GameObject slot = Scenes.Make(part.ToString(), Vector3.zero, Vector3.one, plane);
			for (int image = 0; image < 8; image++)
				Scenes.Shown(stems[part - 1] + image, Vector3.zero, Vector3.one, slot).renderer.sharedMaterial.mainTexture = new Texture2D { name = stems[part - 1] + image };
			character.transform.Find("Frame_000").Find("Frame_000_" + part).renderer.sharedMaterial.mainTexture = new Texture2D { name = stems[part - 1] + 3 };
		}
		character.transform.Find("Frame_000").GetComponent<CharacterBody>().wind = 4;
		typeof(T).GetField("gameObjectAssetPath").SetValue(character.GetComponent<T>(), plane.transform.parent.gameObject);
		return character.GetComponent<T>();
	}

	static string Part(Component character, int part)
	{
		return character.transform.Find("Frame_000").Find("Frame_000_" + part).renderer.sharedMaterial.name;
	}

	[Fact]
	public void CatStandingTakesEachPartsMaterialFromItsAssetTree()
	{
		Animation_Cat cat = Talking<Animation_Cat>("Cat");
		Frames(3);
		Assert.Equal("a000", Part(cat, 1));
		Assert.Contains(Part(cat, 2), new[] { "b000", "b001", "b002", "b003" });
		Assert.Equal("f000", Part(cat, 3));
	}

	[Fact]
	public void ObvalorsFaceTalksWhileItsDialoguePlaysAndClosesOnScenesSevenAndNine()
	{
		Animation_Obvalor obvalor = Talking<Animation_Obvalor>("Obvalor");
		LevelMissionTemplate mission = Make<LevelMissionTemplate>("Mission");
		obvalor.talkingSource = mission.gameObject.AddComponent<AudioSource>();
		obvalor.talkingSource.clip = new AudioClip { name = "cat_audio_dialogue_001" };
		Frames(3);
		Assert.Contains(Part(obvalor, 2), new[] { "b000", "b001", "b002", "b003" });
		Assert.Equal("Frame_000_3", Part(obvalor, 3));
		obvalor.talkingSource.Play();
		Frames(6);
		Assert.Contains(Part(obvalor, 3), new[] { "f000", "f001", "f002" });
		mission.currentScene = 9;
		Frames(6);
		Assert.Contains(Part(obvalor, 3), new[] { "f005", "f006", "f007" });
	}

	[Fact]
	public void SceneryCyclesAndFadesItsMaterials()
	{
		List<Material> grass = Scenes.Materials("grass", 3);
		Animation_Grass first = Make<Animation_Grass>("Grass1"), second = Make<Animation_Grass>("Grass2");
		first.textures = second.textures = grass;
		SwitchAnimation switching = Make<SwitchAnimation>("Switch");
		switching.animatedMaterials = Scenes.Materials("switch", 3);
		Material waterfall = Make<Waterfall_Animation>("Waterfall").renderer.sharedMaterial;
		Material blend = Make<SwitchBlendTexture>("Blend").renderer.sharedMaterial;
		Material semi = Make<SwitchSemiTransparent>("Semi").renderer.sharedMaterial;
		semi.color = new Color(1, 1, 1, 0.5f);
		UnityEngine.Light light = Make<UnityEngine.Light>("Light");
		light.gameObject.AddComponent<Light>();
		float[] most = new float[3];
		for (int i = 0; i < 60; i++) {
			Host.Frame(frame);
			most[0] = Mathf.Max(most[0], blend.GetFloat("_Blend"));
			most[1] = Mathf.Max(most[1], semi.color.a);
			most[2] = Mathf.Max(most[2], light.intensity);
		}
		Assert.Equal((grass.IndexOf(first.renderer.sharedMaterial) + 1) % 3, grass.IndexOf(second.renderer.sharedMaterial));
		Assert.Equal(0.6f, waterfall.mainTextureOffset.y, 3);
		Assert.Equal(1.02f, most[0], 3);
		Assert.Equal(0.84f, blend.GetFloat("_Blend"), 3);
		Assert.Equal(0.91f, most[1], 3);
		Assert.Equal(0.72f, semi.color.a, 3);
		Assert.Equal(10.2f, most[2], 3);
		Assert.Equal(7.4f, light.intensity, 3);
		Assert.Equal("Switch", switching.renderer.sharedMaterial.name);
		Host.Run(1);
		Assert.Contains(switching.renderer.sharedMaterial.name, new[] { "switch_1", "switch_2" });
	}

	[Fact]
	public void SceneryMovesAndTurns()
	{
		RotateMe turning = Make<RotateMe>("RotateMe");
		turning.rotX = 1;
		turning.rotY = 2;
		turning.rotZ = 3;
		Host.Frame(frame);
		Assert.True(turning.transform.eulerAngles == new Vector3(1, 2, 3));
		Transform up = Make<GoUp>("GoUp").transform, y = Make<Rotate_Me>("Rotate_Me").transform, z = Make<RotateMe2>("RotateMe2").transform;
		Transform swing = Make<RotateInterval>("RotateInterval").transform;
		CameraMovement01 held = Scenes.Make("Camera", new Vector3(1, 2, 3), Vector3.one).AddComponent<CameraMovement01>();
		BirdAnimationDirection direction = Make<BirdAnimationDirection>("Direction");
		direction.transform.position = new Vector3(0, 1, 5);
		direction.globalVelocity = new Vector3(0, 0, 0.1f);
		direction.bird = Character<Animation_Bird, TP_Motor_Quatavio>("Bird");
		Frames(10);
		Assert.Equal(0.5f, up.position.y, 3);
		Assert.Equal(10, y.eulerAngles.y, 3);
		Assert.Equal(10, z.eulerAngles.z, 3);
		Assert.Equal(4, swing.eulerAngles.z, 3);
		held.transform.position = Vector3.zero;
		Host.Frame(frame);
		Assert.True(held.transform.position == new Vector3(1, 2, 3));
		Assert.Equal(6.1f, direction.transform.position.z, 3);
		Assert.Equal(1.1f, direction.bird.transform.position.z, 3);
		Assert.True(direction.bird.GetComponent<TP_Motor_Quatavio>().currentVelocity == direction.globalVelocity);
		Assert.True(direction.bird.transform.forward == Vector3.forward);

		float most = 0;
		for (int i = 0; i < 300; i++) {
			Host.Frame(frame);
			most = Mathf.Max(most, swing.eulerAngles.z);
		}
		Assert.Equal(90, most, 0);
		Assert.InRange(swing.eulerAngles.z, 50, 60);
	}
}
