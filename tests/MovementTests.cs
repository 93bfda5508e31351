/*
 * Checks how the player, the chopper and the HUD move during missions. Path missions advance a
 * percentage along an iTween path; the chopper rides with the player as a kinematic child; key
 * holds steer the helicopter; and touch input drives the joystick. Each test starts a mission,
 * changes time or input through the test engine, and compares transforms with expected positions,
 * angles or signs.
 */
using UnityEngine;
using Xunit;

public class MovementTests : GameTest {

	/// <summary>
	/// Single-name lookup; it assumes the object exists and is active.
	/// </summary>
	static Transform T (string name) {
		return GameObject.Find(name).transform;
	}

	[Theory]
	[InlineData("SUPPORT_ZONE", "SupportPath1", 0.0005f, 10)]
	[InlineData("JOURNEY", "JourneyPath", 0.001f, 0)]
	public void PlayerAdvancesAlongTheMissionsPathWhileItRuns (string type, string path, float speed, float yaw) {
		StartMission(type);
		ItweenMoveTest mover = Find<ItweenMoveTest>("Player");
		Assert.Equal(path, mover.PlayerMovementPathObject.name);
		// The percentage grows by finalSpeed fifty times a second: at 0.0005 that is 0.025 after
		// one second.
		Assert.Equal(speed, mover.finalSpeed);
		Assert.Equal(yaw, Find<SmoothMouseLook>("FPSCamera").rotationX, 3);
		Vector3[] nodes = iTweenPath.GetPath(path);
		float at = mover.percentage;
		Type("wait 1");
		Assert.Equal(at + 50 * speed, mover.percentage, 4);
		Vector3 on = iTween.PointOnPath(nodes, mover.percentage - speed), ahead = iTween.PointOnPath(nodes, mover.percentage + 0.1f);
		// The player sits at the path point one step behind, with height ignored, and faces a
		// point 0.1 further along.
		Assert.Equal(0, Vector3.Distance(new Vector3(on.x, 0, on.z), T("Player").position), 3);
		Assert.True(Vector3.Angle(T("Player").forward, ahead - on) < 1);
		// While paused the percentage does not move.
		GameConstants.isGamePaused = true;
		at = mover.percentage;
		Type("wait 1");
		Assert.Equal(at, mover.percentage);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(8)]
	public void ChopperRideByKeyJOrLevel8sFirstPage (int level) {
		StartMission("KILL_ZONE", level);
		// Level 1 starts the ride with key J; level 8 starts it from its first page.
		if (level == 1)
			Type("key J");
		Transform player = T("Player"), chopper = T("Chopper");
		Assert.Equal("ChopperPlayerPosition", player.parent.name);
		Assert.False(Find<FPSPlayer>("Player").enableUseGravity || player.rigidbody.useGravity);
		Assert.True(player.rigidbody.isKinematic);
		float far = Vector3.Distance(chopper.position, T("Waypoint2").position);
		Type("wait 1");
		// The chopper closes 5 units on Waypoint2 in one second.
		Assert.Equal(far - 5, Vector3.Distance(chopper.position, T("Waypoint2").position), 2);
		Assert.Equal(0, Vector3.Distance(player.position, T("ChopperPlayerPosition").position), 3);
		SmoothMouseLook.Constraint c = Find<SmoothMouseLook>("FPSCamera").constraint[0];
		// Level 8's look limits are wider than the ride's default ones.
		Assert.Equal(level == 8 ? new[] { -360f, -100f } : new[] { -60f, -30f }, new[] { c.minX, c.minY });
	}

	[Fact] public void Level8CutScenePlaysAtTheStartAndStopsWithAFadeOnTheDialogsClose () {
		TutorialDone();
		Start("Mission", "KILL_ZONE", "8");
		Animation clip = Find<Animation>("CutScene");
		Assert.True(Active("CutSceneProp") && clip.IsPlaying("cutscene"));
		// Hiding the props and replaying the animation shows that it hides CutSceneProp again
		// within 0.4 s.
		clip.GetComponent<AnimationObject>().SetAllObjectsActive(false);
		clip.GetComponent<AnimationObject>().PlayAnimation();
		Type("wait 0.4");
		Assert.False(Active("CutSceneProp"));
		Type("wait 0.2", "tap DialogPanel", "tap DialogPanel", "tap DialogPanel", "tap DialogPanel");
		Assert.False(clip.isPlaying);
		GUITexture fade = Find<GUITexture>("AnimationFadeInOutObject");
		Assert.InRange(fade.color.a, 0.9f, 1);
		Type("wait 0.5");
		Assert.InRange(fade.color.a, 0.4f, 0.6f);
		Type("wait 0.6");
		// A destroyed Unity object tests as false, so the fade object is gone after about 1.1 s.
		Assert.False(fade);
	}

	[Fact] public void HelicopterKeysTurnBankMovePitchStrafeAndLevelOut () {
		StartMission();
		Transform heli = T("Chopper"), body = T("HeliBody"), mesh = T("HeliMesh");
		// key, then the sign of: turn, bank (0: not checked), pitch (0: not checked), strafe, move
		foreach (var (key, turn, bank, pitch, x, z) in new[] { ("A", -1, 1, 0, 0, 0), ("D", 1, -1, 0, 0, 0), ("W", 0, 0, 1, 0, 1), ("S", 0, 0, -1, 0, -1), ("Q", 0, 1, 0, -1, 0), ("E", 0, -1, 0, 1, 0) }) {
			Vector3 at = heli.position;
			float y = heli.eulerAngles.y;
			Type("hold " + key + " 0.5");
			Assert.Equal(new[] { turn, x, z }, new[] { Sign(heli.eulerAngles.y - y), Sign(heli.position.x - at.x), Sign(heli.position.z - at.z) });
			Assert.True(bank == 0 || bank == Sign(mesh.localEulerAngles.z), key);
			Assert.True(pitch == 0 || pitch == Sign(body.localEulerAngles.x), key);
		}
		// After 1.7 s without keys, the mesh and body have levelled out.
		Type("wait 1.7");
		Assert.Equal(Quaternion.identity, mesh.localRotation);
		Assert.Equal(Quaternion.identity, body.localRotation);
	}

	// The sign of a change (an angle's too) beyond 0.05.
	static int Sign (float v) {
		// Wraps the change into -180 to 180 and scales by 10 before rounding: 359.9 gives -1 and a
		// negative sign, while 0.04 rounds to 0.
		return System.Math.Sign(Mathf.Round((Mathf.Repeat(v + 180, 360) - 180) * 10));
	}

	[Fact] public void HudFollowsThePlayerJoyStickFollowsAFingerAndCrosshairIsCentred () {
		StartMission("JOURNEY");
		Assert.Equal(T("Player").position, T("HudCameraRig").position);
		JoyStick stick = Find<JoyStick>("JoyStick");
		// Touch 1 starts at the joystick's centre.
		Input.BeginTouch(1, new Vector2(92, 98));
		Type("wait 0.02");
		Input.MoveTouch(1, new Vector2(192, 98));
		Type("wait 0.02");
		// A 100-pixel move to the right gives an x of about 0.6.
		Assert.Equal(0.6f, stick.GetPosition().x, 1);
		Input.MoveTouch(1, new Vector2(92, 598));
		Type("wait 0.02");
		// A 500-pixel move upwards is clamped to length 1, pointing straight up.
		Assert.Equal(1, stick.GetPosition().magnitude, 3);
		Assert.Equal(0, stick.GetPosition().x, 3);
		Input.EndTouch(1);
		Type("wait 0.02");
		Assert.Equal(Vector3.zero, stick.GetPosition());
		// The 64-pixel crosshair inset is centred on its position.
		Assert.Equal(new Rect(-32, -32, 64, 64), Find<GUITexture>("Crosshair").pixelInset);
	}
}
