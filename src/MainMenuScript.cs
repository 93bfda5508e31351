/*
 * Drives the main menu. Start wires the button events, shows the first tutorial hint, shows a
 * no-internet dialog on the first offline launch, fills the cash and gold labels and, on Android,
 * builds the native exit dialog that Update opens on Escape. The sign-in, achievement and
 * leaderboard buttons go through GooglePlayCenterWrapper and start sign-in when the player is not
 * signed in. A successful sign-in swaps the sign-in button for the achievement button. The store
 * and play buttons pass control to sceneSwitcher, which loads the next GUI in place of the main
 * menu.
 */
using UnityEngine;


public class MainMenuScript : MonoBehaviour
{
    public GameObject NoInternetDialog;
    public DialogButton playButton;
    public DialogButton SignInButton;
    public DialogButton AchievementButton;
    public DialogButton LeaderboardButton;
    public SceneSwitcher sceneSwitcher;
    public TextMesh total_cash;
    public TextMesh total_gold;
    /// <summary>
    /// Found by object name in Start and played by PlayButtonClickListener, so Start must run
    /// before a play click.
    /// </summary>
    private AudioSource buttonSound;
    public GameObject[] TutorialButtons;
    public Transform DisablingColliderObject;

    /*for quiting game on android*/
    AndroidJavaClass exitClass;
    /// <summary>
    /// Assigned only on Android in Start; Update calls it only on Android, so other platforms never
    /// touch it.
    /// </summary>
    AndroidJavaObject exitClassObject;
    
    void OnEnable()
    {
           
        // OnEnable runs before Start on the first activation, so the refresh runs only once
        // sceneSwitcher's totalcash reference is set.
        if (sceneSwitcher.totalcash!=null)
        {
            sceneSwitcher.RefreshCurrency();
        }
    }

    /// <summary>
    /// Restores what Start hid while the dialog was up: the store button comes back and the
    /// collider object that blocked the menu is switched off.
    /// </summary>
    public void NoInternetDialog_DismissButtonClick(GameObject sender)
    {
        NoInternetDialog.SetActive(false);
        sceneSwitcher.StoreButton.SetActive(true);
        DisablingColliderObject.gameObject.SetActive(false);

        NoInternetDialog.gameObject.SetActive(false);

    }
    
    void Start()
    {
        
        SignInButton.TouchDown_Click_Event += SignInButton_OnClickListener;
        AchievementButton.TouchDown_Click_Event += AchievementButton_OnClickListener;
        LeaderboardButton.TouchDown_Click_Event += LeaderboardButton_OnClickListener;

        // The dismiss button must be the first child of NoInternetDialog; GetChild(0) throws if
        // there is no child.
        DialogButton No_Internet_DismissButton = NoInternetDialog.transform.GetChild(0).GetComponent<DialogButton>();

        No_Internet_DismissButton.TouchDown_Click_Event += NoInternetDialog_DismissButtonClick;
        
        // Both hints start hidden, and only the first is shown, when the tutorial is on and
        // TUTORIAL_TAG is 1. It then floats 0.2 units up and back in a ping-pong loop, ignoring
        // time scale so it still moves while the game is paused.
        TutorialButtons[0].SetActive(false);
        TutorialButtons[1].SetActive(false);

        GameConstants.IS_TUTORIAL_ENABLED = GameConstants.isTutorialEnabled();

        if (GameConstants.IS_TUTORIAL_ENABLED && GameConstants.TUTORIAL_TAG == 1)
        {
            TutorialButtons[0].SetActive(true);
            
            iTween.MoveTo(TutorialButtons[0], iTween.Hash(
                                        "y", TutorialButtons[0].transform.position.y + 0.2f,
                                        "speed", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "ignoretimescale", true));
        }


        // isGameLaunchedOnce is set on the first offline showing, so coming back to the menu
        // offline later in the same run skips the dialog.
        if (!GameConstants.isInternetConnected() && !GameConstants.isGameLaunchedOnce)
        {
            NoInternetDialog.SetActive(true);
            sceneSwitcher.StoreButton.SetActive(false);
            DisablingColliderObject.gameObject.SetActive(true);
            GameConstants.isGameLaunchedOnce = true;
        }
        else
        {
            NoInternetDialog.SetActive(false);
            sceneSwitcher.StoreButton.SetActive(true);
            DisablingColliderObject.gameObject.SetActive(false);
        }

        sceneSwitcher.RefreshCurrency();

        sceneSwitcher.StoreButton.TouchDown_Click_Event += StoreButtonClickEventListener;
        playButton.TouchDown_Click_Event += PlayButtonClickListener;
        // Reads PlayerPrefs directly, so a missing key shows 0.
        total_cash.text = PlayerPrefs.GetInt("totalcash") + string.Empty;
        total_gold.text = PlayerPrefs.GetInt("totalgold") + string.Empty;
        buttonSound = GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>();

        /*building exit dialog for android*/
        if (Application.platform == RuntimePlatform.Android)
        {
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");

        }

        // The event is static, so OnDestroy must unsubscribe or a destroyed menu would still be
        // called.
        GooglePlayCenterWrapper.onSignInSucceededEvent += onSignInSucceededEventListener;

    }

    void OnDestroy()
    {
        GooglePlayCenterWrapper.onSignInSucceededEvent -= onSignInSucceededEventListener;
    }

    /// <summary>
    /// Also called directly by the sign-in button when the player is already signed in.
    /// </summary>
    public void onSignInSucceededEventListener()
    {

        sceneSwitcher.PlayButtonClickSound();
        SignInButton.SetActive(false);
        AchievementButton.SetActive(true);
    }

   public  void AchievementButton_OnClickListener(GameObject sender)
    {
        sceneSwitcher.PlayButtonClickSound();
        if (GooglePlayCenterWrapper.isSignedIn())
        {
            GooglePlayCenterWrapper.showAcievements();
            Debug.Log(" Unity *** showAchievements   ");
        }
        else
        {
            GooglePlayCenterWrapper.beginSignIn();
            Debug.Log("Unity ***  Signing In ");
        }
    }

    public void SignInButton_OnClickListener(GameObject sender)
    {
        // On any other platform the sign-in button does nothing, not even the click sound.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {

            sceneSwitcher.PlayButtonClickSound();
            if (!GooglePlayCenterWrapper.isSignedIn())
            {
                GooglePlayCenterWrapper.beginSignIn();
                Debug.Log(" Unity *** Signing in button Clicked   ");
            }
            else {
                onSignInSucceededEventListener();
                Debug.Log(" Unity *** Signed In  ");
            }
        }
    }

    public void LeaderboardButton_OnClickListener(GameObject obj)
    {
        Debug.Log("#Unity   Signing in to Google Play Center ");
        sceneSwitcher.PlayButtonClickSound();
        if (GooglePlayCenterWrapper.isSignedIn())
        {
            GooglePlayCenterWrapper.showLeaderboard(GooglePlayCenterWrapper.leaderboard_kill_board);
            Debug.Log(" Unity *** showLeaderboard   ");
        }
        else
        {
            GooglePlayCenterWrapper.beginSignIn();
            Debug.Log("Unity ***  Signing In ");
        }

    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {

            exitClassObject.Call("ShowExitDialog");
        }

               
    }

    public void StoreButtonClickEventListener(GameObject sender)
    {
        sceneSwitcher.PlayButtonClickSound();
        sceneSwitcher.LoadInAppGUI(sceneSwitcher.GetMainMenuGUI());
        sceneSwitcher.GetInAppGUI().GetComponent<InAppSceneScript>().selectedScene = InAppSceneScript.SceneEnum.MainMenu;
    }

    public void PlayButtonClickListener(GameObject sender)
    {
        buttonSound.Play();
        // With the tutorial on, play does nothing unless the first hint is showing, and then it
        // opens weapon type selection. With the tutorial off, it goes straight to the main weapon
        // selection.
        if (GameConstants.IS_TUTORIAL_ENABLED)
        {
            if (TutorialButtons[0].activeSelf == true)
            {
                sceneSwitcher.LoadWeaponTypeSelectionGUI(sceneSwitcher.GetMainMenuGUI());
                GameConstants.TUTORIAL_TAG = 1;
            }
        }
        else
        {
            sceneSwitcher.LoadWeaponSelectionMainGUI(sceneSwitcher.GetMainMenuGUI());
        }
    }
}
