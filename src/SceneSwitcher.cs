using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Opens and closes the main menu's screens; holds the store's product table.
public class SceneSwitcher : MonoBehaviour {
	public GameObject MainMenuGUI, InAppGUI, RegionSelectionGUI, WeaponSelectionMainGUI, WeaponTypeSelectionGUI, WeaponSelectionGUI, WeaponUpgradeGUI;
	public DialogButton StoreButton, Backbutton;
	public TextMesh totalcash, totalgold;
	public AudioSource buttonSound;
	public WeaponManagement weaponManagement;
	public Store storeScript;
	public OfferDialog offerDialog;

	public static List<StoreProduct> table = new List<StoreProduct> {
		P("cash_pack_1", 1000), P("cash_pack_2", 5000), P("cash_pack_3", 20000),
		P("gold_pack_1", 10), P("gold_pack_2", 50), P("gold_pack_3", 200),
		P("offer_weapon_1", 0), P("offer_weapon_2", 0)
	};

	static StoreProduct P (string name, int points) {
		return new StoreProduct(AdNetworkID_Android.PACKAGE_NAME + "." + name, points);
	}

	// Opens the screen lastLevelIndex names (InAppSceneScript.SceneEnum order), then the offer when one is due
	// (a frame later, after that screen's Start, which shows the store button that the offer hides).
	IEnumerator Start () {
		// Before any screen opens, so the store's own Back listener comes after this one.
		Backbutton.TouchDown_Click_Event += BackButton_ClickListener;
		GameObject opened = Screens()[GameConstants.lastLevelIndex];
		Open(null, opened);
		RefreshCurrency();
		yield return null;
		if (PlayerPrefs.GetInt("show_offer") == 1)
			for (int i = 0; i < offerDialog.weapons.Length; i++)
				if (offerDialog.ShowWeapon(i, opened)) break;
	}

	GameObject[] Screens () {
		return new[] { MainMenuGUI, WeaponSelectionMainGUI, WeaponTypeSelectionGUI, WeaponSelectionGUI, RegionSelectionGUI, WeaponUpgradeGUI, InAppGUI };
	}

	// One screen at a time: the one opened closes whichever is open.
	void Open (GameObject screenToHide, GameObject screen) {
		foreach (GameObject s in Screens()) if (s != screen) s.SetActive(false);
		screen.SetActive(true);
		Backbutton.SetActive(screen != MainMenuGUI);
		GameConstants.isWeaponCameraMovementEnabled = screen == WeaponSelectionMainGUI || screen == WeaponTypeSelectionGUI || screen == WeaponSelectionGUI || screen == WeaponUpgradeGUI;
	}

	public void LoadMainMenuScene (GameObject screenToHide) { Open(screenToHide, MainMenuGUI); }
	public void LoadInAppGUI (GameObject screenToHide) { Open(screenToHide, InAppGUI); }
	public void LoadRegionSelectionGUI (GameObject screenToHide) { Open(screenToHide, RegionSelectionGUI); }
	public void LoadWeaponSelectionMainGUI (GameObject screenToHide) { Open(screenToHide, WeaponSelectionMainGUI); }
	public void LoadWeaponTypeSelectionGUI (GameObject screenToHide) { Open(screenToHide, WeaponTypeSelectionGUI); }
	public void LoadWeaponSelectionScene (GameObject screenToHide) { Open(screenToHide, WeaponSelectionGUI); }
	public void LoadWeaponUpgradeGUI (GameObject screenToHide) { Open(screenToHide, WeaponUpgradeGUI); }

	// Back from the screens that have no script of their own opens the main menu; the store handles its own.
	void BackButton_ClickListener (GameObject sender) {
		foreach (GameObject s in new[] { RegionSelectionGUI, WeaponSelectionMainGUI, WeaponTypeSelectionGUI, WeaponSelectionGUI, WeaponUpgradeGUI })
			if (s.activeSelf) {
				PlayButtonClickSound();
				LoadMainMenuScene(s);
				return;
			}
	}

	public GameObject GetMainMenuGUI () { return MainMenuGUI; }
	public GameObject GetInAppGUI () { return InAppGUI; }
	public GameObject GetRegionSelectionGUI () { return RegionSelectionGUI; }

	public void RefreshCurrency () {
		totalcash.text = PlayerPrefs.GetInt("totalcash") + string.Empty;
		totalgold.text = PlayerPrefs.GetInt("totalgold") + string.Empty;
	}

	public void PlayButtonClickSound () {
		buttonSound.Play();
	}
}
