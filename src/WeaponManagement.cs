using UnityEngine;

// The player's weapons: which one is primary and which one is selected (shown).
public class WeaponManagement : MonoBehaviour {
	public Weapon[] weapons;
	Weapon selectedWeapon;
	bool selectionChosen;

	public void SetPrimaryWeapon (Weapon w) {
		GetSelectedWeapon(); // chosen before the primary changes: the old primary stays the selection until SetSelectedWeapon
		foreach (Weapon other in weapons)
			if (other != w && other.WeaponStatus == Weapon.WeaponPrimarySecondaryStatus.Primary)
				other.SetStatus(Weapon.WeaponPrimarySecondaryStatus.None);
		w.SetStatus(Weapon.WeaponPrimarySecondaryStatus.Primary);
	}

	// Chosen lazily: at first the saved primary weapon (read from the prefs, as a weapon not yet awake holds no status).
	public Weapon GetSelectedWeapon () {
		if (!selectionChosen) {
			selectionChosen = true;
			foreach (Weapon w in weapons)
				if (PlayerPrefs.GetInt(w.WeaponIndex + "primary", 0) == 1) { selectedWeapon = w; break; }
		}
		return selectedWeapon;
	}

	public void SetSelectedWeapon (Weapon w) {
		selectionChosen = true;
		selectedWeapon = w;
		w.gameObject.SetActive(true);
	}
}
