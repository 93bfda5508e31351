using UnityEngine;

// The player's weapons: which one is primary and which one is selected (shown).
public class WeaponManagement : MonoBehaviour {
	public Weapon[] weapons;
	Weapon selectedWeapon;

	// At first the saved primary weapon is the selected one; with none saved, the first unlocked (the one shown).
	void Awake () {
		foreach (Weapon w in weapons)
			if (IsPrimary(w)) { selectedWeapon = w; break; }
		if (!selectedWeapon)
			foreach (Weapon w in weapons)
				if (w.isUnlocked) { selectedWeapon = w; break; }
	}

	public void SetPrimaryWeapon (Weapon w) {
		foreach (Weapon other in weapons)
			if (other != w && IsPrimary(other))
				other.SetStatus(Weapon.WeaponPrimarySecondaryStatus.None);
		w.SetStatus(Weapon.WeaponPrimarySecondaryStatus.Primary);
	}

	// Read from the prefs, as a weapon not yet awake holds no status.
	static bool IsPrimary (Weapon w) {
		return PlayerPrefs.GetInt(w.WeaponIndex + "primary", 0) == 1;
	}

	public Weapon GetSelectedWeapon () {
		return selectedWeapon;
	}

	public void SetSelectedWeapon (Weapon w) {
		selectedWeapon = w;
		w.gameObject.SetActive(true);
	}
}
