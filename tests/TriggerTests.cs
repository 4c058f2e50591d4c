/*
 * These tests drive level triggers through a host that advances frames and seconds, often with a
 * walker CharacterController moving into a trigger box, and then check what the scene shows:
 * fades, camera moves, level loads, mission pages with their audio, cutscene subtitles and
 * crossfaded music. Each test builds its objects first, then advances time in order, so every
 * assertion depends on the time already spent.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Level ends, mission texts, cutscene and music: set going by a CharacterController
// walking into their trigger boxes.
public class TriggerTests : SceneTest
{
	[Fact]
	public void EndLevelTriggerFadesInThenOnEnterStopsTheCameraFadesToBlackAndLoads()
	{
		Scenes.Level();
		EndLevelTrigger end = GameObject.Find("EndLevelTrigger").GetComponent<EndLevelTrigger>();
		Material fade = end.fadeToBlack.renderer.sharedMaterial;
		Host.Frame(frame);
		Assert.True(end.fadeToBlack.activeSelf);
		// One frame after load the black overlay is at alpha 0.9, so the fade-in starts near
		// opaque; within half a second the overlay is hidden.
		Assert.Equal(0.9f, fade.color.a, 3);
		RunUntil(() => !end.fadeToBlack.activeSelf, 0.5f);
		// Holding Vertical walks the player into the trigger; the camera's move flag turning false
		// marks the enter.
		Host.SetAxis("Vertical", 1);
		RunUntil(() => !Camera.main.GetComponent<TP_Camera>().move, 5);
		Assert.True(end.fadeToBlack.activeSelf);
		// On enter the overlay restarts at alpha 0 and reads 0.1 one frame later, so it darkens
		// toward black before LoadingScreen loads within 0.25 s.
		Assert.Equal(0, fade.color.a);
		Host.Frame(frame);
		Assert.Equal(0.1f, fade.color.a, 3);
		RunUntil(() => Application.loadedLevelName == "LoadingScreen", 0.25f);
	}

	[Fact]
	public void FinalEndRaisesEveryPlatformFliesTheCameraFadesToWhiteAndLoadsTheMainMenu()
	{
		Camera camera = Scenes.MainCamera(new Vector3(0, 1, -5));
		TP_Camera follow = camera.gameObject.AddComponent<TP_Camera>();
		EndLevelTrigger2 end = Trigger<EndLevelTrigger2>(new Vector3(0, 1, 10));
		end.endCameraPosition = Scenes.Make("EndCamera", new Vector3(0, 20, 20), Vector3.one).AddComponent<Camera>();
		end.lookAtObject = Scenes.Make("LookAt", Vector3.zero, Vector3.one);
		end.fadeToWhite = Scenes.Shown("White", Vector3.zero, Vector3.one);
		Transform[] steps = { Stepped<VisiblePlatform>(new Vector3(5, 0, 0)), Stepped<VisiblePlatform2>(new Vector3(-5, 0, 0)) };
		VisiblePlatform3 blinking = Make<VisiblePlatform3>("Blinking");
		blinking.s = end;
		blinking.listOfPlatforms = new List<GameObject> { Scenes.Shown("First", Vector3.zero, Vector3.one), Scenes.Shown("Second", Vector3.zero, Vector3.one) };
		Renderer inner = Scenes.Shown("Inner", Vector3.zero, Vector3.one, blinking.listOfPlatforms[1]).renderer;
		CharacterController walker = Walker(new Vector3(0, 1, 0));
		Frames(2);
		// Before the trigger is reached, both stepped platforms are parked at y = -500, and the
		// blinking list shows its first platform while the second platform's child stays hidden.
		foreach (Transform step in steps) Assert.Equal(-500, step.position.y, 3);
		Assert.True(blinking.listOfPlatforms[0].renderer.enabled);
		Assert.False(inner.enabled);
		// Twelve frames later the blink has swapped: first platform hidden, second platform and
		// its child shown.
		Frames(12);
		Assert.False(blinking.listOfPlatforms[0].renderer.enabled);
		Assert.True(blinking.listOfPlatforms[1].renderer.enabled && inner.enabled);

		// Entering the box at z = 10 disables the follow camera; the walker then returns to the
		// start before time is advanced.
		WalkTo(walker, new Vector3(0, 1, 10));
		Assert.False(follow.enabled);
		WalkTo(walker, new Vector3(0, 1, 0));
		// One second after the enter, both platforms have risen to y = 0 and both blinking
		// platforms stay shown.
		Host.Run(1);
		foreach (Transform step in steps) Assert.Equal(0, step.position.y, 3);
		Assert.True(blinking.listOfPlatforms[0].renderer.enabled && blinking.listOfPlatforms[1].renderer.enabled);
		Host.Run(3);
		Assert.True(camera.transform.position == end.endCameraPosition.transform.position);
		Assert.True(camera.transform.forward == Vector3.forward);
		Assert.Equal(1, end.fadeToWhite.renderer.sharedMaterial.color.a, 1);
		// After four seconds the camera sits at the end camera facing forward and the white
		// overlay is opaque, but no level has loaded yet; 4.1 s more loads MainMenu2.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Run(4.1f);
		Assert.Equal("MainMenu2", Application.loadedLevelName);
	}

	// A mission whose text and instructions outputs show pages page_0, page_1, ...
	static T Mission<T>(int pages) where T : Component
	{
		T mission = Trigger<T>(new Vector3(0, 1, 5));
		foreach (string output in new[] { "Text", "Instructions" }) {
			typeof(T).GetField("scene" + output).SetValue(mission, Scenes.Materials("page", pages));
			typeof(T).GetField("scene" + output + "Output").SetValue(mission, Scenes.Shown(output, Vector3.zero, Vector3.one));
		}
		return mission;
	}

	/// <summary>
	/// Both outputs must show the same page, matched by material name on the first object Find
	/// returns for each name.
	/// </summary>
	static void AssertPage(string page)
	{
		Assert.Equal(page, GameObject.Find("Text").renderer.sharedMaterial.name);
		Assert.Equal(page, GameObject.Find("Instructions").renderer.sharedMaterial.name);
	}

	[Fact]
	public void MissionPagesTurnOnFireAfterAReleaseOrAfterTenSecondsWithTheirAudio()
	{
		LevelMissionTemplate mission = Mission<LevelMissionTemplate>(3);
		AudioSource voice = mission.gameObject.AddComponent<AudioSource>();
		mission.sceneAudio = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
		Enter(new Vector3(0, 1, 5));
		AssertPage("page_0");
		Assert.Same(mission.sceneAudio[0], voice.clip);
		Assert.True(voice.isPlaying);
		Frames(10);
		Press("Fire1");
		AssertPage("page_1");
		Assert.Same(mission.sceneAudio[1], voice.clip);
		Host.Frame(frame);
		// A second press only one frame after Fire1 leaves page_1 in place; waiting 10.1 s is what
		// moves on to page_2.
		Press("Fire3");
		AssertPage("page_1");
		Host.Run(10.1f);
		AssertPage("page_2");
		Assert.Same(mission.sceneAudio[2], voice.clip);
		Frames(10);
		// On the last page neither Fire2 nor another 10.1 s of waiting moves past page_2.
		Press("Fire2");
		Host.Run(10.1f);
		AssertPage("page_2");
	}

	[Fact]
	public void RandomAndIdleMissionsShowTheirLastPage()
	{
		Mission<LevelRandomMissionTemplate>(3);
		Enter(new Vector3(0, 1, 5));
		// The random mission opens on page_0 or page_1, and after 10.1 s it shows its last page.
		Assert.Contains(GameObject.Find("Text").renderer.sharedMaterial.name, new[] { "page_0", "page_1" });
		Host.Run(10.1f);
		AssertPage("page_2");

		Host.Reset();
		LevelIdleMissionTemplate idle = Mission<LevelIdleMissionTemplate>(2);
		// The idle mission's second page is renamed transparent so the test can tell the idle
		// state apart from the first page.
		idle.sceneText[1].name = idle.sceneInstructions[1].name = "transparent";
		Frames(5);
		Press("Fire2");
		AssertPage("transparent");
		Host.Run(30);
		Press("Jump");
		// After the Jump press, 39.9 s still shows transparent and 40.1 s shows page_0; 10.1 s
		// after that it returns to transparent.
		Host.Run(39.9f);
		AssertPage("transparent");
		Host.Run(0.2f);
		AssertPage("page_0");
		Host.Run(10.1f);
		AssertPage("transparent");
	}

	[Fact]
	public void CutsceneShowsEachTextWithItsClipAndTheMusicChanges()
	{
		AudioSource cameraSource = Scenes.MainCamera(Vector3.zero).gameObject.AddComponent<AudioSource>();
		Font_Cutscene cutscene = Trigger<Font_Cutscene>(new Vector3(0, 1, 5));
		cutscene.cutscene_text = new List<string> { "Hello", "Bye", "Again" };
		cutscene.cutscene_time = new List<float> { 1, 1, 1 };
		cutscene.cutscene_audio = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
		AudioSource speaker = Make<AudioSource>("Speaker");
		// Index 0 is null, so the first clip plays on the main camera's source; index 1 plays on
		// the speaker.
		cutscene.audioSource = new List<GameObject> { null, speaker.gameObject };
		GUIText subtitle = Make<GUIText>("Subtitle");
		cutscene.guiTextObject = subtitle.gameObject;
		cutscene.guiTextBackground = Scenes.Shown("Background", Vector3.zero, Vector3.one);
		cutscene.guiTextBackground.renderer.enabled = false;
		Audio_Change music = cutscene.gameObject.AddComponent<Audio_Change>();
		AudioSource oldMusic = Make<AudioSource>("Music");
		music.audioSource = oldMusic.gameObject;
		music.cutscene_audio = new AudioClip();
		ChangeMusicTrigger change = cutscene.gameObject.AddComponent<ChangeMusicTrigger>();
		AudioSource changed = cutscene.gameObject.AddComponent<AudioSource>();
		change.newClip = new AudioClip();

		Enter(new Vector3(0, 1, 5));
		Host.Frame(frame);
		Assert.Equal("Hello", subtitle.text);
		Assert.True(cameraSource.isPlaying && cameraSource.clip == cutscene.cutscene_audio[0]);
		Assert.True(cutscene.guiTextBackground.renderer.enabled);
		Assert.True(changed.isPlaying && changed.clip == change.newClip);
		// Index 1 skips the Music object's own source and picks the new child source the music
		// change added.
		AudioSource newMusic = oldMusic.gameObject.GetComponentsInChildren<AudioSource>()[1];
		Assert.True(newMusic.isPlaying && newMusic.loop && newMusic.clip == music.cutscene_audio);
		// After one frame the crossfade has moved 0.005 of volume from the old music to the
		// looping cutscene clip.
		Assert.Equal(0.005f, newMusic.volume, 4);
		Assert.Equal(0.995f, oldMusic.volume, 4);
		Host.Run(1);
		Assert.Equal("Bye", subtitle.text);
		Assert.True(speaker.isPlaying && speaker.clip == cutscene.cutscene_audio[1]);
		// Past the end of the source list the main camera speaks again.
		Host.Run(1.1f);
		Assert.Equal("Again", subtitle.text);
		Assert.Same(cutscene.cutscene_audio[2], cameraSource.clip);
		Host.Run(1.1f);
		// After the third text's second, the subtitle is empty and its background is hidden.
		Assert.Equal(string.Empty, subtitle.text);
		Assert.False(cutscene.guiTextBackground.renderer.enabled);
		Host.Run(2);
		// Two seconds later the new music's object holds a single AudioSource, and it plays at
		// full volume.
		Assert.Same(newMusic, Assert.Single(newMusic.gameObject.GetComponentsInChildren<AudioSource>()));
		Assert.Equal(1, newMusic.volume);
	}
}
