using UnityEngine;

// Game-wide state shared between the menu and mission scenes.
public static class GameConstants {
	public enum MISSION_TYPE { KILL_ZONE, SUPPORT_ZONE, SEARCH_ATTACK, JOURNEY }
	public enum MISSION_STATUS_ENUM { Playing, Successfull, Failed, RUNNING = Playing }

	public static bool IS_TUTORIAL_ENABLED;
	public static int TUTORIAL_TAG = 1;
	public static bool isGameLaunchedOnce;
	public static int lastLevelIndex;
	public static bool isWeaponCameraMovementEnabled;

	public static MISSION_TYPE SELECTED_MISSION_TYPE = MISSION_TYPE.KILL_ZONE;
	public static int LEVEL_NO = 1;
	public static MISSION_STATUS_ENUM MISSION_STATUS;
	public static bool isGameOver, isGamePaused, isGameStarted;
	public static int mm, ss;
	public static string currentObjectiveText = string.Empty;
	public static int currentObjectiveSuccessCash, currentObjectiveFailureCash;
	public static int TOTAL_CASH, TOTAL_GOLD;
	public const int TOTAL_KILLZONE_MISSIONS = 8;

	// The saved tutorial state; a fresh install starts with it on.
	public static bool isTutorialEnabled () {
		return PlayerPrefs.GetInt("tutorial", 1) == 1;
	}

	public static bool isInternetConnected () {
		return Utils.isInternetConnected();
	}

	// Run flags only: several Start methods call this in any order, so the level's values stay.
	public static void Reset () {
		isGameOver = isGamePaused = isGameStarted = false;
		MISSION_STATUS = MISSION_STATUS_ENUM.Playing;
	}
}
