/*
 * Static tables of eight entries each, so a level index runs from 0 to 7. For index 2 the time is
 * 3:00, the objective is the bridge, missionSuccessPrice is 800 and missionFailurePrice is 100.
 * The Support_ values are single figures kept beside the tables.
 */
using UnityEngine;

// The region screen's tables, one entry per kill-zone level (the screen's own script is not in the code).
public class RegionSelectionScript : MonoBehaviour {
	public static int[] GameTimeMinutes = { 3, 3, 3, 3, 3, 3, 3, 3 };
	public static int[] GameTimeSeconds = { 0, 0, 0, 0, 0, 0, 0, 0 };
	public static string[] missionObjectives = {
		"Eliminate the enemies at the base.",
		"Clear the village of enemies.",
		"Take out the guards at the bridge.",
		"Eliminate the enemies at the port.",
		"Clear the enemy camp.",
		"Take out the snipers on the hills.",
		"Eliminate the enemies at the airfield.",
		"Clear the enemy headquarters."
	};
	public static int[] missionSuccessPrice = { 600, 700, 800, 900, 1000, 1100, 1200, 1300 };
	public static int[] missionFailurePrice = { 100, 100, 100, 100, 100, 100, 100, 100 };
	public static float Support_enemyHealth = 100;
	public static float Support_missionSuccessPrice = 500;
	public static float Support_missionFailurePrice = 100;
	public static string TIME_EVENT_STRING = string.Empty;
}
