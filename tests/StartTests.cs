/*
 * Smoke tests that each entry scene starts without script errors and that failing text commands
 * report why.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {

	[Theory]
	[InlineData("Loader")]
	[InlineData("Mission", "KILL_ZONE", "1")]
	[InlineData("Mission", "SUPPORT_ZONE", "1")]
	[InlineData("Mission", "JOURNEY", "1")]
	public void EachSceneLoadsWithoutScriptErrors (params string[] args) {
		Start(args);
		Type("wait 3");
		// The loader scene hands off to the main menu, while mission starts stay in the mission
		// scene.
		Assert.Equal(args[0] == "Loader" ? "MainMenu" : "Mission", Application.loadedLevelName);
	}

	[Fact]
	public void CommandsThatCannotRunSayWhy () {
		Start();
		Assert.Contains("unknown command: jump", Type("jump"));
		Assert.Contains("no active object named Nothing", Type("tap Nothing"));
		Assert.Contains("cannot run", Type("wait soon"));
	}
}
