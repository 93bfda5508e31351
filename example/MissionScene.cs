using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene 2: a mission. The player stands at the origin looking along +z with the FPS camera at its
/// head; the areas of soldiers lie ahead; the HUD, the story dialog and the game's dialogs stand
/// before their own camera, far above the ground (1000 up, 10 ahead), as a screen overlay.
/// </summary>
public static class MissionScene {

	public static void Build () {
		Add<Timer>("Timer", null, 0, 0, 0).gameObject.tag = "Timer";
		Add<UnscaledTimer>("UnscaledTimer", null, 0, 0, 0).gameObject.tag = "UnscaledTimer";
		Sound("buttonsoundobject", null);
		Sound("bullethitsound", null);
		Sound("bulletfleshhitsound", null);
		Make("!FleshSlowImpact", null, 0, -100, 0);
		Resources.Register("Sounds/Complete", new AudioClip { name = "Complete" });
		Resources.Register("Sounds/Fail", new AudioClip { name = "Fail" });
		Resources.Register("Prefabs/RateUsDialogPrefab", RateUsPrefab());

		// The HUD overlay, seen by the HUD camera, which is tried first for taps.
		Camera hudCamera = Camera("HudCamera", new Vector3(0, 1000, 0), 2);
		Transform hud = Make("HUD", null, 0, 1000, 10).transform;
		// Dialogs are built before the player, so that their Start runs before the HUD hides them;
		// the pause and game-over dialogs stand before the story dialog, the rate-us dialog before all.
		GameOverDialog gameover = GameOver(hud);
		PauseDialog pause = Add<PauseDialog>("PauseDialog", hud, 0, 0, -3);
		Totals(pause, pause.transform);
		pause.ResumeButton = Button("ResumeButton", pause.transform, 0, 1);
		pause.HomeButton = Button("HomeButton", pause.transform, 0, 0);
		pause.RestartButton = Button("RestartButton", pause.transform, 0, -1);
		GameObject controllers = Make("Controllers", hud, 0, 0, 0);
		controllers.tag = "Controllers";
		// Where TouchScriptNavy's fire and zoom areas lie on the 960 x 640 screen.
		GameObject fire = Tappable<BoxCollider>("FireButton", controllers.transform, 7.04f, -2.89f, 2, 1.5f).gameObject;
		GameObject zoom = Tappable<BoxCollider>("ZoomButton", controllers.transform, 7.76f, -4.87f, 1.2f, 1.2f).gameObject;
		DialogButton pauseButton = Button("PauseButton", controllers.transform, -7.5f, 4.5f);
		GameObject health = Make("HealthBar", hud, -4, 5, 0);
		health.tag = "UserHealthBar";
		Make("HealthFill", health.transform, 0, 0, 0);
		Text("HeadshotText", hud, 0, 2, string.Empty);
		Text("HeadshotBanner", Make("HeadshotTextObject", hud, 0, 3, 0).transform, 0, 0, "Headshot").gameObject.SetActive(false);
		JoyStick stick = Add<JoyStick>("JoyStick", hud, -7, -4, 0);
		stick.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
		stick.cameraObject = hudCamera.gameObject;
		GameObject[] hints = {
			Text("TutorialHint1", hud, 0, -1, "Drag to look around").gameObject,
			Text("TutorialHint2", hud, 5, -4.9f, "Tap the scope to zoom").gameObject,
			Text("TutorialHint3", hud, 5, -2.9f, "Tap to fire").gameObject
		};
		foreach (GameObject hint in hints) {
			hint.SetActive(false);
		}
		GUITexture crosshair = Add<GUITexture>("Crosshair", hud, 0, 0, 0);
		crosshair.pixelInset = new Rect(0, 0, 64, 64);
		crosshair.gameObject.AddComponent<MultiresolutionObject>();

		// The story dialog: child 0 is the panel a tap turns; it covers the screen, so a tap while a page is up reaches only the page.
		Transform dialog = Make("Dialog", hud, 0, 0, -2).transform;
		Tappable<DialogButton>("DialogPanel", dialog, 0, 0, 18, 12);
		TextMesh dialogText = Text("DialogText", dialog, 0, 0, string.Empty);
		dialogText.transform.localPosition = new Vector3(0, 0, -0.1f);
		Camera("LevelDisplayCamera", new Vector3(0, 500, 0), -1);

		Game();
		Chopper();

		// The player, with the FPS camera at its head.
		GameObject player = Make("Player", null, 0, 0, 0);
		player.tag = "Player";
		player.layer = 11;
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		GameObject look = Make("FPSCamera", player.transform, 0, 1.6f, 0);
		look.tag = "FPSCamera";
		look.AddComponent<SmoothMouseLook>();
		look.AddComponent<TouchScriptNavy>();
		Add<Camera>("MainCamera", look.transform, 0, 0, 0).gameObject.tag = "MainCamera";
		Add<HudCameraPositioning>("HudCameraRig", null, 0, 0, 0).player = player;

		PlayerGUI gui = player.AddComponent<PlayerGUI>();
		gui.ObjectiveMessageText = Text("ObjectiveText", hud, 0, 5, string.Empty);
		gui.GamePlayTimeText = Text("TimeText", hud, 4, 5, string.Empty);
		gui.pauseDialog = pause;
		gui.gameoverDialog = gameover;
		gui.pauseButton = pauseButton;
		gui.FireButton = fire;
		gui.ZoomButton = zoom;
		player.AddComponent<GamePlay>().TutorialButtons = hints;
		GameMessageHandler messages = player.AddComponent<GameMessageHandler>();
		messages.Dialog = dialog;
		messages.Dialog_Text = dialogText;
		player.AddComponent<InputControl>().hudCamera = hudCamera;
		player.AddComponent<FPSPlayer>().bulletPrefab = BulletPrefab();
		player.AddComponent<GameAnimationHandler>().animationObjects = new AnimationObject[] { CutScene() };
		Paths(player.AddComponent<ItweenMoveTest>());

		BeginScreen begin = Add<BeginScreen>("BeginScreen", hud, 0, 0, -0.5f);
		begin.objective = Text("BeginObjective", begin.transform, 0, 3.5f, string.Empty);
		begin.StartMissionButton = Button("StartMissionButton", begin.transform, 0, -4);
		begin.Controls = Make("BeginControls", begin.transform, 0, 0, 0);
		begin.TextObjects = Make("BeginTexts", begin.transform, 0, 0, 0);
		gui.beginScreen = begin;
	}

	static void Totals (BaseDialog dialog, Transform parent) {
		Transform totals = Make("Totals", parent, 0, 2.5f, 0).transform;
		dialog.total_cash = Text("TotalCash", totals, -2, 0, string.Empty);
		dialog.total_gold = Text("TotalGold", totals, 2, 0, string.Empty);
	}

	static GameOverDialog GameOver (Transform hud) {
		GameOverDialog d = Add<GameOverDialog>("GameOverDialog", hud, 0, 0, -3);
		d.gameObject.AddComponent<AudioSource>();
		Totals(d, d.transform);
		d.HomeButton = Button("HomeButton", d.transform, -3, -3);
		d.RestartButton = Button("RestartButton", d.transform, 0, -3);
		d.NextButton = Button("NextButton", d.transform, 3, -3);
		d.objectiveCashText = Text("ObjectiveCash", d.transform, 2, 1, string.Empty);
		d.headshotCashText = Text("PlayTime", d.transform, 2, 0.5f, string.Empty);
		d.otherBonusCashText = Text("OtherBonusCash", d.transform, 2, 0, string.Empty);
		d.objectiveTotalMissionCashText = Text("TotalMissionCash", d.transform, 2, -1, string.Empty);
		d.SuccessBg = Text("SuccessBg", d.transform, 0, 1.8f, "Mission complete").gameObject;
		d.FailedBg = Text("FailedBg", d.transform, 0, 1.8f, "Mission failed").gameObject;
		d.timeupObject = Text("TimeUpBanner", hud, 0, 0, "Time up").gameObject;
		d.timeupObject.SetActive(false);
		return d;
	}

	static GameObject RateUsPrefab () {
		RateUsDialog d = Add<RateUsDialog>("RateUsDialog", null, 0, 1000, 6);
		d.gameObject.SetActive(false);
		d.RateUsButton = Button("RateNowButton", d.transform, -1.5f, -1);
		d.RateLaterButton = Button("RateLaterButton", d.transform, 1.5f, -1);
		d.Background = Make("Bg", d.transform, 0, 0, 0.1f);
		return d.gameObject;
	}

	/// <summary>
	/// "Game" with an area a stage: index 0, whose soldiers stand and walk in turn, with a sniper;
	/// index 1, whose soldiers run and fire, then run out (in a support-zone level its index is the
	/// level's, the area that level plays, and it lies beside the ride, the support path's or at
	/// level 8 the chopper's, within the look limits); and at level 7 index 2, after the chopper ride.
	/// </summary>
	static void Game () {
		Transform game = Add<GameLevelManager>("Game", null, 0, 0, 0).transform;
		Area first = MakeArea("Area0", game, 0, 0, 40);
		first.enemyDefaultState = EnemySoldier.EnemyState.StandIdle;
		first.prefab_soldier.GetComponent<StatePreset>().NormalState = new[] { EnemySoldier.EnemyState.StandIdle, EnemySoldier.EnemyState.WalkIdle };
		first.prefab_soldier.GetComponent<StatePreset>().NormalStateTime = new[] { 5f, 10f };
		Sniper(first);
		bool support = GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE;
		int index = support ? GameConstants.LEVEL_NO : 1;
		Area second = MakeArea("Area" + index, game, index, support ? 40 : 6, support ? 10 : 40);
		second.areaIsOnAlert = true;
		second.prefab_soldier.GetComponent<StatePreset>().State = new[] { EnemySoldier.EnemyState.RunAndFire, EnemySoldier.EnemyState.RunOut };
		second.prefab_soldier.GetComponent<StatePreset>().StateTime = new[] { 10f, 10f };
		// Ahead of the ride's end (30, 20, 40, heading along the last waypoints), its soldiers walking; the first comes as the ride ends.
		if (!support && GameConstants.LEVEL_NO == 7) {
			MakeArea("Area2", game, 2, 60, 60).EnemySoldierCreationStartTimeDelay = 16;
		}
	}

	/// <summary>
	/// A sniper placed in the area on high ground, where its firing spots are moved: alerted from
	/// the start, he stays and fires at the player, beside the area's own soldiers.
	/// </summary>
	static void Sniper (Area area) {
		Vector3 high = new Vector3(-12, 6, 10);
		area.MaxSoldierPerArea++;
		Transform firing = area.Spots.GetChild(2);
		for (int i = 0; i < firing.childCount; i++) {
			firing.GetChild(i).localPosition = high;
		}
		GameObject s = Soldier(area.Enemies);
		s.name = "Sniper";
		s.transform.localPosition = high;
		s.GetComponent<EnemySoldier>().soldierType = EnemySoldierType.SNIPER;
		s.GetComponent<EnemySoldier>().isAlerted = true;
		s.GetComponent<StatePreset>().StateTime = new[] { 600f };
		s.SetActive(true);
	}

	static Area MakeArea (string name, Transform game, int index, float x, float z) {
		Area area = Add<Area>(name, game, x, 0, z);
		area.gameObject.tag = "Area";
		area.areaIndex = index;
		area.enemyLimitType = Area.EnemyLimit.LimitToTotalKillTarget;
		area.totalEnemyKillLimit = 2;
		area.MaxSoldierPerArea = 1;
		area.EnemySoldierCreationStartTimeDelay = 1;
		area.MinEnemyCreationTimeDelay = 2;
		area.MaxEnemyCreationTimeDelay = 3;
		area.Spots = Make("Spots", area.transform, 0, 0, 0).transform;
		string[] groups = { "CreationSpots", "WalkingSpots", "FiringSpots", "HidingSpots", "RunoutSpots" };
		float[] offsets = { 0, 3, 0, 6, 20 };
		for (int g = 0; g < groups.Length; g++) {
			Transform group = Make(groups[g], area.Spots, 0, 0, 0).transform;
			Make(groups[g] + "A", group, offsets[g], 0, 0);
			if (g > 0) {
				Make(groups[g] + "B", group, -offsets[g], 0, 0);
			}
		}
		area.Enemies = Make("Enemies", area.transform, 0, 0, 0).transform;
		area.prefab_soldier = Soldier(area.transform).transform;
		return area;
	}

	/// <summary>
	/// The soldier prefab: body and head colliders on their own ragdoll parts, muzzle flash and
	/// light, and the shoot clip.
	/// </summary>
	static GameObject Soldier (Transform parent) {
		GameObject s = Make("Soldier", parent, 0, 0, 0);
		s.SetActive(false);
		s.tag = "EnemySoldier";
		EnemySoldier soldier = s.AddComponent<EnemySoldier>();
		StatePreset preset = s.AddComponent<StatePreset>();
		preset.StateTime = new[] { 8f };
		EnemyFireManager fire = s.AddComponent<EnemyFireManager>();
		s.AddComponent<Ragdoll>();
		GameObject body = Make("Body", s.transform, 0, 0.9f, 0);
		body.AddComponent<BoxCollider>().size = new Vector3(1, 1.8f, 0.6f);
		body.AddComponent<Rigidbody>();
		GameObject head = Make("Head", s.transform, 0, 2.05f, 0);
		soldier.headCollider = head.AddComponent<SphereCollider>();
		((SphereCollider)soldier.headCollider).radius = 0.25f;
		head.AddComponent<Rigidbody>();
		fire.muzzleFlash = Add<MeshRenderer>("MuzzleFlash", s.transform, 0.3f, 1.4f, 0.5f).gameObject;
		fire.muzzleLight = Add<Light>("MuzzleLight", s.transform, 0.3f, 1.4f, 0.5f).gameObject;
		fire.fire_audioclip = new AudioClip();
		soldier.shootAnimation = new AnimationClip { name = "shoot", length = 1 };
		s.AddComponent<Animation>().AddClip(soldier.shootAnimation, "shoot");
		s.animation.playAutomatically = false;
		return s;
	}

	/// <summary>
	/// The bullet prefab: mesh, camera and trail as children 0 to 2; its launch clip's event
	/// starts the flight.
	/// </summary>
	static GameObject BulletPrefab () {
		GameObject b = Make("Bullet", null, 0, -100, 0);
		b.SetActive(false);
		b.layer = 26;
		Bullet bullet = b.AddComponent<Bullet>();
		b.AddComponent<Rigidbody>().useGravity = false;
		b.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.3f);
		bullet.bulletMesh = Add<MeshRenderer>("BulletMesh", b.transform, 0, 0, 0).gameObject;
		// It looks along the flight, the bullet's local -z.
		Transform cam = Camera("BulletCamera", Vector3.zero, 1).transform;
		cam.parent = b.transform;
		cam.localRotation = Quaternion.Euler(0, 180, 0);
		bullet.bulletTailObject = Make("BulletTrail", b.transform, 0, 0, 0.5f);
		bullet.MuzzleFlash = Add<ParticleSystem>("BulletMuzzleFlash", b.transform, 0, 0, 0);
		bullet.muzzleFlashPlaybackSpeed = 1;
		bullet.camStopDistance = 5;
		AnimationClip launch = new AnimationClip { name = "launch", length = 0.1f };
		launch.AddEvent(new AnimationEvent { time = 0.05f, functionName = "OnAnimationCompleteEvent", intParameter = 1 });
		Animation animation = b.AddComponent<Animation>();
		animation.AddClip(launch, "launch");
		animation.clip = launch;
		return b;
	}

	/// <summary>
	/// The chopper with the player's seat, and the waypoints it flies.
	/// </summary>
	static void Chopper () {
		GameObject chopper = Make("Chopper", null, -30, 20, 0);
		chopper.AddComponent<SWS.splineMove>().enabled = false;
		HeliScript heli = chopper.AddComponent<HeliScript>();
		heli.HeliObject = Make("HeliBody", chopper.transform, 0, 0, 0).transform;
		heli.HeliMesh = Make("HeliMesh", heli.HeliObject, 0, 0, 0).transform;
		Make("ChopperPlayerPosition", chopper.transform, 0, -1, 0);
		Transform waypoints = Add<SWS.PathManager>("PlayerHeliWaypoints1", null, 0, 0, 0).transform;
		Make("Waypoint1", waypoints, -30, 20, 0);
		Make("Waypoint2", waypoints, 0, 20, 20);
		Make("Waypoint3", waypoints, 30, 20, 40);
	}

	/// <summary>
	/// The stage cut-scene: at level 8 it plays at the start (stage 0), else at stage 2 (level 7's chopper).
	/// </summary>
	static AnimationObject CutScene () {
		AnimationObject scene = Add<AnimationObject>("CutScene", null, 0, 0, 20);
		scene.animIndex = GameConstants.LEVEL_NO == 8 ? 0 : 2;
		scene.delayBeforePlay = 0.5f;
		scene.ActiveRuntimeObjects = new[] { Make("CutSceneProp", scene.transform, 0, 0, 0) };
		scene.DeactiveRuntimeObjects = new GameObject[0];
		AnimationClip clip = new AnimationClip { name = "cutscene", length = 3 };
		Animation animation = scene.gameObject.AddComponent<Animation>();
		animation.AddClip(clip, "cutscene");
		animation.clip = clip;
		animation.playAutomatically = false;
		return scene;
	}

	/// <summary>
	/// The player's paths: the support paths (one serves every level) and the journey path; the
	/// mover runs only in the missions that move the player.
	/// </summary>
	static void Paths (ItweenMoveTest mover) {
		mover.SupportMissionPathObject = Make("SupportPaths", null, 0, 0, 0).transform;
		iTweenPath support = Add<iTweenPath>("SupportPath1", mover.SupportMissionPathObject, 0, 0, 0);
		support.gameObject.SetActive(false);
		support.transform.rotation = Quaternion.Euler(0, 10, 0);
		support.pathName = "SupportPath1";
		support.areaIndexes = new[] { 1, 2, 3, 4, 5, 6, 7, 8 };
		support.speed = 0.0005f;
		support.nodes.AddRange(new[] { new Vector3(-10, 0, 0), new Vector3(0, 0, 5), new Vector3(10, 0, 0) });
		iTweenPath journey = Add<iTweenPath>("JourneyPath", null, 0, 0, 0);
		journey.pathName = "JourneyPath";
		journey.speed = 0.001f;
		journey.nodes.AddRange(new[] { new Vector3(0, 0, -20), new Vector3(0, 0, 0), new Vector3(5, 0, 20) });
		mover.PathName = "JourneyPath";
		mover.percentage = 0;
		mover.move = true;
		mover.isLookAtTarget = true;
		mover.enabled = GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.SUPPORT_ZONE || GameConstants.SELECTED_MISSION_TYPE == GameConstants.MISSION_TYPE.JOURNEY;
	}
}
