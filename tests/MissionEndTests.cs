/*
 * Plays missions to their end and checks the game over dialog, the cash paid, the saved counters
 * and the buttons that leave the dialog. StartMission and Kill set a mission running, Shoot and
 * Aim aim the player by screen drags, and AssertFailed collects what every failed ending shows.
 * Tests change values on the player's PlayerGUI, Area and GamePlay components to reach a case,
 * then assert on GameConstants, PlayerPrefs and the texts of the dialog.
 */
using UnityEngine;
using Xunit;

public class MissionEndTests : GameTest {
	/// <summary>
	/// Short names for the two ending states the tests compare against.
	/// </summary>
	const GameConstants.MISSION_STATUS_ENUM Won = GameConstants.MISSION_STATUS_ENUM.Successfull, Lost = GameConstants.MISSION_STATUS_ENUM.Failed;

	static GameOverDialog Dialog () {
		return Find<PlayerGUI>("Player").gameoverDialog;
	}

	static string Text (string name) {
		return Find<TextMesh>(name).text;
	}

	// The failed dialog: Restart in Next's place, time frozen, the controls gone.
	static void AssertFailed () {
		// Time scale 0 freezes play while the dialog is shown, and Restart is moved onto Next's
		// position.
		Assert.Equal(Lost, GameConstants.MISSION_STATUS);
		Assert.True(Active("FailedBg") && !Active("SuccessBg") && !Active("NextButton") && Time.timeScale == 0);
		Assert.False(Active("FireButton") || Active("ZoomButton") || Active("PauseButton"));
		Assert.Equal(Dialog().NextButton.transform.position, Dialog().RestartButton.transform.position);
	}

	[Fact]
	public void WinningCompletesAndPays () {
		TutorialDone();
		PlayerPrefs.SetInt("totalcash", 1000);
		StartMission("KILL_ZONE", 4);
		PlayerGUI gui = Find<PlayerGUI>("Player");
		// Headshot 100 and other bonus 50 feed the totals below: objective 900 plus bonus 50 gives
		// a mission total of 1050, and 1000 saved plus 1050 gives 2050.
		gui.headshotCashValue = 100;
		gui.otherBonusCashValue = 50;
		Kill(4);
		Assert.Equal(Won, GameConstants.MISSION_STATUS);
		// Damage taken after the win leaves the status Won.
		Find<FPSPlayer>("Player").ApplyDamage(100);
		Assert.Contains("interstitial", Type("wait 1.1"));
		Assert.Equal(Won, GameConstants.MISSION_STATUS);
		Assert.True(Active("SuccessBg") && Active("NextButton") && !Active("FailedBg") && !Active("PauseButton"));
		Assert.Equal(2050, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(new[] { "2050", "900", "50", "1050" }, new[] { Text("TotalCash"), Text("ObjectiveCash"), Text("OtherBonusCash"), Text("TotalMissionCash") });
		Assert.Matches("^0[0-2]:[0-5][0-9]$", Text("PlayTime"));
		Assert.Equal("Complete", Dialog().audio.clip.name);
		Assert.True(Dialog().audio.isPlaying);
		// The level number has advanced from 4 to 5; rateus counts 1, too few to show the rate
		// dialog.
		Assert.Equal(new[] { 1, 1, 5 }, new[] { PlayerPrefs.GetInt("show_offer"), PlayerPrefs.GetInt("rateus"), GameConstants.LEVEL_NO });
		Assert.False(gui.rateUsDialog.gameObject.activeSelf);
		Type("tap NextButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Next returns to the menu with lastLevelIndex 5, the weapon upgrade screen MenuTests
		// opens for that index.
		Assert.Equal(5, GameConstants.lastLevelIndex);
	}

	[Fact]
	public void TheSniperKillsAPlayerWhoDoesNotShootForFailureCash () {
		PlayerPrefs.SetInt("totalcash", 1000);
		StartMission("KILL_ZONE", 2);
		Find<PlayerGUI>("Player").headshotCashValue = 30;
		FPSPlayer player = Find<FPSPlayer>("Player");
		Type("wait 14");
		// Health is 20 after four hits; HealthFill's x scale of 0.2 shows it as a fraction of 100.
		Assert.Equal(20, player.health);
		// His four volleys that hit have ended: only the one he is in counts him as firing.
		Assert.Equal(1, Find<Area>("Area0").firingSoldiersCount);
		Assert.Equal(0.2f, Find<Transform>("HealthFill").localScale.x, 3);
		Assert.Equal(GameConstants.MISSION_STATUS_ENUM.Playing, GameConstants.MISSION_STATUS);
		// Standing still for 3.6 s more is enough for the sniper to finish the player off.
		Type("wait 3.6");
		AssertFailed();
		Assert.True(Find<Area>("Area0").isStopped());
		// Failure pays 100 for the objective plus the headshot value of 30: 1000 plus 130 gives
		// 1130.
		Assert.Equal(1130, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(new[] { "1130", "100", "130" }, new[] { Text("TotalCash"), Text("ObjectiveCash"), Text("TotalMissionCash") });
		Assert.Equal("Fail", Dialog().audio.clip.name);
		Type("tap RestartButton");
		Assert.True(Active("BeginScreen") && Time.timeScale == 1 && GameConstants.LEVEL_NO == 2);
		Assert.False(GameConstants.isGameStarted);
	}

	[Fact]
	public void TimeUpShowsItsBannerThenTheDialog () {
		StartMission();
		// One second left, so the mission fails after the first wait.
		GameConstants.mm = 0;
		GameConstants.ss = 1;
		Type("wait 1");
		Assert.Equal(Lost, GameConstants.MISSION_STATUS);
		// Only the banner shows at first; the dialog appears between 2.6 s and 3.1 s after time
		// ran out.
		Assert.True(Active("TimeUpBanner") && !Active("GameOverDialog"));
		Type("wait 1.6");
		Assert.False(Active("GameOverDialog"));
		Type("wait 0.5");
		AssertFailed();
		Assert.Equal("00:00", Text("PlayTime"));
		// By then the banner has shrunk to a scale of 0.
		Assert.Equal(0, Find<Transform>("TimeUpBanner").localScale.x, 2);
	}

	[Fact]
	public void SupportZoneLevelsPlayTheirAreaLostByAnEscapeOrWonByAimedShots () {
		// A failed support mission resets this in-a-row count to 0, as asserted below.
		PlayerPrefs.SetInt("3_support_mission_in_a_row", 2);
		GameConstants.lastLevelIndex = 5;
		StartMission("SUPPORT_ZONE", 3);
		Assert.True(Active("Area3"));
		Type("wait 15");
		AssertFailed();
		Assert.Equal(new[] { 0, 100 }, new[] { PlayerPrefs.GetInt("3_support_mission_in_a_row"), PlayerPrefs.GetInt("totalcash") });
		Type("tap HomeButton");
		// Home resets lastLevelIndex to 0 and restores normal time.
		Assert.True(Application.loadedLevelName == "MainMenu" && GameConstants.lastLevelIndex == 0 && Time.timeScale == 1);
		// Only the level's area plays, beside the ride (at level 8 the chopper's): its soldiers, shot as they come, win.
		foreach (int level in new[] { 3, 8 }) {
			StartMission("SUPPORT_ZONE", level);
			Shoot();
			Shoot();
			Type("wait 1.5");
			Assert.True(Active("SuccessBg"));
			Assert.Equal("500", Text("ObjectiveCash"));
		}
	}

	// Waits for a soldier with no body left beside him (the dead stay 5 s where the next comes), turns the view onto
	// his body by drags, leading as the ride turns the view, fires and waits until the view comes back.
	void Shoot () {
		EnemySoldier[] s = { };
		// Polls every 0.2 s, up to 50 times (10 s), until exactly one soldier is tagged and he is
		// alive.
		for (int i = 0; i < 50 && (s.Length != 1 || s[0].isDestroyed); i++) {
			Type("wait 0.2");
			s = System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("EnemySoldier"), o => o.GetComponent<EnemySoldier>());
		}
		Vector3 lead = Vector3.zero, aim = Aim(s[0]);
		for (int i = 0; i < 4; i++) {
			// Clamped to ±600 by ±430 pixels so the drag's ends stay on screen around the centre
			// point 450, 385.
			Vector3 move = new Vector3(Mathf.Clamp(aim.x + lead.x, -600, 600), Mathf.Clamp(aim.y + lead.y, -430, 430), 0);
			// The invariant culture keeps the decimal point a dot, whatever the machine's locale.
			Type(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", 450 - move.x / 2, 385 - move.y / 2, 450 + move.x / 2, 385 + move.y / 2));
			Vector3 now = Aim(s[0]);
			// now minus (aim minus move) is how far the ride shifted the target while the view
			// turned; it is added to the next drag as a lead.
			lead = now - aim + move;
			aim = now;
		}
		// Ten seconds covers the shot and the view's return before checking the kill.
		Type("tap FireButton", "wait 10");
		Assert.True(s[0].isDestroyed);
	}

	[Fact]
	public void MissionEndsOnlyOnce () {
		StartMission();
		Area area = Find<Area>("Area0");
		// With escape game over disabled, an escape must leave the mission playing.
		area.isEscapeGameOverEnabled = false;
		area.EnemyEscapeCallback();
		Assert.Equal(GameConstants.MISSION_STATUS_ENUM.Playing, GameConstants.MISSION_STATUS);
		// Damage, time running out, an escape and four kills all arrive in the same frame; only
		// one failure follows, with no time-up banner and a single failure payment of 100.
		Find<FPSPlayer>("Player").ApplyDamage(100);
		GameConstants.mm = GameConstants.ss = 0;
		area.isEscapeGameOverEnabled = true;
		area.EnemyEscapeCallback();
		for (int i = 0; i < 4; i++) {
			Find<GamePlay>("Player").EnemyOnDestroyCallback();
		}
		Type("wait 1.1");
		AssertFailed();
		Assert.False(Active("TimeUpBanner"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalcash"));
	}

	[Fact]
	public void GameOverButtons () {
		StartMission("SEARCH_ATTACK", 8);
		GamePlay play = Find<GamePlay>("Player");
		GameConstants.MISSION_STATUS = Won;
		// Starts the ending coroutine directly with a delay of 0, so no soldiers need to be
		// killed.
		play.StartCoroutine(play.MissionComplete(0));
		Type("wait 0.1");
		// A win at level 8 of this type shows no Next button, though LEVEL_NO has already moved on
		// to 9.
		Assert.True(Active("SuccessBg") && !Active("NextButton") && GameConstants.LEVEL_NO == 9);
		Assert.Equal(Dialog().NextButton.transform.position, Dialog().RestartButton.transform.position);
		Type("tap RestartButton");
		// Restart reloads the Mission scene at level 8, not at the advanced level.
		Assert.True(Application.loadedLevelName == "Mission" && Active("BeginScreen") && GameConstants.LEVEL_NO == 8);
	}

	[Fact]
	public void RateUsEveryFourthWin () {
		PlayerPrefs.SetInt("rateus", 2);
		StartMission();
		PlayerGUI gui = Find<PlayerGUI>("Player");
		GameObject rate = gui.rateUsDialog.gameObject;
		// The counter goes from 2 to 3: still too low for the dialog.
		gui.MissionComplete();
		Assert.False(rate.activeSelf);
		gui.MissionComplete();
		// At the next win the dialog opens and the counter goes back to 0.
		Assert.True(rate.activeSelf && PlayerPrefs.GetInt("rateus") == 0);
		// After 2.7 s the dialog's background and buttons have grown to full scale.
		Type("wait 2.7");
		Assert.Equal(1, Find<Transform>("Bg").localScale.x, 2);
		Assert.Equal(1, Find<Transform>("RateLaterButton").localScale.y, 2);
		Type("tap RateLaterButton");
		Assert.False(rate.activeSelf);
		PlayerPrefs.SetInt("rateus", 3);
		gui.MissionComplete();
		Assert.Contains("Store: the rating page would open", Type("wait 2.7", "tap RateNowButton"));
		Assert.False(rate.activeSelf);
		// Rate Now sets the counter to -1, and from then on no win shows the dialog.
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		gui.MissionComplete();
		Assert.False(rate.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
	}

	// The drag, in pixels, that turns the view onto the soldier's body: 20 a degree, unzoomed.
	static Vector3 Aim (EnemySoldier s) {
		Transform cam = Camera.main.transform;
		// Aims 0.9 above the soldier's origin, at his body, and works in the camera's own axes.
		Vector3 d = Quaternion.Inverse(cam.rotation) * (s.transform.position + Vector3.up * 0.9f - cam.position);
		// Yaw and pitch in degrees times 20: a soldier 10 degrees to the right gives a drag of 200
		// pixels.
		return new Vector3((float)System.Math.Atan2(d.x, d.z), (float)System.Math.Atan2(d.y, new Vector3(d.x, 0, d.z).magnitude), 0) * Mathf.Rad2Deg * 20;
	}
}
