/*
 * Builds Drew, the cat, James or the bird with Scenes.Character, a ground box and a main camera,
 * then drives TP_Motor and its variants with held axes and pressed buttons. The checks cover
 * walking, turning and jumping on the ground, riding a PlatformMovement, and falling into
 * RestartLevelTrigger and coming back at the tagged checkpoint. They also cover the text plane and
 * Back, the two gravity flags, and the Cylinder1..9 parts that show the Frame_000 parts'
 * materials.
 */
using UnityEngine;
using Xunit;

// The player, the other characters and the fall restart.
public class PlayerTests : SceneTest
{
	// Drew with the main camera 5 behind it, on a ground whose top is at y 0.
	static TP_Motor Player(Vector3 position)
	{
		Scenes.MainCamera(position + new Vector3(0, 0, -5));
		// Tagged Checkpoint; the restart test expects this box to be the player's checkpoint.
		Scenes.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(4, 1, 4)).tag = "Checkpoint";
		return Scenes.Character<Animation_Drew, TP_Motor>("Drew", position).GetComponent<TP_Motor>();
	}

	[Fact]
	public void PlayerStandsWalksTheCameraWayTurnsAndJumps()
	{
		TP_Motor player = Player(new Vector3(0, 1, 0));
		CharacterController controller = player.GetComponent<CharacterController>();
		Frames(10);
		Assert.True(controller.isGrounded);
		Assert.Equal(1, player.transform.position.y, 3);

		Hold("Vertical", 1, 25);
		Assert.InRange(player.transform.position.z, 1.5f, 2.5f);
		Assert.Equal(0, player.transform.position.x, 3);
		Assert.Equal(1, player.transform.position.y, 3);
		// By the 25th frame of walking, body part 1 shows an animation frame from 9 to 24.
		Assert.InRange(FrameOf(player, 1), 9, 24);

		Hold("Horizontal", 1, 10);
		Assert.Equal(90, player.transform.eulerAngles.y, 1);
		// Ten frames of Horizontal at 1 turn the player to face +x, at 90°, while it moves 0.5 to
		// 1 that way.
		Assert.InRange(player.transform.position.x, 0.5f, 1f);

		float top = 0;
		Press("Jump");
		Assert.False(controller.isGrounded);
		RunUntil(() => {
			top = Mathf.Max(top, player.transform.position.y);
			return controller.isGrounded;
		});
		Assert.InRange(top, 1.5f, 4);
		Assert.Equal(1, player.transform.position.y, 3);

		// A stick tilted a little sideways turns it by the stick's angle at full speed.
		float z = player.transform.position.z;
		Host.SetAxis("Horizontal", 0.2f);
		Hold("Vertical", -1, 25);
		Host.SetAxis("Horizontal", 0);
		// atan 0.2 is about 11.31°, so walking back with the stick at 0.2 gives a heading of about
		// 168.69°.
		Assert.Equal(180 - Mathf.Atan(0.2f) * Mathf.Rad2Deg, player.transform.eulerAngles.y, 1);
		Assert.InRange(z - player.transform.position.z, 1.5f, 2.5f);
	}

	[Fact]
	public void PlayerRidesAPlatformPushesItsRigidbodyAndJumpsOff()
	{
		TP_Motor player = Player(new Vector3(0, 11, 0));
		PlatformMovement platform = Scenes.Box("Platform", new Vector3(0, 9.5f, 0), new Vector3(4, 1, 4)).gameObject.AddComponent<PlatformMovement>();
		platform.startPosition = platform.transform.position;
		platform.endPosition = platform.transform.position + new Vector3(4, 0, 0);
		platform.speed = 0.5f;
		Rigidbody body = platform.gameObject.AddComponent<Rigidbody>();
		Frames(5);
		Assert.Same(platform.transform, player.transform.parent);
		// Standing on the platform parents the player to it and pushes its Rigidbody down.
		Assert.True(body.force.y < 0);
		// Carried: the player keeps its place on the moving platform.
		void Carried(int frames)
		{
			float start = platform.transform.position.x, offset = player.transform.position.x - start;
			Frames(frames);
			Assert.True(Mathf.Abs(platform.transform.position.x - start) > 0.5f);
			// The offset from the platform holds to three places, so the player moves only with
			// its parent.
			Assert.Equal(offset, player.transform.position.x - platform.transform.position.x, 3);
			Assert.Equal(11, player.transform.position.y, 2);
		}
		Carried(50);

		float top = 0;
		Press("Jump");
		// Jumping unparents the player at once, and landing parents it to the platform again.
		Assert.Null(player.transform.parent);
		RunUntil(() => {
			top = Mathf.Max(top, player.transform.position.y);
			return player.transform.parent == platform.transform;
		});
		Assert.True(top > 11.5f);
		Carried(20);
	}

	[Fact]
	public void PlayerFallsOffAnEdgeIntoTheRestartTriggerAndComesBackAtItsCheckpoint()
	{
		TP_Motor player = Player(new Vector3(0, 1, 0));
		TP_Camera camera = Camera.main.gameObject.AddComponent<TP_Camera>();
		camera.TargetLookAt = player.transform;
		// A 50×10×50 trigger centred 20 below catches the player once it walks off the 4×4 ground.
		RestartLevelTrigger restart = Scenes.Box("Fall", new Vector3(0, -20, 0), new Vector3(50, 10, 50), true).gameObject.AddComponent<RestartLevelTrigger>();
		restart.fadeToBlack = Scenes.Shown("Fade", Vector3.zero, Vector3.one);
		restart.endAnimationSpeed = 255;
		Material fade = restart.fadeToBlack.renderer.sharedMaterial;
		Frames(5);
		Assert.Equal("Ground", player.checkpoint.name);

		Host.SetAxis("Vertical", -1);
		RunUntil(() => player.transform.position.y < 0);
		Host.SetAxis("Vertical", 0);
		RunUntil(() => !camera.move);
		// camera.move goes false when the fall is caught, with the fade still clear; the fade then
		// darkens over 25 frames.
		Assert.Equal(0, fade.color.a, 2);
		Frames(25);
		Assert.InRange(fade.color.a, 0.2f, 0.3f);
		RunUntil(() => camera.move, 1);
		// Within a second the camera moves again and the player stands at (0, 4.5, 0) over the
		// Ground checkpoint, then falls back to rest at 1.
		Assert.True(player.transform.position == new Vector3(0, 4.5f, 0));
		RunUntil(() => fade.color.a == 0, 2);
		RunUntil(() => player.GetComponent<CharacterController>().isGrounded);
		Assert.Equal(1, player.transform.position.y, 3);
	}

	[Fact]
	public void ShownTextPlaneStopsThePlayerAndBackLeavesForTheMainMenu()
	{
		TP_Motor player = Player(new Vector3(0, 1, 0));
		player.textPlane = Scenes.Shown("Text", Vector3.zero, Vector3.one);
		Frames(5);
		Host.SetButton("Jump", true);
		Hold("Vertical", 1, 10);
		Host.SetButton("Jump", false);
		// While the text plane shows, neither Jump nor Vertical moves the player at all.
		Assert.True(player.transform.position == new Vector3(0, 1, 0));

		// A material named transparent on the plane is enough to let the player walk again.
		player.textPlane.renderer.sharedMaterial = new Material { name = "transparent" };
		Hold("Vertical", 1, 10);
		Assert.True(player.transform.position.z > 0.5f);
		Press("Back");
		Assert.Equal("MainMenu2", Application.loadedLevelName);
	}

	[Fact]
	public void GravityCanFloatThePlayerOrLetItSinkSlowly()
	{
		TP_Motor player = Player(new Vector3(0, 3, 0));
		player.disableSlowGravity = true;
		Frames(10);
		// With disableSlowGravity the player drops only 0.1 in 10 frames, 0.5 a second, and the
		// flag clears once it is down at 1.
		Assert.Equal(2.9f, player.transform.position.y, 3);
		RunUntil(() => !player.disableSlowGravity);
		Assert.Equal(1, player.transform.position.y, 3);
		Hold("Vertical", 1, 10);
		Assert.True(player.transform.position.z > 0.5f);

		player.disableGravity = true;
		Frames(10);
		// With disableGravity the player rises instead, 0.04 over 10 frames.
		Assert.Equal(1.04f, player.transform.position.y, 3);
	}

	static Transform[] Parts(GameObject character, string parent, string stem)
	{
		// Nine parts, stem plus 1..9 under the named child, in index order, so cylinders and frame
		// parts pair up by index.
		Transform[] parts = new Transform[9];
		for (int i = 1; i <= 9; i++) parts[i - 1] = character.transform.Find(parent).Find(stem + i);
		return parts;
	}

	// Whether Cylinder1..9 show the materials of the body plane's parts.
	static void AssertPlaneOnCylinders(GameObject character, bool shown)
	{
		Transform[] cylinders = Parts(character, "Cylinder", "Cylinder");
		for (int i = 0; i < 9; i++) {
			Assert.Equal(shown, cylinders[i].renderer.enabled);
			if (shown) Assert.Same(Parts(character, "Frame_000", "Frame_000_")[i].renderer.sharedMaterial, cylinders[i].renderer.sharedMaterial);
		}
	}

	[Fact]
	public void BodyPlaneBetweenCameraAndPlayerShowsOnTheCylinders()
	{
		TP_Motor player = Player(new Vector3(0, 1, 0));
		Frames(3);
		AssertPlaneOnCylinders(player.gameObject, true);
		// The Frame_000 parts themselves are hidden while their materials show on the cylinders.
		foreach (Transform part in player.transform.Find("Frame_000")) Assert.False(part.renderer.enabled);

		// With the camera moved in front of the player, the cylinders are hidden again.
		Camera.main.transform.position = new Vector3(0, 1, 5);
		Frames(10);
		AssertPlaneOnCylinders(player.gameObject, false);
	}

	static void ShowsItsPlaneOrKeepsFrame400<TMotor>() where TMotor : Component
	{
		Scenes.MainCamera(new Vector3(0, 1, -5));
		GameObject character = Scenes.Character<Animation_Drew, TMotor>("Character", new Vector3(0, 1, 0));
		Host.Frame(frame);
		AssertPlaneOnCylinders(character, true);
		// Renamed to Frame_400, the body plane stays on its own parts and the cylinders go dark.
		character.transform.Find("Frame_000").name = "Frame_400";
		Host.Frame(frame);
		AssertPlaneOnCylinders(character, false);
		foreach (Transform part in character.transform.Find("Frame_400")) Assert.True(part.renderer.enabled);
	}

	[Fact]
	public void CatAndJamesShowTheirPlaneOrKeepFrame400()
	{
		ShowsItsPlaneOrKeepsFrame400<TP_Motor_Cat>();
		// Each run builds its own camera and character, so the host is cleared between them.
		Host.Reset();
		ShowsItsPlaneOrKeepsFrame400<TP_Motor_James_Standing>();
	}

	[Fact]
	public void QuatavioShowsItsPlaneAndAnimatesWithTheVelocityItIsGiven()
	{
		Scenes.MainCamera(new Vector3(0, 1, -5));
		GameObject bird = Scenes.Character<Animation_Bird, TP_Motor_Quatavio>("Bird", new Vector3(0, 1, 0));
		Host.Frame(frame);
		AssertPlaneOnCylinders(bird, true);

		bird.GetComponent<TP_Motor_Quatavio>().currentVelocity = Vector3.forward;
		Frames(20);
		// A forward velocity set directly, with no input, still plays the bird's animation into
		// frames 3 to 9.
		Assert.InRange(FrameOf(bird.transform, 1), 3, 9);
	}
}
