/*
 * Drives the main menu scene through the shared GameTest helpers and checks which screen opens,
 * what it shows and where each button leads. Menu opens the scene with the launched-once flag set,
 * and Reload loads it again inside the same run, so flags and saved values carry over. Tests set
 * PlayerPrefs or GameConstants first, start the menu, then act through Type commands, whose
 * returned output some asserts read.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	static void Menu () {
		// Start alone shows the no-internet notice, as NoInternetNoticeOncePerRun checks; with
		// this flag set first, the menu opens as it does after that first launch.
		GameConstants.isGameLaunchedOnce = true;
		Start();
	}

	static void Reload () {
		Engine.LoadScene("MainMenu");
		// Runs 0.1 s so the reloaded scene's start-up code has run before the caller asserts.
		Engine.Run(0.1f);
	}

	[Fact] public void LoaderOpensMainMenu () {
		Start();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Active("MainMenuGUI"));
		Assert.Equal("0", Find<TextMesh>("TotalCash").text);
	}

	[Fact] public void OpensLastScreenWithSavedTotals () {
		PlayerPrefs.SetInt("totalcash", 1250);
		PlayerPrefs.SetInt("totalgold", 40);
		// Index 5 opens the weapon upgrade screen; index 1, set below, opens weapon selection
		// instead.
		GameConstants.lastLevelIndex = 5;
		Menu();
		Assert.True(Active("WeaponUpgradeGUI") && Active("BackButton") && GameConstants.isWeaponCameraMovementEnabled);
		Assert.False(Active("MainMenuGUI"));
		// Carriage returns are stripped so the expected two-line text matches whatever line
		// endings the output uses.
		Assert.Contains("text TotalCash: 1250\ntext TotalGold: 40", Type("look").Replace("\r", ""));
		GameConstants.lastLevelIndex = 1;
		Reload();
		Assert.True(Active("WeaponSelectionMainGUI"));
	}

	[Fact] public void TutorialHintThenPlay () {
		Menu();
		Transform hint = GameObject.Find("TutorialHint1").transform;
		float y = hint.position.y;
		Type("wait 0.2");
		// The hint has moved more than 0.05 in 0.2 s, so it is animated rather than static.
		Assert.True(Mathf.Abs(hint.position.y - y) > 0.05f);
		AudioSource sound = Find<AudioSource>("ButtonSoundObject");
		// Stopped first so that isPlaying below proves the Play tap started the sound.
		sound.Stop();
		Type("tap PlayButton");
		Assert.True(Active("WeaponTypeSelectionGUI") && sound.isPlaying);
		Assert.False(Active("MainMenuGUI"));
		// With this tag, Play neither shows the type selection nor leaves the main menu.
		GameConstants.TUTORIAL_TAG = 2;
		Reload();
		Type("tap PlayButton");
		Assert.False(Active("TutorialHint1") || Active("WeaponTypeSelectionGUI"));
		Assert.True(Active("MainMenuGUI"));
		// Once the tutorial is done, Play goes straight to weapon selection and skips the type
		// selection screen.
		TutorialDone();
		Reload();
		Assert.False(Active("TutorialHint1"));
		Type("tap PlayButton");
		Assert.True(Active("WeaponSelectionMainGUI"));
		Assert.False(Active("MainMenuGUI") || Active("WeaponTypeSelectionGUI"));
	}

	[Fact] public void NoInternetNoticeOncePerRun () {
		Start();
		Assert.True(Active("NoInternetDialog") && Active("DisablingCollider"));
		Assert.False(Active("StoreButton"));
		Type("tap DismissButton");
		Assert.False(Active("NoInternetDialog") || Active("DisablingCollider"));
		Assert.True(Active("StoreButton"));
		Reload();
		Assert.False(Active("NoInternetDialog"));
		Assert.True(Active("StoreButton"));
	}

	[Fact] public void StoreButtonOpensStore () {
		Menu();
		InAppSceneScript store = Find<SceneSwitcher>("SceneSwitcher").InAppGUI.GetComponent<InAppSceneScript>();
		// Preset to another value so the assert below proves the Store tap sets MainMenu, the
		// screen the store returns to.
		store.selectedScene = InAppSceneScript.SceneEnum.RegionSelection;
		Type("tap StoreButton");
		Assert.True(Active("InAppGUI"));
		Assert.False(Active("MainMenuGUI"));
		Assert.Equal(InAppSceneScript.SceneEnum.MainMenu, store.selectedScene);
	}

	[Fact] public void SignInAndAchievements () {
		Menu();
		Assert.Contains("sign-in is not available", Type("tap SignInButton"));
		Assert.Contains("sign-in is not available", Type("tap LeaderboardButton"));
		Assert.False(Active("AchievementButton"));
		// The success event hides the sign-in button, but achievements still refuse until signedIn
		// is also true.
		GooglePlayCenterWrapper.onSignInSucceededEvent();
		Assert.False(Active("SignInButton"));
		Assert.Contains("sign-in is not available", Type("tap AchievementButton"));
		GooglePlayCenterWrapper.signedIn = true;
		Assert.Contains("achievements would be shown", Type("tap AchievementButton"));
		Assert.Contains("leaderboard leaderboard_kill_board would be shown", Type("tap LeaderboardButton"));
		// A reloaded menu's sign-in reaches its own listener only, not the destroyed menu's.
		Reload();
		// Exactly one listener after the reload means the destroyed menu's handler was removed.
		Assert.Single(GooglePlayCenterWrapper.onSignInSucceededEvent.GetInvocationList());
	}

	[Fact] public void BackFromTheScreensWithoutScriptOpensTheMainMenuOneScreenAtATime () {
		Menu();
		AudioSource sound = Find<SceneSwitcher>("SceneSwitcher").buttonSound;
		Type("tap PlayButton", "tap BackButton");
		Assert.True(Active("MainMenuGUI") && sound.isPlaying);
		Assert.False(Active("WeaponTypeSelectionGUI") || Active("BackButton"));
		// Reaches the store from the type selection screen; one Back still lands on the main menu,
		// not on the screen in between.
		Type("tap PlayButton", "tap StoreButton");
		Assert.True(Active("InAppGUI"));
		Assert.False(Active("WeaponTypeSelectionGUI") || Active("MainMenuGUI"));
		Type("tap BackButton");
		Assert.True(Active("MainMenuGUI"));
		Assert.False(Active("WeaponTypeSelectionGUI") || Active("InAppGUI") || Active("BackButton"));
	}

	[Fact] public void BackKeyShowsExitDialog () {
		Menu();
		// The exit dialog is created when the menu starts and only shown when Escape is pressed.
		Assert.Contains("MainActivity.CreateExitDialog()", Output);
		Assert.Contains("MainActivity.ShowExitDialog()", Type("key Escape"));
	}

	[Fact] public void BackgroundDragClampedAndFacingTarget () {
		Menu();
		Transform view = GameObject.Find("BackgroundView").transform, target = GameObject.Find("LightGround").transform;
		Type("drag 100 100 400 600");
		Vector3 p = view.localPosition;
		// The drag moves the view right and up, but y stays clamped at 4.6 or below.
		Assert.True(p.x > 1 && p.y > 4 && p.y <= 4.6f, p.ToString());
		// Within 29.5 to 30.5 of LightGround and facing it within 1 degree, the view orbits the
		// target at a fixed radius.
		Assert.InRange(Vector3.Distance(view.position, target.position), 29.5f, 30.5f);
		Assert.True(Vector3.Angle(view.forward, target.position - view.position) < 1);
	}
}
