/*
 * Shows this dialog with only one of its two captions, cash or gold, and turns the other off so an
 * earlier showing cannot leave both on. Hide turns the whole dialog off.
 */
using UnityEngine;

public class NotEnoughDialog : MonoBehaviour {
    public Transform CashCaptian;
    public Transform GoldCaptial;
    public DialogButton OkButton;
	// Use this for initialization
	void Start ()
    {
        
	}

    public void ShowNotEnoughCash()
    {
        this.gameObject.SetActive(true);
        CashCaptian.gameObject.SetActive(true);
        GoldCaptial.gameObject.SetActive(false);
    }

    public void ShowNotEnoughGold()
    {
        this.gameObject.SetActive(true);
        CashCaptian.gameObject.SetActive(false);
        GoldCaptial.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    
}
