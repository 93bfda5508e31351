/*
 * End-of-mission dialog that shows a success or failure background, plays the matching sound
 * loaded from Resources, and arranges the Home, Restart and Next buttons. On failure, and on
 * success in a search-attack mission at or past TOTAL_KILLZONE_MISSIONS, Next is hidden and
 * Restart moves into Next's place. A failure with state 1 plays a time-up animation, and any other
 * failure state shows the dialog and freezes time.
 */
using UnityEngine;

public class GameOverDialog : BaseDialog {
	public DialogButton HomeButton;
	
	public DialogButton RestartButton;
	
	public DialogButton NextButton;
	
	public TextMesh objectiveCashText;

    public TextMesh headshotCashText;

    public TextMesh otherBonusCashText;

    public TextMesh objectiveTotalMissionCashText;
	
	public GameObject timeupObject;
	
	public GameObject SuccessBg;
	
	public GameObject FailedBg;
	
	/// <summary>
	/// Set by OnEnable and cleared by OnDisable.
	/// </summary>
	bool isEnabled;
	
	AudioClip sound_clip_success;
	AudioClip sound_clip_failed;
	
	void OnEnable () {
		base.OnEnable ();
		AnimateButtons ();
		isEnabled = true;
	}
	
	void OnDisable () {
		base.OnDisable ();
		isEnabled = false;
	}
	void Start () {
		// Both clips load by path from a Resources folder under Sounds.
		sound_clip_success = (AudioClip)Resources.Load("Sounds/Complete",typeof(AudioClip));
		sound_clip_failed = (AudioClip)Resources.Load("Sounds/Fail",typeof(AudioClip));
	}
	
	/// <summary>
	/// Any button may be unassigned, and missing ones are skipped.
	/// </summary>
	public void Disable () {
		if (HomeButton) {
			HomeButton.SetActive(false);
		}
		if (RestartButton) {
			RestartButton.SetActive(false);
		}
		if (NextButton) {
			NextButton.SetActive(false);
		}
	}
	
	public void Enable () {
		if (HomeButton) {
			HomeButton.SetActive(true);
		}
		if (RestartButton) {
			RestartButton.SetActive(true);
		}
		if (NextButton) {
			NextButton.SetActive(true);
		}
	}
	
	public void SetActive (bool isActive) {
		transform.gameObject.SetActive (isActive);
	}
	
	public void ShowLevelSuccess () {
		
		audio.clip = sound_clip_success;
		audio.Play();
		
		FailedBg.SetActive(false);
		SuccessBg.SetActive(true);
		
		transform.gameObject.SetActive (true);
		NextButton.gameObject.SetActive (true);
		RestartButton.ResetButton ();
		
		FailedBg.SetActive (false);
		SuccessBg.SetActive (true);
		// At or past TOTAL_KILLZONE_MISSIONS in search-attack mode, no Next is offered and Restart
		// takes its position.
		if(GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SEARCH_ATTACK &&  GameConstants.LEVEL_NO >= GameConstants.TOTAL_KILLZONE_MISSIONS)
		{
			NextButton.gameObject.SetActive (false);
			RestartButton.transform.position = NextButton.transform.position;
			RestartButton.gameObject.SetActive (true);
		}
	}
	
	public void ShowLevelFailed (int state)
	{
		FailedBg.SetActive(true);
		SuccessBg.SetActive(false);
		
		audio.clip = sound_clip_failed;
		audio.Play();
		
		// State 1 shows the time-up badge: a 1 s punch-scale, then after 2 s it shrinks to zero
		// over 0.6 s. This branch does not activate the dialog itself.
		if (state == 1) {
			timeupObject.SetActive (true);
			
			Vector3 originalScale = timeupObject.transform.localScale;
			
			timeupObject.transform.eulerAngles = Vector3.zero;
			iTween.PunchScale (timeupObject, iTween.Hash ("x", originalScale.x, "y", originalScale.y, "z", 1, "time", 1f));

			iTween.ScaleTo (timeupObject, iTween.Hash ("x", 0, "y", 0, "z", 1, "time", 0.6f, "delay", 2, "easetype", iTween.EaseType.easeInBack));
		} else {
			SetActive (true);
			// A timeScale of 0 halts every time-scaled update while the failure dialog is up.
			Time.timeScale = 0;
		}
		
		NextButton.gameObject.SetActive (false);
		// Restart is moved to Next's slot because Next is hidden on every failure.
		RestartButton.transform.position = NextButton.transform.position;
		RestartButton.gameObject.SetActive (true);
	}

	public void timeoncomplete ()
	{
		transform.gameObject.SetActive (true);

		
	}
	
	void AnimateButtons () {
	}
}
