/*
 * Drives the in-mission HUD and the end-of-mission flow: it loads the mission's objective text and
 * cash rewards, wires the pause, game-over and rate-us dialog buttons to handlers, and toggles
 * tutorial buttons by the tutorial step. Other game code calls DecreaseHealth, the score methods
 * and MissionComplete or MissionFailed as play goes on. Score methods add the mission cash to
 * TOTAL_CASH and save it to PlayerPrefs. The dialogs fill their text from shared GameConstants
 * values. The button handlers reset the time scale and reload or change scenes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class PlayerGUI : MonoBehaviour
{
	public TextMesh ObjectiveMessageText;
	public TextMesh GamePlayTimeText;
	public PauseDialog pauseDialog;
	public GameOverDialog gameoverDialog;
	public RateUsDialog rateUsDialog;
	public DialogButton pauseButton;
	public Transform HealthBar;
		
	TextMesh text_gametime;
	public TextMesh text_headshot;
	
	
	/// <summary>
	/// Cash earned in the current mission, recomputed by the score methods and shown as the
	/// failed-mission total.
	/// </summary>
	public int currentCashValue;
	public int otherBonusCashValue;//Anything which caused the game to earn the points
	public int headshotCashValue;
	
	public GameObject Controllers;
	public BeginScreen beginScreen;

    public Transform MoveRightButton, MoveLeftButton;
    private FPSPlayer player;

    public GameObject FireButton, ZoomButton;
    public GameObject WeaponSwitchButton;
    //Tutorial Attributes
    private bool isTutorialEnabled;

    private GameObject prefab_unscaledTimer;
	[HideInInspector] public AudioSource buttonSoundObject;
	
	[DllImport("__Internal")]
    private static extern void sendMail(string subject);
	
	void Awake() {        
        if (GameObject.FindGameObjectWithTag("Controllers")) {
            Controllers = GameObject.FindGameObjectWithTag("Controllers").gameObject;
        }
        if (GameObject.Find("buttonsoundobject") != null) {
            buttonSoundObject = GameObject.Find("buttonsoundobject").GetComponent<AudioSource>();
        }
        // The UserHealthBar tag must exist, because the result's transform is read without a null
        // check.
        HealthBar = GameObject.FindGameObjectWithTag("UserHealthBar").transform;
    }
	
	// Use this for initialization
	void Start ()
	{
        // Reset runs before the mission values below are read, so fields from a previous run don't
        // leak into this one.
        GameConstants.Reset();
        isTutorialEnabled = GameConstants.isTutorialEnabled();
        prefab_unscaledTimer = GameObject.FindGameObjectWithTag("UnscaledTimer");

        if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.KILL_ZONE){
            // LEVEL_NO counts from 1, so level 1 reads index 0 of each mission array.
            GameConstants.currentObjectiveText = RegionSelectionScript.missionObjectives[GameConstants.LEVEL_NO-1];           
            GameConstants.currentObjectiveSuccessCash = RegionSelectionScript.missionSuccessPrice[GameConstants.LEVEL_NO - 1];
            GameConstants.currentObjectiveFailureCash = RegionSelectionScript.missionFailurePrice[GameConstants.LEVEL_NO - 1];           
        }
        else if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
        {
            GameConstants.currentObjectiveSuccessCash = (int)RegionSelectionScript.Support_missionSuccessPrice;
            GameConstants.currentObjectiveFailureCash = (int)RegionSelectionScript.Support_missionFailurePrice;

            if (Application.platform == RuntimePlatform.Android)
                FlurryAgent.Instance.logEvent("Classic Mode Played: " + GameConstants.LEVEL_NO);
        }

		// For support missions no objective text is set here, so whatever currentObjectiveText
		// holds after Reset is shown.
		SetCurrentObjectiveText(GameConstants.currentObjectiveText);
		text_headshot = GameObject.Find("HeadshotText").GetComponent<TextMesh>();
		text_headshot.gameObject.SetActive(false);
		
		rateUsDialog = ((GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/RateUsDialogPrefab",typeof(GameObject)))).GetComponent<RateUsDialog>();
        rateUsDialog.RateUsButton.TouchDown_Click_Event += RateUsButtonClickEvent;
        rateUsDialog.RateLaterButton.TouchDown_Click_Event += RateLaterButtonClickEvent;

        // The pause and game-over dialogs share the Home and Restart handlers, so both dialogs
        // leave the scene the same way.
        pauseButton.TouchDown_Click_Event += PauseButtonClickEvent;

        pauseDialog.ResumeButton.TouchDown_Click_Event += ResumeButtonClickEvent;
        pauseDialog.HomeButton.TouchDown_Click_Event += HomeButtonClickEvent;
        pauseDialog.RestartButton.TouchDown_Click_Event += RestartButtonClickEvent;

        gameoverDialog.NextButton.TouchDown_Click_Event += NextButtonClickEvent;
        gameoverDialog.HomeButton.TouchDown_Click_Event += HomeButtonClickEvent;
        gameoverDialog.RestartButton.TouchDown_Click_Event += RestartButtonClickEvent;

		GameConstants.TOTAL_CASH = PlayerPrefs.GetInt("totalcash", 0);
		GameConstants.TOTAL_GOLD = PlayerPrefs.GetInt("totalgold", 0);


        player = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
		
		currentCashValue = 0;
		otherBonusCashValue = 0;
		headshotCashValue = 0;
		 
		// Cash counters start at zero each mission, and the dialogs and controls stay hidden until
		// play begins.
		gameoverDialog.SetActive(false);
		pauseDialog.SetActive(false);
		// Only the Controllers object itself is hidden here, while SetControlsActive toggles its
		// direct children, so the two switches are independent.
		Controllers.gameObject.SetActive(false);

        if (isTutorialEnabled && GameConstants.TUTORIAL_TAG == 7)
        {
			beginScreen.gameObject.SetActive(false);
        }
	}
	
	/// <summary>
	/// Shrinks the first child's x scale by LifebarOffset, clamped to 0..1, e.g. 0.8 with offset
	/// 0.3 gives 0.5, and 0.2 with offset 0.5 gives 0.
	/// </summary>
	public void DecreaseHealth(float LifebarOffset)
	{				
		if(HealthBar)
		{		
			HealthBar.transform.GetChild(0).transform.localScale = new Vector3(Mathf.Clamp01((HealthBar.transform.GetChild(0).transform.localScale.x) - LifebarOffset),
				HealthBar.transform.GetChild(0).transform.localScale.y,
				HealthBar.transform.GetChild(0).transform.localScale.z);							
		}
	}
	
	public void SetControlsActive(bool isActive)
	{
		for (int c = 0; c < Controllers.transform.childCount; c++) {						
					Controllers.transform.GetChild(c).gameObject.SetActive(isActive);	
		}		
	}
	
	
	/// <summary>
	/// At tutorial step 8 it swaps the first hint for the second and reveals the zoom button.
	/// </summary>
	public void TouchDragTutorialComplete()
	{
		if(GameConstants.TUTORIAL_TAG == 8)
		{
            transform.GetComponent<GamePlay>().TutorialButtons[0].SetActive(false);
            transform.GetComponent<GamePlay>().TutorialButtons[1].SetActive(true);
            ZoomButton.SetActive(true);
        }	
	}
	
	
	/// <summary>
	/// Step 9 moves on to step 10, disables the zoom collider and hides hint 1. Steps 11 and 12
	/// both show the fire button, and hint 2 is shown at step 11 and hidden at step 12.
	/// </summary>
	public void ButtonClickEventsForTutorial()
	{
		if(GameConstants.TUTORIAL_TAG == 9)
        {
			GameConstants.TUTORIAL_TAG = 10;
			ZoomButton.GetComponent<BoxCollider>().enabled = false;
            transform.GetComponent<GamePlay>().TutorialButtons[1].SetActive(false);
		}
		else if (GameConstants.TUTORIAL_TAG == 11) {
			FireButton.gameObject.SetActive(true);
            transform.GetComponent<GamePlay>().TutorialButtons[2].SetActive(true);
        }
		else if (GameConstants.TUTORIAL_TAG == 12) {
			FireButton.gameObject.SetActive(true);
            transform.GetComponent<GamePlay>().TutorialButtons[2].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
            if (GameConstants.isGameOver || GameConstants.isTutorialEnabled() || GameConstants.isGameStarted == false)
                return;
        }
	}
	
	public void SaveCurrency() {        
        PlayerPrefs.SetInt("totalcash", GameConstants.TOTAL_CASH);
        PlayerPrefs.SetInt("totalgold", GameConstants.TOTAL_GOLD);
        PlayerPrefs.Save();
	}
    public void CalculateScoreOnMissionComplete() {
        // Success pay is objective cash plus both bonuses, e.g. 500 + 100 headshot + 50 other =
        // 650, added to TOTAL_CASH and saved at once.
        currentCashValue = (GameConstants.currentObjectiveSuccessCash) + headshotCashValue + otherBonusCashValue;
        GameConstants.TOTAL_CASH += (currentCashValue);
		SaveCurrency();
    }
	
	public void MissionComplete()
	{
        // From level 4 on, a completed or failed non-support mission sets the show_offer flag.
        if (GameConstants.LEVEL_NO >= 4)
            PlayerPrefs.SetInt("show_offer", 1);

		GameConstants.isGameOver = true;

        if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
        {
            gameoverDialog.RestartButton.gameObject.SetActive(false);
        }

        gameoverDialog.ShowLevelSuccess();
        gameoverDialog.objectiveCashText.text = GameConstants.currentObjectiveSuccessCash + string.Empty;
        gameoverDialog.otherBonusCashText.text = otherBonusCashValue + string.Empty;
        // The headshot slot shows the play-time text, with slashes turned into colons.
        gameoverDialog.headshotCashText.text = GamePlayTimeText.text.Replace("/",":").Trim();
        gameoverDialog.objectiveTotalMissionCashText.text = (GameConstants.currentObjectiveSuccessCash
                                                          + otherBonusCashValue + headshotCashValue) + string.Empty;
		AnimateScoreText();


        // At the last tutorial step only the Next button stays, so the tutorial can only move
        // forward.
        if (isTutorialEnabled && GameConstants.TUTORIAL_TAG == 12)
        {
			gameoverDialog.RestartButton.gameObject.SetActive(false);
			gameoverDialog.HomeButton.gameObject.SetActive(false);
            transform.GetComponent<GamePlay>().TutorialButtons[0].SetActive(false);
            transform.GetComponent<GamePlay>().TutorialButtons[1].SetActive(false);
            transform.GetComponent<GamePlay>().TutorialButtons[2].SetActive(false);
        }
		
		
		// The rateus key of -1 means the player has rated, so the prompt is never shown again.
		// Otherwise it counts 0→1→2→3 over three successes, and on the fourth it shows the dialog
		// and resets to 0.
		if(PlayerPrefs.GetInt("rateus",0) != -1) 
   		{
			if(PlayerPrefs.GetInt("rateus",0) < 3)
			{
				PlayerPrefs.SetInt("rateus",(PlayerPrefs.GetInt("rateus") + 1));
			}
			else if(PlayerPrefs.GetInt("rateus") >= 3)
			{
				rateUsDialog.SetActive(true);
				PlayerPrefs.SetInt("rateus",0);
			}		
			PlayerPrefs.Save();
		}

        AdsManager.ShowChartboostInterstitial();
    }
	
    public void CalculateScoreOnMissionFailed() {
        Debug.Log(GameConstants.currentObjectiveFailureCash + "    " + headshotCashValue + "     " + GameConstants.TOTAL_CASH);
        // Failure pay leaves out otherBonusCashValue, e.g. 100 failure cash + 40 headshot = 140.
        currentCashValue = (GameConstants.currentObjectiveFailureCash) + headshotCashValue;
        GameConstants.TOTAL_CASH += (currentCashValue);
		SaveCurrency();
    }
	public void MissionFailed()
	{                
        if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
        {
            PlayerPrefs.SetInt("3_support_mission_in_a_row", 0);
            PlayerPrefs.Save();
        }
        else if (GameConstants.LEVEL_NO >= 4)
            PlayerPrefs.SetInt("show_offer", 1);

        gameoverDialog.objectiveCashText.text = GameConstants.currentObjectiveFailureCash + string.Empty;
        gameoverDialog.otherBonusCashText.text = otherBonusCashValue + string.Empty;
        gameoverDialog.headshotCashText.text = GamePlayTimeText.text.Replace("/",":").Trim();
        // The total shown is currentCashValue, so CalculateScoreOnMissionFailed must run first. If
        // it doesn't, the value set on success or the 0 from Start is shown.
        gameoverDialog.objectiveTotalMissionCashText.text = currentCashValue + string.Empty;
		gameoverDialog.ShowLevelFailed(0);
		AnimateScoreText();

        AdsManager.ShowChartboostInterstitial();
    }

    public void AnimateScoreText() {
        // ignoretimescale lets this half-scale pulse run even while Time.timeScale is 0.
        iTween.ScaleTo(gameoverDialog.objectiveTotalMissionCashText.gameObject, iTween.Hash("scale", gameoverDialog.objectiveTotalMissionCashText.transform.localScale * 0.5f, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.easeInExpo));
    }

    public void SendFeedbackMail()
    {
        AndroidJavaClass mailPlugin = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
        AndroidJavaObject mailObj = mailPlugin.CallStatic<AndroidJavaObject>("instance");                      
        mailObj.Call("sendEmail", AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, "feedback@gamestudio.example");
    }

    public void RateUsButtonClickEvent(GameObject sender)
    {
        buttonSoundObject.Play();
		AdsManager.RateUs();
        // Storing -1 stops MissionComplete from offering the prompt again.
        PlayerPrefs.SetInt("rateus",-1);
        PlayerPrefs.Save();
		rateUsDialog.SetActive(false);
    }
    public void RateLaterButtonClickEvent(GameObject sender)
    {
        buttonSoundObject.Play();
		rateUsDialog.SetActive(false);
    }
    public void PauseButtonClickEvent(GameObject sender)
    {
        buttonSoundObject.Play();
        SetControlsActive(false);
        pauseDialog.gameObject.SetActive(true);
        // A time scale of 0 freezes time-scaled gameplay until Resume, Home, Restart or Next sets
        // it back to 1.
        Time.timeScale = 0;
    }
    public void ResumeButtonClickEvent(GameObject sender)
    {
        buttonSoundObject.Play();
        Time.timeScale = 1.0f;
        SetControlsActive(true);
        pauseDialog.gameObject.SetActive(false);
    }
    public void HomeButtonClickEvent(GameObject sender)
    {
        buttonSoundObject.Play();
        // Reset and timeScale 1 are needed because static GameConstants and the time scale outlive
        // the scene load.
        GameConstants.Reset();
        GameConstants.lastLevelIndex = 0;
        Time.timeScale = 1.0f;

        if (RegionSelectionScript.TIME_EVENT_STRING != string.Empty)
        {
           
        }

        Application.LoadLevel("MainMenu");
    }
    public void RestartButtonClickEvent(GameObject sender)
    {
        Time.timeScale = 1.0f;
        buttonSoundObject.Play();
		// After a success LEVEL_NO is stepped back by one before the same scene is reloaded.
		if(GameConstants.MISSION_STATUS == GameConstants.MISSION_STATUS_ENUM.Successfull)
			GameConstants.LEVEL_NO--;

        if (RegionSelectionScript.TIME_EVENT_STRING != string.Empty)
        {
           if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.KILL_ZONE)
               FlurryAgent.Instance.logEvent("KillZone_Restarted_Level " + GameConstants.LEVEL_NO);
           else if (GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
               FlurryAgent.Instance.logEvent("SupportZone_Restarted_Level " + GameConstants.LEVEL_NO);
        }

        // Reloading the active scene index restarts this mission with a fresh Start.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void NextButtonClickEvent(GameObject sender)
    {
        if (RegionSelectionScript.TIME_EVENT_STRING != string.Empty)
        {
        }
        buttonSoundObject.Play();
        Time.timeScale = 1.0f;
        // lastLevelIndex tells MainMenu where to return. A finished tutorial goes to 1 and sets
        // tutorial step 2, and other missions go to 5.
        if (isTutorialEnabled)
        {
            GameConstants.lastLevelIndex = 1;
            GameConstants.TUTORIAL_TAG = 2;
        }
        else
        {
            GameConstants.lastLevelIndex = 5;
        }
        
        Application.LoadLevel("MainMenu");
    }

    public void SetCurrentObjectiveText(string text_)
    {
        ObjectiveMessageText.text = text_;
    }

    /// <summary>
    /// Needs Start to have found the UnscaledTimer-tagged object first. It clones that object under
    /// this transform and returns its UnscaledTimer with the given duration set.
    /// </summary>
    UnscaledTimer CreateUnscaledTimer(float delay_)
    {
        GameObject newUnscaledTimer = (GameObject)Instantiate(prefab_unscaledTimer, Vector3.zero, Quaternion.identity);
        newUnscaledTimer.transform.parent = transform;
        var comp = (UnscaledTimer)newUnscaledTimer.GetComponent("UnscaledTimer");
        comp.SetTimeDuration(delay_);
        return comp;
    }

}
