/*
 * Puts the platform and trigger scripts in boxes built by Trigger and Stepped. It walks
 * CharacterControllers in and out with WalkTo or Enter and checks positions, scales, renderers,
 * fog and flare over frames or seconds. Objects start at inside or outside, which are 10 apart
 * along z, while each trigger box is 4 wide, so a walker at outside is clear of a trigger at
 * inside. The last two tests set up the Level 07-09 scripts and ChangeDrewColor on shared objects
 * and follow them through their timed stages.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Platforms and the Level 07-09 cinematic.
public class PlatformTests : SceneTest
{
	static readonly Vector3 inside = new Vector3(0, 1, 5), outside = new Vector3(0, 1, -5);

	[Fact]
	public void PlatformsGoToAndFroEaseToAndBackAndSlideAfterEnter()
	{
		PlatformMovement moving = Scenes.Make("Moving", Vector3.zero, Vector3.one).AddComponent<PlatformMovement>();
		moving.endPosition = new Vector3(10, 0, 0);
		moving.speed = 0.5f;
		MovePlatformTo easing = Trigger<MovePlatformTo>(inside);
		easing.newPositionVector = inside + new Vector3(1, 0, 0);
		Transform sliding = Trigger<PlatformMovementOnTrigger>(inside).transform;
		sliding.GetComponent<PlatformMovementOnTrigger>().newPositionVector = new Vector3(0, 0.1f, 0);
		CharacterController walker = Walker(outside);
		Frames(50);
		Assert.Equal(4.9f, moving.transform.position.x, 3);
		// difference.x is -0.1 here and 0.1 after another 100 frames; that change of sign is what
		// shows the platform going to and fro.
		Assert.Equal(-0.1f, moving.difference.x, 3);
		Frames(100);
		Assert.Equal(5.2f, moving.transform.position.x, 1);
		Assert.Equal(0.1f, moving.difference.x, 3);
		// The PlatformMovementOnTrigger box does not move until something enters.
		Assert.True(sliding.position == inside);

		WalkTo(walker, inside);
		Frames(2);
		// Two frames after entry the easing platform is 0.06 of the way to its target, 1 along x;
		// eight frames later it is there.
		Assert.Equal(0.06f, easing.transform.position.x, 3);
		Frames(8);
		Assert.True(easing.transform.position == easing.newPositionVector);
		// Height 2 is the start height of 1 plus ten steps of newPositionVector's 0.1.
		Assert.Equal(2, sliding.position.y, 3);
		WalkTo(walker, outside);
		Frames(10);
		Assert.True(easing.transform.position == inside);
	}

	[Fact]
	public void VisiblePlatformsRiseWhileSomethingIsInsideAndSink()
	{
		Transform step = Stepped<VisiblePlatform>(inside), step2 = Stepped<VisiblePlatform2>(inside);
		Transform shown = Stepped<VisiblePlatform4>(inside).parent;
		// The parent gets its own hidden renderer and its child's renderer is hidden too, so the
		// later check shows VisiblePlatform4 turning both on.
		shown.gameObject.AddComponent<Renderer>().enabled = false;
		shown.GetChild(0).renderer.enabled = false;
		CharacterController first = Walker(outside), second = Walker(outside + Vector3.up * 3);
		Frames(2);
		// The steps stand at inside, at y 1, but show 500 lower at -499 until something enters.
		Assert.Equal(-499, step.position.y, 3);
		Assert.Equal(-499, step2.position.y, 3);
		WalkTo(first, inside);
		Frames(10);
		Assert.True(step.position == inside && step2.position == inside);
		Assert.True(shown.renderer.enabled && shown.GetChild(0).renderer.enabled);
		WalkTo(second, inside);
		WalkTo(first, outside);
		Host.Run(1.1f);
		// With the second walker still inside, VisiblePlatform sinks once the first walker leaves,
		// while VisiblePlatform2 stays up as long as anything is inside.
		Assert.Equal(-499, step.position.y, 3);
		Assert.True(step2.position == inside);
		WalkTo(second, outside);
		Host.Run(0.5f);
		// Half a second after the last walker leaves, -249 is halfway down the 500 drop from 1.
		Assert.Equal(-249, step2.position.y, 0);
	}

	[Fact]
	public void PathsLiftAndLowerTheirPlatformsAndVisiblePlatform06SinksOnEnter()
	{
		VisiblePlatform5 a = Trigger<VisiblePlatform5>(new Vector3(10, 1, 0)), b = Trigger<VisiblePlatform5>(new Vector3(20, 1, 0));
		PathVisibleControl liftB = Trigger<PathVisibleControl>(inside), swap = Trigger<PathVisibleControl>(inside * 2);
		liftB.liftPlatforms.Add(b.gameObject);
		swap.liftPlatforms.Add(a.gameObject);
		swap.lowerPlatforms.Add(b.gameObject);
		Transform sinking = Stepped<VisiblePlatform06>(inside * 3);
		CharacterController walker = Walker(outside);
		Frames(2);
		Assert.Equal(-499, a.transform.position.y, 3);
		Assert.Equal(-497, sinking.position.y, 3);
		WalkTo(walker, inside);
		Frames(10);
		Assert.Equal(1, b.transform.position.y, 3);
		WalkTo(walker, inside * 2);
		Host.Run(1.1f);
		Assert.Equal(1, a.transform.position.y, 3);
		Assert.Equal(-499, b.transform.position.y, 3);
		WalkTo(walker, inside);
		Frames(10);
		// Re-entering the first path after the swap does not lift b again.
		Assert.Equal(-499, b.transform.position.y, 3);

		WalkTo(walker, a.transform.position);
		WalkTo(walker, outside);
		Host.Run(1.1f);
		// Walking through a VisiblePlatform5 and out again sinks that platform.
		Assert.Equal(-499, a.transform.position.y, 3);

		WalkTo(walker, inside * 3);
		Host.Frame(frame);
		Assert.InRange(sinking.position.y, 2, 3);
		Host.Run(5);
		// After five seconds it has dropped about 250 of its 500, roughly 50 a second, much slower
		// than the visible platforms above.
		Assert.InRange(sinking.position.y, -250, -246);
		// ManualOnTriggerEnter brings the step back up to inside*3 without any walker.
		sinking.parent.GetComponent<VisiblePlatform06>().ManualOnTriggerEnter();
		Frames(10);
		Assert.True(sinking.position == inside * 3);
	}

	[Fact]
	public void TriggersTurnAPlatformShrinkChildrenAwayAndDisappear()
	{
		RotatePlatformAmount turn = Trigger<RotatePlatformAmount>(inside);
		turn.platformToRotate = Make<RotatePlatformCustom>("Turning").transform;
		turn.rotateTo = 90;
		GameObject parent = Scenes.Make("Parent", Vector3.zero, Vector3.one);
		Scenes.Make("Child1", Vector3.zero, Vector3.one * 2, parent);
		Scenes.Make("Child2", Vector3.zero, Vector3.one * 2, parent);
		Trigger<DestroyAllChildren>(inside).destroyChildrenOfThis = parent;
		Trigger<DisappearOntrigger>(inside);
		Enter(inside);
		// Trigger names each box after its type, so this find shows the DisappearOntrigger box is
		// gone as soon as the walker enters.
		Assert.Null(GameObject.Find("DisappearOntrigger"));
		Frames(4);
		// Children go one at a time: four frames in, Child1 is gone and Child2 is still at its
		// full scale of 2.
		Assert.Equal("Child2", Assert.Single(parent.GetComponentsInChildren<Transform>(), t => t != parent.transform).name);
		Assert.True(GameObject.Find("Child2").transform.localScale == Vector3.one * 2);
		Frames(4);
		Assert.Single(parent.GetComponentsInChildren<Transform>());
		Frames(12);
		// Within 20 frames of entry, RotatePlatformAmount has turned its platform to rotateTo, 90°
		// about y.
		Assert.Equal(90, turn.platformToRotate.eulerAngles.y, 2);
	}

	[Fact]
	public void Level0709TriggerBrightensTheFlareSwapsObjectsChangesTheFogAndMovesDrew()
	{
		GameObject trigger = Trigger<Level07_09_Animation01>(inside).gameObject;
		Level07_09_Animation01 flaring = trigger.GetComponent<Level07_09_Animation01>();
		flaring.l = Make<LensFlare>("Flare");
		flaring.l.brightness = 0;
		GameObject[] shown = { Scenes.Make("Shown1", Vector3.zero, Vector3.one), Scenes.Make("Shown4", Vector3.zero, Vector3.one) };
		GameObject[] hidden = { Scenes.Make("Hidden1", Vector3.zero, Vector3.one), Scenes.Make("Hidden4", Vector3.zero, Vector3.one) };
		flaring.enable.Add(shown[0]);
		flaring.disable.Add(hidden[0]);
		Level07_09_Animation04 swapping = trigger.AddComponent<Level07_09_Animation04>();
		swapping.enable.Add(shown[1]);
		swapping.disable.Add(hidden[1]);
		shown[1].SetActive(false);
		Color toColor = new Color(1, 0, 0, 1);
		trigger.AddComponent<Level07_09_Animation02>().toColor = toColor;
		Transform drew = Scenes.Make("Drew", Vector3.zero, Vector3.one).transform;
		drew.rotation = Quaternion.Euler(0, 90, 0);
		trigger.AddComponent<Level07_09_Animation03>().drew = drew.gameObject;
		Host.Frame(frame);
		// Level07_09_Animation01 hides its enable objects in the first frame, before anything
		// enters.
		Assert.False(shown[0].activeSelf);

		Enter(inside);
		// Level07_09_Animation04 swaps its objects at once on entry, while Animation01 holds back
		// its swap and the fog until later.
		Assert.True(shown[1].activeSelf && !hidden[1].activeSelf);
		Assert.False(shown[0].activeSelf || RenderSettings.fog);
		Frames(10);
		Assert.Equal(-0.1f, drew.position.x, 3);
		Assert.Equal(0, drew.position.z, 3);
		RunUntil(() => !hidden[0].activeSelf);
		Assert.True(shown[0].activeSelf && RenderSettings.fog);
		Assert.Equal(30, RenderSettings.fogStartDistance);
		Assert.Equal(55, RenderSettings.fogEndDistance);
		Assert.InRange(flaring.l.brightness, 19, 21);
		RunUntil(() => flaring.l.brightness < 0);
		// 20 - 0.02·11 - 20·0.5 is 9.78 seconds, after which the fog colour is only part of the
		// way to the red toColor.
		Host.Run(20 - frame * 11 - 20 * 0.5f);
		Assert.InRange(RenderSettings.fogColor.r, 0.5f, 0.99f);
		Host.Run(10);
		Assert.Equal(toColor, RenderSettings.fogColor);
	}

	[Fact]
	public void ChangeDrewColorFloatsDrewThenSwapsInTheNewDrewAndTheBirdFliesOff()
	{
		Scenes.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
		TP_Motor drew = Scenes.Character<Animation_Drew, TP_Motor>("Drew", new Vector3(0, 1, 0)).GetComponent<TP_Motor>();
		TP_Motor newDrew = Scenes.Character<Animation_Drew, TP_Motor>("NewDrew", new Vector3(0, 1, 0)).GetComponent<TP_Motor>();
		newDrew.gameObject.SetActive(false);
		TP_Camera follow = Scenes.MainCamera(new Vector3(0, 1, -5)).gameObject.AddComponent<TP_Camera>();
		follow.TargetLookAt = drew.transform;
		ChangeDrewColor change = Trigger<ChangeDrewColor>(new Vector3(0, 1, 0));
		change.drew = drew.gameObject;
		change.newDrew = newDrew.gameObject;
		ParticleEmitter[] particles = { Make<ParticleEmitter>("Particle01"), Make<ParticleEmitter>("Particle02") };
		change.particle01 = particles[0].gameObject;
		change.particle02 = particles[1].gameObject;
		LensFlare flare = Make<LensFlare>("Flare");
		change.lensFlares.Add(flare.gameObject);
		Material sky = (change.skybox = Scenes.Shown("Skybox", Vector3.zero, Vector3.one)).renderer.sharedMaterial;
		// A blend of 0.7 set here is 0 after the first frame, so the script resets it before
		// fading it up.
		sky.SetFloat("_Blend", 0.7f);
		change.bird = Scenes.Character<Animation_Bird, TP_Motor_Quatavio>("Bird", new Vector3(3, 1, 0));
		change.birdFollowObject = Scenes.Make("Follow", new Vector3(3, 2, 1000), Vector3.one);
		change.birdToColor = new Color(0, 0, 1, 1);
		Host.Frame(frame);
		// In the first frame Drew loses gravity and the second particle emitter starts.
		Assert.True(drew.disableGravity && particles[1].emit);
		Assert.Equal(0, sky.GetFloat("_Blend"));

		Host.Run(5);
		Assert.InRange(drew.transform.position.y, 1.9f, 2.1f);
		Assert.Equal(0.5f, sky.GetFloat("_Blend"), 2);
		Assert.InRange(flare.brightness, 2, 2.4f);
		Assert.Equal(225, change.transform.eulerAngles.y, 0);
		Assert.True(Vector3.Distance(change.bird.transform.forward, Vector3.forward) < 0.01f);
		Assert.Equal(2, change.bird.transform.position.y, 1);
		Assert.True(newDrew.gameObject.activeSelf == false);

		Host.Run(5.02f);
		Assert.False(drew.gameObject.activeSelf);
		Assert.True(newDrew.gameObject.activeSelf && newDrew.disableSlowGravity);
		// About ten seconds in, the swap is done: the camera follows the new Drew, which sinks
		// under slow gravity, and the bird has its new colour.
		Assert.Same(newDrew.transform, follow.TargetLookAt);
		Assert.False(particles[0].emit || particles[1].emit);
		Assert.Equal(change.birdToColor, change.bird.GetComponent<Animation_Bird>().colorBird);
		float birdZ = change.bird.transform.position.z;
		RunUntil(() => !newDrew.disableSlowGravity);
		Assert.Equal(1, newDrew.transform.position.y, 3);
		Assert.Equal(0, flare.brightness);
		Assert.Equal(1, sky.GetFloat("_Blend"));
		// Once the new Drew lands at 1, the flare is off, the blend has reached 1 and the bird has
		// moved more than 1 toward the follow object far along z.
		Assert.True(change.bird.transform.position.z > birdZ + 1);
	}
}
