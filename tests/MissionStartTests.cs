/*
 * Covers a mission from loading to play: values chosen for the level, the story pages and the
 * start button, the clock, the pause dialog, level 7's scripted run and the objective dialog.
 * Missions are started either by Start with scene, type and level arguments, which stops on the
 * begin screen, or by StartMission, which gets into play. Static tables such as
 * RegionSelectionScript.GameTimeSeconds are shared across tests, so any change to them is undone
 * in a finally block.
 */
using UnityEngine;
using Xunit;

public class MissionStartTests : GameTest {

	string Clock () {
		return Find<TextMesh>("TimeText").text;
	}

	[Fact]
	public void LoadingSetsTheLevelsValues () {
		// Index 2 holds level 3's seconds; the finally block puts back 0 so later tests see the
		// usual time.
		RegionSelectionScript.GameTimeSeconds[2] = 7;
		TutorialDone();
		try {
			Start("Mission", "KILL_ZONE", "3");
		} finally {
			RegionSelectionScript.GameTimeSeconds[2] = 0;
		}
		// Level 3 gives 3 minutes, and the patched table gives the 7 seconds.
		Assert.Equal(new[] { 3, 7 }, new[] { GameConstants.mm, GameConstants.ss });
		Assert.False(Active("Area0") || Active("Area1") || Active("PauseDialog") || Active("GameOverDialog") || Active("FireButton"));
		Assert.Equal(RegionSelectionScript.missionObjectives[2], Find<TextMesh>("ObjectiveText").text);
		Assert.Equal(RegionSelectionScript.missionObjectives[2], Find<TextMesh>("BeginObjective").text);
		// KILL_ZONE pays 800 on success and 100 on failure; SUPPORT_ZONE, below, pays 500 and 100.
		Assert.Equal(new[] { 800, 100 }, new[] { GameConstants.currentObjectiveSuccessCash, GameConstants.currentObjectiveFailureCash });
		Assert.True(Find<PlayerGUI>("Player").rateUsDialog);
		Start("Mission", "SUPPORT_ZONE", "3");
		Assert.Equal(new[] { 500, 100 }, new[] { GameConstants.currentObjectiveSuccessCash, GameConstants.currentObjectiveFailureCash });
	}

	[Fact]
	public void StoryPagesThenTheMissionStarts () {
		TutorialDone();
		Start("Mission", "KILL_ZONE", "1");
		// Level 1's first set of story pages.
		string[] pages = Find<GameMessageHandler>("Player").dialogDescriptionArray[0][0];
		// Line breaks are replaced by spaces because the look output shows each page on one line.
		Assert.Contains(pages[0].Replace("\n", " "), Type("wait 1", "look"));
		Assert.Contains(pages[1].Replace("\n", " "), Type("tap DialogPanel", "look"));
		Type("tap DialogPanel", "tap DialogPanel");
		Assert.False(Active("Dialog") || Active("Area1"));
		Assert.True(Active("Area0"));
		// After the last page the game is not started at 1.4 s but is at 1.5 s, and the clock
		// stays empty until then.
		Type("wait 1.4");
		Assert.False(GameConstants.isGameStarted);
		Assert.Equal("", Clock());
		Type("wait 0.1");
		Assert.True(GameConstants.isGameStarted && Active("FireButton"));
	}

	[Fact]
	public void APageTakesEveryTapThenStartMissionButtonStartsIt () {
		TutorialDone();
		Start("Mission", "KILL_ZONE", "1");
		// The button is not yet on any camera, so the tap is refused and the mission stays
		// unstarted.
		Assert.Contains("no camera shows StartMissionButton", Type("tap StartMissionButton"));
		Assert.False(GameConstants.isGameStarted);
		// Each tap turns one page; only after three of them does the button start the mission.
		Type("tap DialogPanel", "tap DialogPanel", "tap DialogPanel", "tap StartMissionButton");
		Assert.True(GameConstants.isGameStarted && !GameConstants.isGamePaused && Active("FireButton"));
		Assert.False(Active("BeginScreen"));
	}

	[Fact]
	public void ClockCountsDownOnlyWhileRunning () {
		StartMission();
		// The two paused seconds do not count, so the clock still shows 03/00.
		Type("tap PauseButton", "wait 2", "tap ResumeButton");
		Assert.Equal("03/00", Clock());
		Type("wait 0.6");
		Assert.Equal("02/59", Clock());
	}

	[Fact]
	public void PauseDialog () {
		PlayerPrefs.SetInt("totalcash", 250);
		GameConstants.lastLevelIndex = 5;
		StartMission("KILL_ZONE", 3);
		Type("tap PauseButton");
		Assert.True(Active("PauseDialog") && !Active("FireButton") && Time.timeScale == 0);
		Assert.Equal("250", Find<TextMesh>("TotalCash").text);
		Type("tap ResumeButton");
		Assert.True(!Active("PauseDialog") && Active("FireButton") && Time.timeScale == 1);
		// Restart from the pause dialog returns to level 3's begin screen with normal time.
		Type("tap PauseButton", "tap RestartButton", "wait 0.1");
		Assert.True(Active("BeginScreen") && Time.timeScale == 1 && GameConstants.LEVEL_NO == 3);
		Assert.False(GameConstants.isGameStarted);
		Type("wait 1.2", "tap DialogPanel", "wait 1.5", "tap PauseButton", "tap HomeButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, GameConstants.lastLevelIndex);
	}

	[Fact]
	public void Level7PagesHoldPlayTheChopperRidesToTheLastAreaThenTheLastPageWins () {
		StartMission("KILL_ZONE", 7);
		string[][] pages = Find<GameMessageHandler>("Player").dialogDescriptionArray[6];
		// Area0 cleared: its page holds play.
		Kill(2);
		Type("wait 1.5");
		string clock = Clock();
		Type("wait 2");
		// The clock did not change over 2 s, so the page pauses the countdown.
		Assert.True(GameConstants.isGamePaused && clock == Clock());
		Assert.Contains(pages[1][0].Replace("\n", " "), Type("look"));
		Assert.False(Active("FireButton"));
		Type("tap DialogPanel", "wait 1.5");
		Assert.True(!GameConstants.isGamePaused && Active("FireButton") && Active("Area1"));
		// Area1 cleared: the chopper page, then the ride to the last area.
		Kill(2);
		Assert.Contains(pages[2][0].Replace("\n", " "), Type("wait 1.5", "look"));
		// Fifteen seconds is long enough for the chopper to reach Waypoint3, where Area2 is
		// activated.
		Type("tap DialogPanel", "wait 15");
		Assert.Equal(GameObject.Find("Waypoint3").transform.position, GameObject.Find("Chopper").transform.position);
		Assert.True(Active("Area2") && !Active("Area1"));
		Kill(2);
		Assert.Contains(pages[3][0].Replace("\n", " "), Type("wait 1.5", "look"));
		// The last page holds the win until it is closed.
		Assert.False(Active("GameOverDialog"));
		Type("tap DialogPanel", "wait 2.5");
		Assert.True(Active("SuccessBg"));
	}

	[Fact]
	public void ObjectiveDialogAndHideMessage () {
		Start("Mission", "KILL_ZONE", "1");
		// The dialog, its cross button and the text object it writes to are built by hand for this
		// test.
		ObjectiveDialog d = new GameObject("Objective").AddComponent<ObjectiveDialog>();
		new GameObject("CrossButton").AddComponent<DialogButton>().transform.parent = d.transform;
		new GameObject("text_objective").AddComponent<TextMesh>();
		// One step so the new objects run their start-up code before SetText.
		Type("wait 0.02");
		d.SetText("Hold the bridge");
		Assert.Equal("Hold the bridge", Find<TextMesh>("text_objective").text);
		d.SetActive(false);
		Assert.False(Active("Objective"));
		Find<GameMessageHandler>("Player").HideMessage();
		Assert.False(Active("Dialog") || Active("LevelDisplayCamera"));
	}
}
