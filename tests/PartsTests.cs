/*
 * Tests single components on bare GameObjects rather than whole scenes: weapon upgrades and the
 * PlayerPrefs keys they save, timers under pause and time scaling, Utils screen scaling, rounding
 * and connectivity, per-level objectives, and state preset sequences. Part creates each component
 * while inactive so its fields can be set before it wakes, and Engine.Step then runs its start-up
 * code. Weapon values are saved under keys that begin with the weapon index, so a second Rifle
 * sees the first one's saved state after PlayerPrefs.Reload.
 */
using UnityEngine;
using Xunit;

public class PartsTests : GameTest {

	// The part on a new object, not yet awake (fields can be set as the inspector would).
	static T Part<T> () where T : Component {
		GameObject g = new GameObject(typeof(T).Name);
		// Deactivated before AddComponent so that Awake runs only when the object is activated.
		g.SetActive(false);
		return g.AddComponent<T>();
	}

	static Weapon Rifle (float damage) {
		Weapon w = Part<Weapon>();
		// Saved keys start with this index, such as 4unlocked and 4primary.
		w.WeaponIndex = 4;
		w.DefaultDamage = damage;
		w.DefaultZoom = 2;
		w.totalDamage = 80.456f;
		w.gameObject.SetActive(true);
		Engine.Step();
		return w;
	}

	[Fact] public void WeaponDataKeptAcrossRuns () {
		Weapon w = Rifle(10);
		Assert.Equal(10, w.GetWeaponDefaultDamageValue());
		w.IncreaseAmmoUpgradeLevel();
		w.IncreaseSightUpgradeLevel();
		w.SetWeaponDefaultDamageValue(2.3456f);
		w.SetStatus(Weapon.WeaponPrimarySecondaryStatus.Secondary);
		PlayerPrefs.Reload();
		Weapon again = Rifle(99);
		// The added 2.3456 was saved on top of the first rifle's damage of 10 and comes back
		// rounded: 12.35, not the 99 passed here.
		Assert.Equal(12.35f, again.GetWeaponDefaultDamageValue());
		Assert.Equal(2, again.GetWeaponDefaultZoomValue());
		Assert.Equal(1, again.GetCurrentAmmoUpgradeLevel() + again.GetCurrentBarrelUpgradeLevel());
		Assert.Equal(1, again.GetCurrentSightsUpgradeLevel());
		Assert.Equal(Weapon.WeaponPrimarySecondaryStatus.Secondary, again.WeaponStatus);
		again.FullUpgradeMe();
		PlayerPrefs.Reload();
		Assert.True(again.IsFullyUpgraded() && again.IsMuzzleUpgradeFull() && again.isUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("4unlocked"));
		// A full upgrade sets the damage to totalDamage, 80.456 rounded to 80.46.
		Assert.Equal(80.46f, again.GetWeaponDefaultDamageValue());
	}

	[Fact] public void WeaponRules () {
		Weapon w = Rifle(10);
		// Two stock entries make two increases the full stock level.
		w.StockButtonAttribs = new Weapon.Attributes[2];
		w.IncreaseStockUpgradeLevel();
		Assert.False(w.IsStockUpgradeFull());
		w.IncreaseStockUpgradeLevel();
		Assert.True(w.IsStockUpgradeFull());
		Assert.False(w.IsFullyUpgraded());
		w.SetStatus(Weapon.WeaponPrimarySecondaryStatus.Secondary);
		w.SetStatus(Weapon.WeaponPrimarySecondaryStatus.Primary);
		// Switching to Primary clears the secondary key, and None then clears the primary key.
		Assert.Equal(0, PlayerPrefs.GetInt("4secondary"));
		w.SetStatus(Weapon.WeaponPrimarySecondaryStatus.None);
		Assert.Equal(0, PlayerPrefs.GetInt("4primary"));
	}

	[Fact] public void WeaponScreenDragPansCamera () {
		GameConstants.lastLevelIndex = 5;
		GameConstants.isGameLaunchedOnce = true;
		Start();
		Transform cam = GameObject.FindGameObjectWithTag("WeaponHudCamera").transform;
		Vector3 from = cam.position;
		Type("drag 100 100 400 300");
		// A 300 by 200 pixel drag moves the camera by 30 and 2, but only on the weapon upgrade
		// screen.
		Assert.True(Vector3.Distance(from + new Vector3(30, 2, 0), cam.position) < 0.01f, cam.position + "");
		GameConstants.lastLevelIndex = 0;
		Engine.LoadScene("MainMenu");
		Type("wait 0.1", "drag 100 100 400 300");
		Assert.Equal(from, GameObject.FindGameObjectWithTag("WeaponHudCamera").transform.position);
	}

	[Fact] public void TimerPauseToggleAndShift () {
		Timer t = Part<Timer>();
		t.SetTimeDuration(1);
		t.StartTimer();
		Engine.Run(1.5f);
		// A second start does not reset the timer: it still reads 1.5 s after the paused second.
		t.StartTimer();
		// Toggle reports true once for each duration passed, then false until another duration
		// passes.
		Assert.True(t.Toggle());
		Assert.False(t.Toggle());
		t.pause();
		Engine.Run(1);
		Assert.Equal(1.5, t.GetElapsedSeconds(), 2);
		t.resume();
		Engine.Run(0.5f);
		Assert.Equal(2, t.GetElapsedSeconds(), 2);
		Assert.False(t.Toggle());
		Engine.Run(0.6f);
		Assert.True(t.Toggle());
		Assert.Equal(2, t.GetToggleCount());
		// Increment moves the elapsed time back and Decrement moves it forward: 2.6 - 0.5 + 0.25
		// gives 2.35.
		t.Increment(0.5f);
		t.Decrement(0.25f);
		Assert.Equal(2.35, t.GetElapsedSeconds(), 2);
		t.Decrement(1);
		Assert.False(t.isStarted);
		t.StartTimer();
		// A shift that would push the elapsed time below zero stops the timer.
		t.Increment(5);
		Assert.False(t.isStarted);
	}

	[Fact] public void UnscaledTimerRunsOnRealTime () {
		UnscaledTimer u = Part<UnscaledTimer>();
		Timer t = Part<Timer>();
		u.SetTimeDuration(0.9f);
		u.StartTimer();
		t.StartTimer();
		// At half speed the scaled timer counts 0.5 s in one real second, while the unscaled one
		// counts the full second.
		Time.timeScale = 0.5f;
		Engine.Run(1);
		Assert.Equal(0.5, t.GetElapsedSeconds(), 2);
		Assert.Equal(1, u.GetElapsedSeconds(), 2);
		Assert.True(u.Toggle());
		Assert.False(u.Toggle());
		u.pause();
		Engine.Run(1);
		u.resume();
		Engine.Run(0.5f);
		Assert.Equal(1.5, u.GetElapsedSeconds(), 2);
		u.Increment(0.5f);
		Assert.Equal(1, u.GetElapsedSeconds(), 2);
		u.Increment(5);
		Assert.False(u.isStarted);
	}

	[Fact] public void UtilsScalingRoundAndInternet () {
		// 1920 by 1080 against the 960 by 640 that the finally block restores: getX doubles 180 to
		// 360, and getY scales 320 by 1.6875 to 540.
		Screen.width = 1920;
		Screen.height = 1080;
		try {
			Assert.Equal(360, Utils.getX(180));
			Assert.Equal(540, Utils.getY(320));
			// Widths scale by the ratio of the aspect ratios: 1.5 times (16/9) divided by 1.5
			// gives 16/9.
			Assert.Equal(16 / 9f, Utils.getVector3(new Vector3(1.5f, 2, 0)).x, 4);
			Transform o = new GameObject("o").transform;
			o.localScale = new Vector3(3, 3, 1);
			o.localPosition = new Vector3(-6, 1, 0);
			Utils.makeMultiresObject(o);
			// Scale and position x are scaled the same way: 3 becomes 32/9 and -6 becomes -64/9.
			Assert.Equal(new Vector3(32 / 9f, 3, 1), o.localScale);
			Assert.Equal(new Vector3(-64 / 9f, 1, 0), o.localPosition);
		} finally {
			Screen.width = 960;
			Screen.height = 640;
		}
		Assert.Equal(3.14f, Utils.Round(3.14159f, 2));
		// Rounding to one decimal gives -2.7 for -2.66.
		Assert.Equal(-2.7f, Utils.Round(-2.66f, 1));
		Assert.False(Utils.isInternetConnected());
		// Carrier data and local networks both count as connected.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(GameConstants.isInternetConnected());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.True(Utils.isInternetConnected());
	}

	[Fact] public void FeedbackMailOpensComposer () {
		Part<PlayerGUI>().SendFeedbackMail();
		Assert.Contains("Java plugin: com.oas.emailcompose.EmailActivity.sendEmail(Feedback, " + AdNetworkID_Android.PACKAGE_NAME + ", 1.0, feedback@", Output);
	}

	[Fact] public void ObjectivesPerLevel () {
		Objectives o = Part<Objectives>();
		for (int i = 0; i < 15; i++) {
			GameObject child = new GameObject("Start" + i);
			child.transform.parent = o.transform;
			child.SetActive(false);
		}
		// Only the child named Start plus the level number is activated.
		GameConstants.LEVEL_NO = 3;
		o.gameObject.SetActive(true);
		Engine.Step();
		Assert.True(Active("Start3"));
		Assert.False(Active("Start2") || Active("Start4"));
		Assert.StartsWith("Pick up the passenger \n\ntake the passenger to the shopping mall.", o.GetObjectiveTitle());
		Assert.Equal(new[] { 1, 5 }, o.GetMissionValues());
		GameConstants.LEVEL_NO = 14;
		// The mission values differ by level: two values at level 3, seven at level 14.
		Assert.Equal(new[] { 1, 2, 3, 1, 5, 1, 6 }, o.GetMissionValues());
		Assert.StartsWith("Pick up the passenger and drop the passenger to its \ndestination,", o.GetObjectiveTitle());
		GameConstants.LEVEL_NO = 3;
		o.NextLevel();
		Assert.False(Active("Start3"));
		Assert.Equal(-1, new MissionLevels().GetLevelValue(0));
	}

	[Fact] public void StatePresetSequences () {
		StatePreset p = Part<StatePreset>();
		p.State = new[] { EnemySoldier.EnemyState.StandIdle, EnemySoldier.EnemyState.RunAndFire };
		p.StateTime = new[] { 1f, 2f };
		p.NormalState = new[] { EnemySoldier.EnemyState.WalkIdle, EnemySoldier.EnemyState.StandIdle };
		p.NormalStateTime = new[] { 3f, 4f };
		p.gameObject.SetActive(true);
		Engine.Step();
		string seq = "";
		for (int i = 0; i < 3; i++) {
			seq += p.GetNextState() + " " + p.GetStateTime() + " " + p.GetNextNormalState() + " " + p.GetNormalStateTime() + ",";
		}
		// Without looping, State stays on its last entry, while NormalState wraps back to the
		// first.
		Assert.Equal("StandIdle 1 WalkIdle 3,RunAndFire 2 StandIdle 4,RunAndFire 2 WalkIdle 3,", seq);
		p.looping = true;
		p.normalStateLooping = false;
		seq = "";
		for (int i = 0; i < 3; i++) {
			seq += p.GetNextState() + " " + p.GetNextNormalState() + ",";
		}
		// With the flags swapped, State wraps and NormalState holds its last entry.
		Assert.Equal("RunAndFire StandIdle,StandIdle StandIdle,RunAndFire StandIdle,", seq);
	}
}
