using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh install (its own PlayerPrefs file), starts the example as a player
/// would and types its commands; what the example prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "sniper-test-" + Guid.NewGuid() + ".txt");

	protected GameTest () {
		Engine.Reset();
		PlayerPrefs.FilePath = prefs;
		GameConstants.TUTORIAL_TAG = 1;
		GameConstants.lastLevelIndex = 0;
		GameConstants.isGameLaunchedOnce = false;
		GameConstants.isWeaponCameraMovementEnabled = false;
		GameConstants.SELECTED_MISSION_TYPE = GameConstants.MISSION_TYPE.KILL_ZONE;
		GameConstants.LEVEL_NO = 1;
		GooglePlayCenterWrapper.onSignInSucceededEvent = null;
		GooglePlayCenterWrapper.signedIn = false;
		Soomla.Store.StoreEvents.OnMarketPurchase = null;
		Console.SetOut(output);
	}

	/// <summary>
	/// Every run must be clean: no script error printed.
	/// </summary>
	public void Dispose () {
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.True(Engine.Errors == 0, Output);
	}

	protected string Output { get { return output.ToString(); } }

	/// <summary>
	/// The tutorial off, as a player past it has it saved.
	/// </summary>
	protected static void TutorialDone () {
		PlayerPrefs.SetInt("tutorial", 0);
	}

	protected static void Start (params string[] args) {
		Program.Start(args);
	}

	/// <summary>
	/// Types the commands and returns what they printed.
	/// </summary>
	protected string Type (params string[] commands) {
		int from = output.ToString().Length;
		foreach (string command in commands) {
			Program.Command(command);
		}
		return output.ToString().Substring(from);
	}

	/// <summary>
	/// A mission from its start with the tutorial off, past the first story page (three taps on
	/// level 1), running.
	/// </summary>
	protected void StartMission (string type = "KILL_ZONE", int level = 1) {
		TutorialDone();
		Start("Mission", type, level + string.Empty);
		Type("wait 1.5");
		for (int i = 0; i < 8 && GameObject.Find("DialogPanel"); i++) {
			Type("tap DialogPanel");
		}
		Type("wait 2");
		Assert.True(GameConstants.isGameStarted);
	}

	// Kills n soldiers as they come, as the bullet does.
	protected void Kill (int n) {
		for (int i = 0; n > 0 && i < 60; i++) {
			foreach (GameObject s in GameObject.FindGameObjectsWithTag("EnemySoldier")) {
				EnemySoldier e = s.GetComponent<EnemySoldier>();
				if (n > 0 && !e.isDestroyed) {
					e.Hit(1000);
					n--;
				}
			}
			Type("wait 0.2");
		}
		Assert.Equal(0, n);
	}

	protected static T Find<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Active (string name) {
		return GameObject.Find(name) != null;
	}
}
