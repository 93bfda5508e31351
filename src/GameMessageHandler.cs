/*
 * Drives the mission briefing dialog. Its text comes from dialogDescriptionArray, indexed by level
 * (LEVEL_NO - 1), then by stage (levelSubIndex), then by page (messageIndex). Start shows the
 * first page with a scale-in animation, and ShowNextMessage moves to the next stage, pauses the
 * game and reopens the dialog. Each tap on the dialog turns one page until the stage runs out.
 * Closing the dialog tells GameLevelManager to enable or stop areas, then after a delay either
 * resumes play or hands over to GamePlay's complete or failed flow. It also offers a colour fade
 * overlay and seats the player on a chopper path in certain stages.
 */
using UnityEngine;
using System.Collections;

public class GameMessageHandler : MonoBehaviour {
	
	public Transform Dialog;
	
	public TextMesh Dialog_Text;
	
	/// <summary>
	/// Stage within the level's dialog table. ShowNextMessage increments it, and it also selects
	/// which animation the handler plays or stops.
	/// </summary>
	public int levelSubIndex;
	
	/// <summary>
	/// Page within the current stage. It resets to 0 on each new stage and advances with each
	/// dialog tap.
	/// </summary>
	public int messageIndex;
	
	public Camera levelDisplayCamera;
	
	GameAnimationHandler gameAnimationHandler;
	
	Vector3 oldScale;
	
	[HideInInspector]
	public GameObject LevelLoadFadeobj;
		
		/// <summary>
		/// Nested as level, then stage, then page. Level 7 has four stages and each other level has
		/// one. Levels past the table's length get no text, because every lookup first checks
		/// Length &gt; LEVEL_NO - 1.
		/// </summary>
		public string [] [] [] dialogDescriptionArray = new string [] [] [] 
		{
			new string [] [] 
			{
				new string [] {"Jerricho base was one of our important military base\ncaptured by the terrorist forces.","We are seeing enemy activities here and we are deploying you there\n to start the whole operation.","Eliminate every possible threat."},
			},
			new string [] [] 
			{
				new string [] {"Stay Alert & look for possible targets."},
			},
			new string [] [] 
			{
				new string [] {"Hold tight, aim and kill some enemies down and capture your \nposition on that ground."},
			},
			new string [] [] 
			{
				new string [] {"Good work soldier. Now eliminate enemies from the ground\nas we are suspecting heavy enemy movement."},
			},
			new string [] [] 
			{
				new string [] {"Be careful. Look for surprise attacks from high grounds."},
			},
			new string [] [] 
			{
				new string [] {"         You are doing great.\n\nEnemies are on high alert and trying to take you down.\nHit them hard before they target you."},
			},
			new string [] [] 
			{
				new string [] {"Now you have secured this military base. It is a good start.\nWe have confirmation of a ship attack coming from the\n north straight to you. Clear the ship deck.","Best of Luck." },
				new string [] {"Alert.... ! \nBe carefull... You have got Incoming."},
				new string [] {"We are sending you a chopper right now, you have to get on it\nand infiltrate the ship with air support."},
				new string [] {"Woohoo.. \nYou have Successfully secured the Jherico base and its assets."},
			},
			new string [] [] 
			{
				new string [] {"Soldier, You did great work out there.", "We are sending you to secure a cargo ship, carrying\na secret military assets.", 
				"The cargo was hijacked from the pacific and enemy took full\ncontrol of the ship..", "Secure the ship and all its assets..\n\nGood Luck."},
			}
			
		};
	
	void Awake () {
			
		}
	
	// Use this for initialization
	void Start () {
		gameAnimationHandler = transform.GetComponent <GameAnimationHandler> ();
		// The first child of Dialog is the button whose tap turns pages. Its localScale is also
		// what the opening animation grows back to.
		Dialog.GetChild (0).GetComponent <DialogButton> ().TouchDown_Click_Event += DialogClickEventListener;
		// A level without an entry keeps whatever text Dialog_Text already holds.
		if (dialogDescriptionArray.Length > GameConstants.LEVEL_NO - 1) {
			Dialog_Text.text = dialogDescriptionArray [GameConstants.LEVEL_NO - 1] [levelSubIndex] [messageIndex];
		}
		levelDisplayCamera = GameObject.Find ("LevelDisplayCamera").GetComponent <Camera> ();
		levelDisplayCamera.gameObject.SetActive (true);
		Dialog_Text.gameObject.SetActive (false);
		// The text stays hidden for one second, so it appears only after the box has grown.
		StartCoroutine (SetDialogTextActive (true, 1f));
		oldScale = Dialog.GetChild (0).localScale;
		// The box starts nearly flat. y grows to full at once over 0.5 s, while x waits 0.6 s and
		// then grows, so the box opens vertically first and then horizontally.
		Dialog.GetChild (0).localScale = new Vector3 (0.05f, 0.0f, oldScale.z);
		iTween.ScaleTo (Dialog.GetChild (0).gameObject, iTween.Hash ("x", oldScale.x, "time", 0.5f, "delay", 0.6f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (Dialog.GetChild (0).gameObject, iTween.Hash ("y", oldScale.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
		
		if (gameAnimationHandler) {
			// Stage 0's animation plays with the opening briefing.
			gameAnimationHandler.PlayRelevantAnimation (0);
		}
	}
	
	IEnumerator SetDialogTextActive (bool isActive, float time) {
		yield return new WaitForSeconds (time);
		Dialog_Text.gameObject.SetActive (isActive);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Pressing J while an object named ChopperPlayerPosition exists seats the player on the
		// chopper at once. These are the boarding steps from DialogClickEventListener, without the
		// look-limit change.
		if (Input.GetKeyDown (KeyCode.J) && GameObject.Find ("ChopperPlayerPosition")) {
			
			// Gravity is off and the body is kinematic, so the player rides with the new parent
			// instead of falling.
			transform.GetComponent<FPSPlayer>().enableUseGravity = false;
			transform.GetComponent<FPSPlayer>().rigidbody.useGravity = false;
			transform.GetComponent<FPSPlayer>().rigidbody.isKinematic = true;
			transform.parent = GameObject.Find ("ChopperPlayerPosition").transform;
			transform.position = transform.parent.position;
			transform.GetComponent <ItweenMoveTest>().enabled = false;
			
			SWS.splineMove playerHeliSpline = GameObject.Find("Chopper").GetComponent <SWS.splineMove> ();
			playerHeliSpline.SetPath(GameObject.Find ("PlayerHeliWaypoints1").GetComponent <SWS.PathManager> ());
			playerHeliSpline.enabled = true;
 
		}
	}
	
	public bool ShowNextMessage () {
		
		if(GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE)
		{
			return false;
		}
		
		// A new stage always starts at its first page. Example: on level 7 after stage 0,
		// levelSubIndex becomes 1 and the dialog opens on stage 1's first page.
		messageIndex = 0;
		levelSubIndex ++;
		
		if (gameAnimationHandler) {
			// The animation for the new index is requested even when no stage text exists for it.
			gameAnimationHandler.PlayRelevantAnimation (levelSubIndex);
		}
		
		if (dialogDescriptionArray.Length > GameConstants.LEVEL_NO - 1) {
			if (levelSubIndex < dialogDescriptionArray [GameConstants.LEVEL_NO - 1].Length) {
				StartCoroutine (ShowNextMessageEnumerator ());
				return true;
			}
		}
		// False means the level has no further stage, so no dialog opens.
		return false;
	}
	
	public void HideMessage () {
		Dialog.gameObject.SetActive (false);
		
		if (levelDisplayCamera) {
			levelDisplayCamera.gameObject.SetActive (false);
		}
	}
	
	IEnumerator ShowNextMessageEnumerator () {
		// The text is read before the waits, so a stage or page change during them does not alter
		// what is shown.
		string msg = string.Empty;
		
		if (dialogDescriptionArray.Length > GameConstants.LEVEL_NO - 1)
			msg = dialogDescriptionArray [GameConstants.LEVEL_NO - 1] [levelSubIndex] [messageIndex];

		yield return new WaitForSeconds (0.4f);
		
		transform.GetComponent <FPSPlayer>().wasZoomed = false;
		transform.GetComponent <FPSPlayer>().zoomed = false;
		// Zoom is cleared and the game paused 0.4 s after the call. The dialog appears a further 1
		// s later, with the player controls hidden.
		GameConstants.isGamePaused = true;
		
		yield return new WaitForSeconds (1f);
		
		transform.GetComponent <PlayerGUI>().SetControlsActive (false);
		Dialog.gameObject.SetActive (true);
		
		if(levelDisplayCamera)
		{
			levelDisplayCamera.gameObject.SetActive (false);
		}
		
		transform.GetComponent <FPSPlayer>().wasZoomed = false;
		
		// Same flat-then-grow opening as in Start.
		Dialog.GetChild (0).localScale = new Vector3 (0.05f, 0.0f, oldScale.z);
		iTween.ScaleTo (Dialog.GetChild (0).gameObject, iTween.Hash ("x", oldScale.x, "time", 0.5f, "delay", 0.6f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (Dialog.GetChild (0).gameObject, iTween.Hash ("y", oldScale.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
		
		StartCoroutine (SetDialogTextActive (true, 1f));
		// The text is set at once, but its object becomes visible only after 1 s.
		Dialog_Text.text = msg;
	}
	
	public void DialogClickEventListener (GameObject sender) {
		// Each tap moves one page on, and passing the stage's last page closes the dialog.
		// Example: level 8's stage has four pages, so the fourth tap (messageIndex 4 > 3) closes
		// it.
		messageIndex ++;
		if (dialogDescriptionArray.Length > GameConstants.LEVEL_NO - 1 && messageIndex > dialogDescriptionArray [GameConstants.LEVEL_NO - 1] [levelSubIndex].Length - 1) {
			Dialog.gameObject.SetActive (false);
		
			if (levelDisplayCamera) {
				levelDisplayCamera.gameObject.SetActive (false);
			}
			
			// Resuming, or handing over to GamePlay, happens 1.5 s after the dialog disappears.
			StartCoroutine (DismissDialogEvent (1.5f));
			
			// Areas are shown only while the mission is still being played. Otherwise the active
			// ones are stopped.
			if (GameConstants.MISSION_STATUS == GameConstants.MISSION_STATUS_ENUM.Playing) {
				GameObject.Find ("Game").GetComponent <GameLevelManager> ().EnableAreas ();
			} else {
				GameObject.Find ("Game").GetComponent <GameLevelManager> ().StopAreas ();
			}
		
			if (gameAnimationHandler) {
				// The fade and the chopper boarding below run only when the animation handler
				// returns true for this stage.
				if (gameAnimationHandler.StopRelevantAnimation (levelSubIndex, 2)) {
					FadeAndLoadLevel (Color.black, 1.0f, true);
					
					// Level 7 boards the chopper after its third stage (index 2). Level 8 boards
					// right after its opening briefing.
					if (GameConstants.LEVEL_NO == 7 && levelSubIndex == 2) {
						transform.GetComponent<FPSPlayer>().enableUseGravity = false;
						transform.GetComponent<FPSPlayer>().rigidbody.useGravity = false;
						transform.GetComponent<FPSPlayer>().rigidbody.isKinematic = true;
						transform.parent = GameObject.Find ("ChopperPlayerPosition").transform;
						transform.position = transform.parent.position;
						transform.GetComponent <ItweenMoveTest>().enabled = false;
						
						SmoothMouseLook sml = GameObject.FindGameObjectWithTag ("FPSCamera").GetComponent <SmoothMouseLook>();
						// Lowering the first look constraint's minimums to -360 and -100 widens
						// the camera's range while riding.
						sml.constraint[0].minX = -360;
						sml.constraint[0].minY = -100;
						
						SWS.splineMove playerHeliSpline = GameObject.Find("Chopper").GetComponent <SWS.splineMove> ();
						playerHeliSpline.SetPath(GameObject.Find("PlayerHeliWaypoints1").GetComponent <SWS.PathManager> ());
						playerHeliSpline.enabled = true;
					} else if (GameConstants.LEVEL_NO == 8 && levelSubIndex == 0) {
						transform.GetComponent<FPSPlayer>().enableUseGravity = false;
						transform.GetComponent<FPSPlayer>().rigidbody.useGravity = false;
						transform.GetComponent<FPSPlayer>().rigidbody.isKinematic = true;
						transform.parent = GameObject.Find ("ChopperPlayerPosition").transform;
						transform.position = transform.parent.position;
						transform.GetComponent <ItweenMoveTest>().enabled = false;
						SmoothMouseLook sml = GameObject.FindGameObjectWithTag ("FPSCamera").GetComponent <SmoothMouseLook>();
						sml.constraint[0].minX = -360;
						sml.constraint[0].minY = -100;
						SWS.splineMove playerHeliSpline = GameObject.Find("Chopper").GetComponent <SWS.splineMove> ();
						playerHeliSpline.SetPath(GameObject.Find("PlayerHeliWaypoints1").GetComponent <SWS.PathManager> ());
						playerHeliSpline.enabled = true;
					}
				}
			}
		}
		else {
			// Reached when pages remain or when the level has no table entry. The repeated length
			// check keeps the second case from indexing the table.
			if (dialogDescriptionArray.Length > GameConstants.LEVEL_NO - 1 && messageIndex < dialogDescriptionArray [GameConstants.LEVEL_NO - 1] [levelSubIndex].Length)
				Dialog_Text.text = dialogDescriptionArray [GameConstants.LEVEL_NO - 1] [levelSubIndex] [messageIndex];
		}
	}
	 
	IEnumerator DismissDialogEvent (float secs) {
		yield return new WaitForSeconds (secs);
		// Before the game has started, closing the dialog calls GamePlay's NextClickEventListener
		// with no sender. Afterwards, the mission status chooses complete, failed, or resume with
		// controls back on.
		if (!GameConstants.isGameStarted) {
			transform.GetComponent <GamePlay> ().NextClickEventListener (null);	
		} else {
			if (GameConstants.MISSION_STATUS == GameConstants.MISSION_STATUS_ENUM.Successfull) {
				StartCoroutine (transform.GetComponent <GamePlay> ().MissionComplete (1.0f));
			} else if (GameConstants.MISSION_STATUS == GameConstants.MISSION_STATUS_ENUM.Failed) {
				StartCoroutine (transform.GetComponent <GamePlay> ().MissionFailed (1.0f));
			} else {
				transform.GetComponent <PlayerGUI>().SetControlsActive (true);
				GameConstants.isGamePaused = false;	
			}
		}
		// The controller objects are reactivated in every branch, including complete and failed.
		transform.GetComponent <PlayerGUI>().Controllers.gameObject.SetActive (true);
	}
	
	public void FadeAndLoadLevel (Color color, float fadeLength, bool fadeIn) {
		// A 1x1 texture filled with the given colour serves as the overlay image.
		Texture2D tex = new Texture2D (1, 1);
		tex.SetPixel (0, 0, color);
		tex.Apply ();
		// The overlay object is created once and reused for as long as LevelLoadFadeobj still
		// refers to it.
		if (!LevelLoadFadeobj) {
			LevelLoadFadeobj = new GameObject ("AnimationFadeInOutObject");
			LevelLoadFadeobj.layer = 14;
			LevelLoadFadeobj.AddComponent <GUITexture> ();
			LevelLoadFadeobj.transform.position = new Vector3 (0.5f, 0.5f, 1000f);
		}
		LevelLoadFadeobj.guiTexture.texture = tex;
		// The texture is kept across scene loads so the fade can carry into the next scene.
		DontDestroyOnLoad (tex);
		
		if (fadeIn)
			StartCoroutine (DoFadeIn (fadeLength, true));
		else
			StartCoroutine (DoFadeout (fadeLength, true));
		
	}
   
	IEnumerator DoFadeIn (float fadeLength, bool destroyTexture) {
		DontDestroyOnLoad (LevelLoadFadeobj);
		
		Color tempColor = LevelLoadFadeobj.guiTexture.color;
		tempColor.a = 0f;
		LevelLoadFadeobj.guiTexture.color = tempColor;
		
		float time = 0f;
		
		while (time < fadeLength) {
			time += Time.deltaTime;
			// InverseLerp with its ends swapped gives alpha 1 at time 0, falling to 0 at
			// fadeLength. With fadeLength 1, alpha is 0.75 after 0.25 s.
			tempColor.a = Mathf.InverseLerp (fadeLength, 0, time);
			LevelLoadFadeobj.guiTexture.color = tempColor;
			yield return 0;
		}
		
		Destroy (LevelLoadFadeobj);
		
		if (destroyTexture) {
			Destroy (LevelLoadFadeobj.guiTexture.texture);
		}
	}

	IEnumerator DoFadeout (float fadeLength, bool destroyTexture) {
		Color tempColor = LevelLoadFadeobj.guiTexture.color;
		tempColor.a = 0f;
		LevelLoadFadeobj.guiTexture.color = tempColor;
		
		float time = 0f;
		
		while (time < fadeLength) {			
			time  += Time.deltaTime;
			// This fade ignores the colour given to FadeAndLoadLevel and uses a fixed tint. Alpha
			// rises from 0 to 1 over fadeLength, then holds for 1 s before the object is removed.
			tempColor.r = 145f / 255f;
			tempColor.g = 120f / 255f;
			tempColor.b = 100f / 255f;
			tempColor.a = Mathf.InverseLerp (0, fadeLength, time);
			LevelLoadFadeobj.guiTexture.color = tempColor;
			yield return 0;
		}
		yield return new WaitForSeconds(1.0f);
		Destroy (LevelLoadFadeobj);
		if (destroyTexture) {
			Destroy (LevelLoadFadeobj.guiTexture.texture);
		}
	}
}
