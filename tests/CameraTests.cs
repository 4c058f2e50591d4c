/*
 * Checks TP_Camera on a level's player and on Drew. After a second the camera settles 5 behind the
 * player, facing +z. Mouse X orbits it, Mouse Y tilts it and the scroll wheel zooms it out, and it
 * holds still once move is off. UseExistingOrCreateNewMainCamera creates a camera named Main
 * Camera, or reuses the one already there, and aims it at Drew.
 */
using UnityEngine;
using Xunit;

// The third-person camera.
public class CameraTests : SceneTest
{
	[Fact]
	public void CameraSettlesBehindItsTargetCirclesTiltsZoomsAndCanHold()
	{
		Transform player = Scenes.Level().transform;
		TP_Camera camera = Camera.main.GetComponent<TP_Camera>();
		Host.Run(1);
		Assert.True(Vector3.Distance(camera.transform.position, player.position + new Vector3(0, 0, -5)) < 0.01f);
		Assert.True(Vector3.Distance(camera.transform.forward, Vector3.forward) < 0.01f);

		Hold("Mouse X", 1, 10);
		Host.Run(1);
		Vector3 offset = camera.transform.position - player.position;
		// Ten frames of Mouse X at 1 orbit the camera by 40°, so at radius 5 its x offset is
		// -5·sin 40°, about -3.21.
		Assert.Equal(-5 * Mathf.Sin(40 * Mathf.PI / 180), offset.x, 2);
		Assert.Equal(5, Vector3.Distance(camera.transform.position, player.position), 2);
		Assert.True(Vector3.Distance(camera.transform.forward, -offset / 5) < 0.01f);

		Hold("Mouse Y", -1, 100);
		Host.Run(1);
		// A hundred frames of Mouse Y at -1 leave the camera tilted 80°, about 4.92 above the
		// player.
		Assert.Equal(5 * Mathf.Sin(80 * Mathf.PI / 180), camera.transform.position.y - player.position.y, 1);

		Hold("Mouse ScrollWheel", -1, 100);
		Host.Run(1);
		Assert.Equal(10, Vector3.Distance(camera.transform.position, player.position), 1);

		camera.move = false;
		Vector3 held = camera.transform.position;
		Hold("Mouse X", 1, 10);
		Assert.True(camera.transform.position == held);
	}

	class MainCameraSetup : MonoBehaviour
	{
		void Awake() { TP_Camera.UseExistingOrCreateNewMainCamera(); }
	}

	[Fact]
	public void UseExistingOrCreateNewMainCameraAimsATPCameraAtThePlayer()
	{
		GameObject drew = Scenes.Character<Animation_Drew, TP_Motor>("Drew", new Vector3(0, 1, 0));
		drew.AddComponent<MainCameraSetup>();
		Host.Frame(frame);
		Assert.Equal("Main Camera", Camera.main.name);
		Assert.Same(drew.transform, Camera.main.GetComponent<TP_Camera>().TargetLookAt);

		Host.Reset();
		Camera existing = Scenes.MainCamera(new Vector3(0, 1, -5));
		drew = Scenes.Character<Animation_Drew, TP_Motor>("Drew", new Vector3(0, 1, 0));
		drew.AddComponent<MainCameraSetup>();
		Host.Frame(frame);
		// Only one camera exists, so the existing camera was reused and given the TP_Camera.
		Assert.Single(Object.FindObjectsOfType(typeof(Camera)));
		Assert.Same(drew.transform, existing.GetComponent<TP_Camera>().TargetLookAt);
	}
}
