/*
 * Collects every object tagged Area at start, hides them all, and then shows areas one index at a
 * time as the mission progresses. It also copies the mission's time limit from
 * RegionSelectionScript into GameConstants by level number, and caches the GamePlay, PlayerGUI and
 * GameMessageHandler components on the Player-tagged object. GameMessageHandler calls EnableAreas
 * or StopAreas when its dialog closes. EnableNextArea advances the shown index, hiding the current
 * area first if asked.
 */
using UnityEngine;

public class GameLevelManager : MonoBehaviour {

	
	private int[] Levels;
	
	[HideInInspector]
	public GamePlay GamePlayComponent;
	
	[HideInInspector]
	public PlayerGUI PlayerGUIComponent;
	
	SmoothMouseLook FPSCameraMouseComponent;
	
	Area []areas;
	/// <summary>
	/// Index of the area currently shown. It starts at the int default 0 and changes only in
	/// EnableNextArea, or is set to LEVEL_NO in support-zone missions.
	/// </summary>
	int enabledAreaIndex;
	
	[HideInInspector]
	public GameMessageHandler gameMessageHandler;
	
	// Use this for initialization
	void  Start ()
	{
		// GameConstants is reset before any of its fields are read or set here.
		GameConstants.Reset();		
		GamePlayComponent = GameObject.FindGameObjectWithTag ("Player").GetComponent <GamePlay> ();
		PlayerGUIComponent = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerGUI>();
		gameMessageHandler = GameObject.FindGameObjectWithTag ("Player").GetComponent <GameMessageHandler>();
		FPSCameraMouseComponent = GameObject.FindGameObjectWithTag ("FPSCamera").GetComponent <SmoothMouseLook>();

		// LEVEL_NO is 1-based, so level 1 reads element 0 of both the minute and the second
		// tables.
		GameConstants.mm = RegionSelectionScript.GameTimeMinutes[GameConstants.LEVEL_NO - 1];
		GameConstants.ss = RegionSelectionScript.GameTimeSeconds[GameConstants.LEVEL_NO - 1];
		
		GameObject []AreaGameObjects = GameObject.FindGameObjectsWithTag ("Area");
		
		areas = new Area[AreaGameObjects.Length];
		
		for (int i = 0; i < AreaGameObjects.Length; i++) {
			areas [i] = AreaGameObjects [i].GetComponent <Area> ();
			// Every area starts hidden, and none shows until EnableAreas runs.
			areas [i].gameObject.SetActive (false);
		}
		
	}
	
	public void EnableAreas () {
		// areas stays null until Start has run, so an earlier call does nothing.
		if(areas == null)
			return;
		if ((GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)) {
			// Support-zone missions show the area whose areaIndex equals the level number (level 3
			// shows area 3) instead of the stepped index.
			enabledAreaIndex = GameConstants.LEVEL_NO;
		}
		for (int i = 0; i < areas.Length; i++) {
			if (areas [i].areaIndex == enabledAreaIndex)
				{
				areas [i].gameObject.SetActive (true);
				}
				
			else
				areas [i].gameObject.SetActive (false);
		}
		
	}
	
	
	
	public void EnableNextArea (bool disablePreviousArea) {
		// Support-zone missions keep one fixed area, so no stepping happens.
		if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE) {
			return;
		}
		for (int i = 0; i < areas.Length; i++) {
			if (areas [i].areaIndex == enabledAreaIndex && disablePreviousArea)
				areas [i].gameObject.SetActive (false);
		}
		
		// Example: with area 2 shown and disablePreviousArea true, area 2 is hidden and each area
		// with index 3 is shown. With false, both stay visible.
		enabledAreaIndex ++;
		
		for (int i = 0; i < areas.Length; i++) {
			if (areas [i].areaIndex == enabledAreaIndex) {
				areas [i].gameObject.SetActive (true);
			}
		}
	}
	
	void  Update ()
	{
		// Looks up the GamePlay reference again on every frame in which it is null.
		if (GamePlayComponent == null) {
			GamePlayComponent = GameObject.FindGameObjectWithTag ("Player").GetComponent <GamePlay> ();
		}
	}
	
	public void StopAreas()
	{
		// Searches by tag again instead of using areas. FindGameObjectsWithTag skips inactive
		// objects, so only areas currently shown are stopped.
		GameObject []AreaGameObjects = GameObject.FindGameObjectsWithTag ("Area");
		
		for (int i = 0; i < AreaGameObjects.Length; i++) {
			AreaGameObjects [i].GetComponent <Area> ().Stop ();
		}
	}

	public void EnemyEscapeCallback ()
	{
		GamePlayComponent.PlayerEscapeCallback ();
	}
}
