/*
 * Builds the main-menu scene from code and fills every script field it sets. Build makes, in
 * order, the cameras, the scene switcher with its header controls and screens, the weapons, the
 * menu, the store, the offer dialog and the background. The private helpers make closed screens,
 * weapons whose stats grow with their index, closed offers and closed price lists. Each object
 * meant to start closed is deactivated right after it is made, before its fields are filled. Order
 * matters where one object is wired from another: the menu reuses the switcher's cash and gold
 * texts, and the offers point into the weapons array, so those are built first.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene 1: the main menu. The screen switcher with its screens (all closed until it opens one),
/// the store, the offer dialog, the weapons and the menu background, seen by one camera from the
/// origin looking along +z; buttons stand at z 10, dialogs in front of them.
/// </summary>
public static class MainMenuScene {

	public static void Build () {
		Camera cam = Camera("MenuCamera", Vector3.zero, 1);
		cam.gameObject.tag = "MainCamera";
		// A second camera at y -1000, the same height as WeaponManagement below, well away from
		// the menu built around the origin.
		Camera("WeaponHudCamera", new Vector3(0, -1000, 0), 0).gameObject.tag = "WeaponHudCamera";
		Sound("ButtonSoundObject", null);

		SceneSwitcher switcher = Add<SceneSwitcher>("SceneSwitcher", null, 0, 0, 10);
		Transform root = switcher.transform;
		// The Store script goes on the switcher's own object, not on a child, so it shares that
		// object's active state.
		switcher.storeScript = switcher.gameObject.AddComponent<Store>();
		switcher.buttonSound = Sound("ButtonSound", root);
		switcher.StoreButton = Button("StoreButton", root, 6, 4.5f);
		switcher.Backbutton = Button("BackButton", root, -6, 4.5f);
		// The menu script is given these same two Text objects below, so both scripts write to one
		// pair of labels.
		switcher.totalcash = Text("TotalCash", root, -2, 4.5f, string.Empty);
		switcher.totalgold = Text("TotalGold", root, 2, 4.5f, string.Empty);
		switcher.RegionSelectionGUI = MakeScreen("RegionSelectionGUI", root);
		switcher.WeaponSelectionMainGUI = MakeScreen("WeaponSelectionMainGUI", root);
		switcher.WeaponTypeSelectionGUI = MakeScreen("WeaponTypeSelectionGUI", root);
		switcher.WeaponSelectionGUI = MakeScreen("WeaponSelectionGUI", root);
		switcher.WeaponUpgradeGUI = MakeScreen("WeaponUpgradeGUI", root);

		WeaponManagement weapons = Add<WeaponManagement>("WeaponManagement", null, 0, -1000, 10);
		// Only index 0 is unlocked; MakeWeapon deactivates the other two, and the offers below
		// refer to those as weapons[1] and weapons[2].
		weapons.weapons = new Weapon[] {
			MakeWeapon("Rifle", weapons.transform, 0, true),
			MakeWeapon("MarksmanRifle", weapons.transform, 1, false),
			MakeWeapon("HeavySniper", weapons.transform, 2, false)
		};
		switcher.weaponManagement = weapons;

		MainMenuScript menu = Add<MainMenuScript>("MainMenuGUI", root, 0, 0, 0);
		switcher.MainMenuGUI = menu.gameObject;
		// Deactivated before its children are added, so every button and text made under it is
		// inactive in the hierarchy from the start.
		menu.gameObject.SetActive(false);
		menu.sceneSwitcher = switcher;
		menu.total_cash = switcher.totalcash;
		menu.total_gold = switcher.totalgold;
		menu.playButton = Button("PlayButton", menu.transform, 0, 1);
		menu.SignInButton = Button("SignInButton", menu.transform, 0, 0);
		// Takes the same spot at (0, 0) as the sign-in button but starts hidden, so at first only
		// the sign-in button shows there.
		menu.AchievementButton = Button("AchievementButton", menu.transform, 0, 0);
		menu.AchievementButton.gameObject.SetActive(false);
		menu.LeaderboardButton = Button("LeaderboardButton", menu.transform, 0, -1);
		menu.NoInternetDialog = Text("NoInternetDialog", menu.transform, 0, -2.5f, "No internet connection.").gameObject;
		// Moved to local z -1 after creation, nearer the camera than the dialog text, so a ray
		// aimed at the button reaches it first.
		Button("DismissButton", menu.NoInternetDialog.transform, 0, -0.7f).transform.localPosition = new Vector3(0, -0.7f, -1);
		menu.TutorialButtons = new GameObject[] {
			Text("TutorialHint1", menu.transform, 1.5f, 1, "Tap Play").gameObject,
			Text("TutorialHint2", menu.transform, 1.5f, 0, string.Empty).gameObject
		};
		// An 18 by 12 area moved to local z -0.5, in front of the menu buttons at 0, so wherever
		// it covers them a ray hits it before any button.
		menu.DisablingColliderObject = Tappable<Transform>("DisablingCollider", menu.transform, 0, 0, 18, 12);
		menu.DisablingColliderObject.localPosition = new Vector3(0, 0, -0.5f);

		InAppSceneScript store = Add<InAppSceneScript>("InAppGUI", root, 0, 0, 0);
		switcher.InAppGUI = store.gameObject;
		store.gameObject.SetActive(false);
		store.sceneSwitcher = switcher;
		// An empty holder that groups the bucks and gold buttons under the store.
		Transform chooser = Make("StoreChooser", store.transform, 0, 0, 0).transform;
		store.GetBucksButton = Button("GetBucksButton", chooser, -2, 0);
		store.GetGoldButton = Button("GetGoldButton", chooser, 2, 0);
		store.TutorialLabel = Text("TutorialLabel", store.transform, 0, -3, "Buy bucks or gold here.").gameObject;
		// Items are named from the prefix, cash_pack_1 to cash_pack_3 here, and these fields get
		// the item holders rather than the Scroller objects.
		store.CashPriceObject = PriceList("CashPriceList", store.transform, "cash_pack_");
		store.GoldPriceObject = PriceList("GoldPriceList", store.transform, "gold_pack_");

		// At z -2 the dialog stands in front of the screens at 0; it starts closed.
		OfferDialog offer = Add<OfferDialog>("OfferDialog", root, 0, 0, -2);
		offer.gameObject.SetActive(false);
		switcher.offerDialog = offer;
		offer.BuyButton = Button("BuyButton", offer.transform, 1.5f, -2);
		offer.LeaveItButton = Button("LeaveItButton", offer.transform, -1.5f, -2);
		offer.SelectedWeaponSprite = Add<SpriteRenderer>("WeaponSprite", offer.transform, 0, 1.5f, 0);
		offer.DamageText = Text("DamageText", offer.transform, -2, 0.5f, string.Empty);
		offer.AccuracyText = Text("AccuracyText", offer.transform, -2, 0, string.Empty);
		offer.ClipsizeText = Text("ClipsizeText", offer.transform, 2, 0.5f, string.Empty);
		offer.ZoomText = Text("ZoomText", offer.transform, 2, 0, string.Empty);
		offer.OldPriceText = Text("OldPriceText", offer.transform, -1.5f, -1, string.Empty);
		offer.NewPriceText = Text("NewPriceText", offer.transform, 1.5f, -1, string.Empty);
		// Each offer points at one locked weapon and carries its old and new price, e.g. 4.99 down
		// to 1.99 for the first, plus its in-app id.
		offer.weapons = new OfferWeapon[] { MakeOffer("OfferWeapon1", offer.transform, weapons.weapons[1], 4.99f, 1.99f, "offer_weapon_1"), MakeOffer("OfferWeapon2", offer.transform, weapons.weapons[2], 9.99f, 4.99f, "offer_weapon_2") };

		// The background: its first child is dragged within limits and faces its target.
		MainMenuBackgroundScroller background = Add<MainMenuBackgroundScroller>("MenuBackground", null, 0, 0, 0);
		background.HudCamera = cam;
		// Made before LightGround, so it is the background's first child; its 60 by 40 area at
		// local z 30 lies between the camera and LightGround at z 60.
		MenuAnimationEventHandler view = Tappable<MenuAnimationEventHandler>("BackgroundView", background.transform, 0, 0, 60, 40);
		view.transform.localPosition = new Vector3(0, 0, 30);
		view.target = Make("LightGround", background.transform, 0, 0, 60).transform;
	}

	/// <summary>
	/// An empty object under parent that is inactive from the start; Build hands five of these to
	/// the switcher.
	/// </summary>
	static GameObject MakeScreen (string name, Transform parent) {
		GameObject screen = Make(name, parent, 0, 0, 0);
		screen.SetActive(false);
		return screen;
	}

	/// <summary>
	/// Stats grow linearly with index: index 2 gives default damage 30, accuracy 40 and zoom 4,
	/// with totals 90, 80 and 10. Clip size 5, total clip 10 and thermal 1 are the same for every
	/// weapon.
	/// </summary>
	static Weapon MakeWeapon (string name, Transform parent, int index, bool unlocked) {
		Weapon w = Add<Weapon>(name, parent, 0, 0, 0);
		w.WeaponIndex = index;
		w.isUnlocked = unlocked;
		w.DefaultDamage = 10 + 10 * index;
		w.DefaultAccuracy = 20 + 10 * index;
		w.DefaultZoom = 2 + index;
		w.DefaultClipSize = 5;
		w.DefaultThermal = 1;
		w.totalDamage = 50 + 20 * index;
		w.totalAccuracy = 60 + 10 * index;
		w.totalZoom = 6 + 2 * index;
		w.totalClipsize = 10;
		// Only unlocked weapons start active.
		w.gameObject.SetActive(unlocked);
		return w;
	}

	/// <summary>
	/// A closed offer linking a weapon to its prices and in-app id; each offer gets a fresh Sprite.
	/// </summary>
	static OfferWeapon MakeOffer (string name, Transform parent, Weapon weapon, float oldPrice, float newPrice, string inAppId) {
		OfferWeapon o = Add<OfferWeapon>(name, parent, 0, 0, 0);
		o.gameObject.SetActive(false);
		o.weaponSprite = new Sprite();
		o.ReferencedWeapon = weapon;
		o.OldPrice = oldPrice;
		o.NewPrice = newPrice;
		o.InAppId = inAppId;
		return o;
	}

	/// <summary>
	/// A closed price list (Scroller) whose items, named after the store's products, stand in a row.
	/// Returns the items' holder, as the store script expects.
	/// </summary>
	static Transform PriceList (string name, Transform parent, string product) {
		Scroller list = Add<Scroller>(name, parent, 0, 0, 0);
		list.gameObject.SetActive(false);
		Transform items = Make(name + "Items", list.transform, 0, 0, 0).transform;
		// Three items at x = -6 + 3i, which gives -3, 0 and 3 for i from 1 to 3. Each is 2 by 1
		// and named product plus i.
		for (int i = 1; i <= 3; i++) {
			Tappable<ScrollerItem>(product + i, items, -6 + 3 * i, 0, 2, 1);
		}
		return items;
	}
}
