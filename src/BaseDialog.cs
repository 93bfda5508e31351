/*
 * Shows the saved cash and gold totals on two text labels while the dialog is enabled, and hides
 * those labels when it is disabled.
 */
using UnityEngine;

public class BaseDialog : MonoBehaviour {
	public TextMesh total_cash, total_gold;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnEnable() {
		total_cash.transform.parent.gameObject.SetActive(true);
		total_cash.gameObject.SetActive(true);
		total_gold.gameObject.SetActive(true);
		// A missing PlayerPrefs key reads as 0, so a new player sees 0.
		SetCashText(PlayerPrefs.GetInt("totalcash") + string.Empty);
		SetGoldText(PlayerPrefs.GetInt("totalgold") + string.Empty);
	}

	public void OnDisable() {
		total_cash.gameObject.SetActive(false);
		total_gold.gameObject.SetActive(false);
	}

	public void SetCashText(string text) {
		total_cash.text = text;
	}

	public void SetGoldText(string text) {
		total_gold.text = text;
	}
}
