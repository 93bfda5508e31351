using UnityEngine;
using System.Collections;

// Mission flow on the Player object: start, clock, kill count, win and loss.
public class GamePlay : MonoBehaviour {
	public GameObject[] TutorialButtons = new GameObject[3];

	PlayerGUI gui;
	int kills, killTarget;
	float tick;
	bool ended;

	// Started, not held by a story page, not over, not yet won or lost.
	public static bool Running () {
		return GameConstants.isGameStarted && !GameConstants.isGamePaused && !GameConstants.isGameOver
			&& GameConstants.MISSION_STATUS == GameConstants.MISSION_STATUS_ENUM.Playing;
	}

	// The saved tutorial is on and at this step.
	public static bool Tutorial (int step) {
		return GameConstants.TUTORIAL_TAG == step && GameConstants.isTutorialEnabled ();
	}

	void Start () {
		gui = GetComponent<PlayerGUI> ();
		if (gui.beginScreen)
			gui.beginScreen.StartMissionButton.TouchDown_Click_Event += NextClickEventListener;
		// The target is counted before any kill, as areas lower their limits per kill.
		GameObject game = GameObject.Find ("Game");
		if (game) {
			foreach (Area a in game.GetComponentsInChildren<Area> (true))
				if (GameConstants.SELECTED_MISSION_TYPE != GameConstants.MISSION_TYPE.SUPPORT_ZONE || a.areaIndex == GameConstants.LEVEL_NO)
					killTarget += a.totalEnemyKillLimit;
		}
		if (Tutorial (7)) {
			GameConstants.TUTORIAL_TAG = 8;
			if (gui.beginScreen)
				gui.beginScreen.gameObject.SetActive (false);
		}
	}

	public void NextClickEventListener (GameObject sender) {
		GameConstants.isGameStarted = true;
		GameConstants.isGamePaused = false;
		if (gui.beginScreen)
			gui.beginScreen.gameObject.SetActive (false);
		gui.Controllers.SetActive (true);
		gui.SetControlsActive (true);
		// The tutorial shows its first hint, and reveals zoom (step 8 drag) and fire (step 11) itself.
		if (Tutorial (8)) {
			TutorialButtons[0].SetActive (true);
			gui.FireButton.SetActive (false);
			gui.ZoomButton.SetActive (false);
		}
	}

	void Update () {
		if (!Running ())
			return;
		// Game time, so the pause dialog's timeScale 0 holds the clock.
		for (tick += Time.deltaTime; tick >= 1; tick--) {
			if (--GameConstants.ss < 0) {
				GameConstants.ss = 59;
				GameConstants.mm--;
			}
		}
		gui.GamePlayTimeText.text = GameConstants.mm.ToString ("00") + "/" + GameConstants.ss.ToString ("00");
		if (GameConstants.mm * 60 + GameConstants.ss <= 0)
			Fail (1);
	}

	public void EnemyOnDestroyCallback () {
		if (GameConstants.isGameOver || GameConstants.MISSION_STATUS != GameConstants.MISSION_STATUS_ENUM.Playing || ++kills < killTarget)
			return;
		GameConstants.MISSION_STATUS = GameConstants.MISSION_STATUS_ENUM.Successfull;
		StartCoroutine (Won ());
	}

	IEnumerator Won () {
		// A frame later Area has asked for the next story page in either of its orders.
		yield return null;
		GameMessageHandler messages = GetComponent<GameMessageHandler> ();
		int level = GameConstants.LEVEL_NO - 1;
		// A page to show completes the mission on its dismissal (GameMessageHandler).
		if (messages && GameConstants.SELECTED_MISSION_TYPE != GameConstants.MISSION_TYPE.SUPPORT_ZONE
			&& level < messages.dialogDescriptionArray.Length && messages.levelSubIndex < messages.dialogDescriptionArray[level].Length)
			yield break;
		yield return StartCoroutine (MissionComplete (1f));
	}

	public void PlayerEscapeCallback () {
		Fail (0);
	}

	// A loss (state 1: time-up, with its banner first); only the first end counts.
	public void Fail (int state) {
		if (GameConstants.isGameOver || GameConstants.MISSION_STATUS != GameConstants.MISSION_STATUS_ENUM.Playing)
			return;
		GameConstants.MISSION_STATUS = GameConstants.MISSION_STATUS_ENUM.Failed;
		GameConstants.isGameOver = true;
		if (state == 1)
			gui.gameoverDialog.ShowLevelFailed (1);
		// The banner punches in, then shrinks away 2 to 2.6 s later.
		StartCoroutine (MissionFailed (state == 1 ? 2.6f : 1f));
	}

	public IEnumerator MissionComplete (float delay) {
		yield return new WaitForSeconds (delay);
		if (End ()) {
			gui.CalculateScoreOnMissionComplete ();
			gui.MissionComplete ();
			GameConstants.LEVEL_NO++;
		}
	}

	public IEnumerator MissionFailed (float delay) {
		yield return new WaitForSeconds (delay);
		if (End ()) {
			gui.CalculateScoreOnMissionFailed ();
			gui.MissionFailed ();
		}
	}

	// Only the first end counts: it stops the areas and takes the controls away.
	bool End () {
		if (ended)
			return false;
		ended = true;
		GameObject.Find ("Game").GetComponent<GameLevelManager> ().StopAreas ();
		gui.SetControlsActive (false);
		return true;
	}
}
