/*
 * Tests of the mission's player controls, driven through text commands that drag, tap, wait or
 * list what is on screen. They cover camera turning under drags, zoom toggling, the slowed bullet
 * flight that ends in a headshot, bullets stopped by other colliders, gravity and look-angle
 * resets, and the first-run tutorial. Each step lives on scene state left by the previous command,
 * so the order of Type calls is part of each test.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest {

	[Fact] public void DragTurnsTheCameraWithinLimitsSlowerZoomedNotFromTheFireButton () {
		StartMission();
		SmoothMouseLook look = Find<SmoothMouseLook>("FPSCamera");
		Type("drag 300 300 400 320");
		// Dragging 100 pixels on x and 20 on y turns rotationX by 5 and rotationY by 1, so
		// unzoomed a pixel is 1/20 degree.
		Assert.Equal(5, look.rotationX, 3);
		Assert.Equal(1, look.rotationY, 3);
		Assert.Equal(5, look.transform.localEulerAngles.y, 3);
		// A finger from the fire button (no soldier in its ray now) turns nothing; zoomed, 1/60 degree a pixel.
		Type("drag 870 160 500 300");
		Assert.Equal(5, look.rotationX, 3);
		// Zoomed, 60 pixels add one degree: rotationX goes from 5 to 6.
		Type("tap ZoomButton", "drag 300 300 360 300");
		Assert.Equal(6, look.rotationX, 3);
		// Unzoomed, two full-width drags would reach 6 + 2 × 959 / 20 ≈ 101.9, but rotationX is
		// held at its limit of 60.
		Type("tap ZoomButton", "drag 0 300 959 300", "drag 0 300 959 300");
		Assert.Equal(60, look.rotationX, 3);
	}

	[Fact] public void ZoomButtonTogglesAndAStoryPageTakesTheZoomAway () {
		StartMission("KILL_ZONE", 7);
		FPSPlayer player = Find<FPSPlayer>("Player");
		Type("tap ZoomButton");
		// A second tap must restore the default 60 degree field of view, so the toggle is checked
		// both ways.
		Assert.True(player.zoomed && Camera.main.fieldOfView < 30);
		Type("tap ZoomButton");
		Assert.False(player.zoomed);
		Assert.Equal(60, Camera.main.fieldOfView);
		Type("tap ZoomButton");
		Find<GameMessageHandler>("Player").ShowNextMessage();
		Type("wait 0.5");
		// Both flags are cleared, so closing the page does not bring the zoom back by itself.
		Assert.False(player.zoomed || player.wasZoomed);
		Assert.Equal(60, Camera.main.fieldOfView);
		// Once the page is dismissed and the view has settled, zooming works again.
		Type("wait 1", "tap DialogPanel", "wait 1.6", "tap ZoomButton");
		Assert.True(player.zoomed);
	}

	[Fact] public void FireSendsTheBulletCameraToKillWithAHeadshotThenTheViewComesBack () {
		StartMission();
		EnemySoldier soldier = Find<EnemySoldier>("Soldier(Clone)");
		// The head is 0.45 above the camera's height, 40 ahead: 0.65 degree up, 39 pixels zoomed.
		Type("tap ZoomButton", "drag 300 300 300 339", "tap FireButton");
		Assert.True(Active("Bullet(Clone)"));
		// While the bullet flies, time runs at 1/20 speed, and the fire button and zoom are taken
		// away.
		Assert.Equal(0.05f, Time.timeScale, 4);
		Assert.False(Active("FireButton") || Find<FPSPlayer>("Player").zoomed);
		// The bullet camera looks along the flight, at the soldiers, not back at the player.
		string seen = Type("wait 1", "look");
		Assert.Contains("tap Head", seen);
		Assert.DoesNotContain("tap Player", seen);
		// At time scale 0.05 the bullet needs several seconds of real time to reach the soldier.
		Type("wait 4.5");
		Assert.True(soldier.isDestroyed);
		Assert.Equal(EnemySoldier.EnemyDeathReason.Headshot, soldier.deathReason);
		Assert.True(Active("HeadshotBanner(Clone)"));
		Type("wait 1");
		// Time returns to normal a second after the banner, and the bullet view is removed later
		// still.
		Assert.Equal(1, Time.timeScale);
		Type("wait 4");
		Assert.False(Active("Bullet(Clone)") || Active("BulletCamera"));
		Assert.True(Active("FireButton"));
	}

	[Fact] public void ABulletThatMeetsAnythingElseIsDestroyed () {
		StartMission();
		Type("tap FireButton");
		// The wall sits 20 ahead on the bullet's path, nearer than the soldier, so the shot hits
		// it first.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 1, 20);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		Type("wait 3");
		Assert.False(Active("Bullet(Clone)"));
		Assert.False(GameObject.FindGameObjectWithTag("EnemySoldier").GetComponent<EnemySoldier>().isDestroyed);
		Assert.True(Active("FireButton"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact] public void GravityFollowsItsFlagAndLookAnglesResetFromARotation () {
		Start("Mission", "KILL_ZONE", "1");
		FPSPlayer player = Find<FPSPlayer>("Player");
		player.enableUseGravity = false;
		Type("wait 0.1");
		Assert.False(player.rigidbody.useGravity);
		player.enableUseGravity = true;
		Type("wait 0.1");
		Assert.True(player.rigidbody.useGravity);
		// Yaw 200 wraps to -160 and pitch -10 becomes rotationY 10, because the sign is flipped.
		player.MouseLookComponent.ResetRotationAngles(Quaternion.Euler(-10, 200, 0));
		Assert.Equal(-160, player.MouseLookComponent.rotationX, 3);
		Assert.Equal(10, player.MouseLookComponent.rotationY, 3);
	}

	[Fact] public void FreshInstallPlaysTheTutorialLookZoomFireThenNextToTheMenu () {
		Start("Mission", "KILL_ZONE", "1");
		// The three taps move through the opening story pages; the first hint only appears after a
		// further delay.
		Type("wait 1.5", "tap DialogPanel", "tap DialogPanel", "tap DialogPanel");
		Assert.False(Active("TutorialHint1") || Active("BeginScreen"));
		Type("wait 1.6");
		Assert.Equal(8, GameConstants.TUTORIAL_TAG);
		Assert.True(Active("TutorialHint1"));
		Assert.False(Active("ZoomButton") || Active("FireButton"));
		// Each tutorial step shows its own button and raises TUTORIAL_TAG: looking gives 9,
		// zooming 11, the finished shot 12.
		Type("drag 300 300 310 300");
		Assert.Equal(9, GameConstants.TUTORIAL_TAG);
		Assert.True(Active("TutorialHint2") && Active("ZoomButton") && !Active("TutorialHint1"));
		Type("tap ZoomButton");
		Assert.Equal(11, GameConstants.TUTORIAL_TAG);
		Assert.False(Active("TutorialHint2"));
		Assert.True(Active("FireButton") && Active("TutorialHint3"));
		// The zoom button is locked: a tap no longer reaches it.
		Type("tap ZoomButton");
		Assert.True(Find<FPSPlayer>("Player").zoomed);
		Type("tap FireButton", "wait 10");
		Assert.Equal(12, GameConstants.TUTORIAL_TAG);
		Assert.False(Active("TutorialHint3"));
		Kill(3);
		Type("wait 1.5");
		// A tutorial win offers only Next, with no restart or home.
		Assert.True(Active("SuccessBg") && Active("NextButton"));
		Assert.False(Active("RestartButton") || Active("HomeButton"));
		Type("tap NextButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Leaving the tutorial stores lastLevelIndex 1 and TUTORIAL_TAG 2.
		Assert.Equal(new[] { 1, 2 }, new[] { GameConstants.lastLevelIndex, GameConstants.TUTORIAL_TAG });
	}
}
