/*
 * Presents a discounted weapon offer and handles its purchase. ShowWeapon fills the dialog from
 * one OfferWeapon, or hides it and returns false when that weapon is already unlocked. The buy
 * button sends a product id to Soomla's StoreInventory on Android or to the store script on iOS.
 * The confirmation comes back through whichever event OnEnable subscribed. A confirmed id that
 * matches an entry in SceneSwitcher.table unlocks, selects and fully upgrades the weapon. The
 * dialog then shrinks and fades, and a coroutine opens the upgrade screen in place of the hidden
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;



public class OfferDialog : MonoBehaviour {
    public DialogButton BuyButton;
    public DialogButton LeaveItButton;
    public SpriteRenderer SelectedWeaponSprite;
    public TextMesh DamageText;
    public TextMesh AccuracyText;
    public TextMesh ClipsizeText;
    public TextMesh ZoomText;
    public OfferWeapon[] weapons;
    public TextMesh OldPriceText;
    public TextMesh NewPriceText;


    /// <summary>
    /// Product id prefix set in Start. It defaults to the Android name, so platforms other than
    /// Android and iOS still get a value.
    /// </summary>
    string package;

    Store storeScript;
    SceneSwitcher sceneSwitcher;
    /// <summary>
    /// Scene the upgrade screen replaces; set by ShowWeapon or SetHideSceneObject.
    /// </summary>
    GameObject hideSceneObject;
    /// <summary>
    /// Captured in Start and restored after the shrink animation, so the next showing is full size.
    /// </summary>
    Vector3 oldScale;

    OfferWeapon offerWeapon;

    /// <summary>
    /// Awake runs before the first OnEnable, so sceneSwitcher is already set here. Only the
    /// purchase path for the current platform is subscribed, each time the dialog is activated.
    /// </summary>
    protected void OnEnable()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sceneSwitcher.storeScript.OnSuccessfullPurchaseEvent += OnSuccessfullPurchaseEventListener;
        }
        else
        {
            StoreEvents.OnMarketPurchase += OnMarketPurchase;
        }
        // The store button stays hidden while the offer is up; OnDisable brings it back.
        sceneSwitcher.StoreButton.SetActive(false);
    }
    protected void OnDisable()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sceneSwitcher.storeScript.OnSuccessfullPurchaseEvent -= OnSuccessfullPurchaseEventListener;
        }
        else
        {
            StoreEvents.OnMarketPurchase -= OnMarketPurchase;
        }
        sceneSwitcher.StoreButton.SetActive(true);
    }

    public void SetHideSceneObject(GameObject sceneObject)
    {
        // A null argument falls back to the region selection GUI.
        if (sceneObject == null)
        {
            sceneObject = sceneSwitcher.GetRegionSelectionGUI();
        }
        this.hideSceneObject = sceneObject;
    }

    void Awake ()
    {
        sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
	}

    // Use this for initialization
    void Start () {

        BuyButton.TouchDown_Click_Event += BuyButton_ClickEventListener;
        LeaveItButton.TouchDown_Click_Event += CancelButton_ClickEventListener;

        package = AdNetworkID_Android.PACKAGE_NAME;
        if (Application.platform == RuntimePlatform.Android)
        {
            package = AdNetworkID_Android.PACKAGE_NAME;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            package = AdNetworkID_IOS.PACKAGE_NAME;
        }   
        oldScale = this.transform.localScale;
	}

    public bool ShowWeapon(int index,GameObject sceneTobeHide)
    {
        this.hideSceneObject = sceneTobeHide;
        // index must be within weapons or this throws. hideSceneObject is stored even when the
        // offer turns out to be unlocked.
        offerWeapon = weapons[index];
        // The key is the weapon index followed by "unlocked", so weapon 3 reads "3unlocked". A
        // missing key gives 0, meaning not owned.
        if (PlayerPrefs.GetInt(offerWeapon.ReferencedWeapon.WeaponIndex + "unlocked") == 1)//if unlocked
        {
            this.transform.gameObject.SetActive(false);
            return false;
        }
        transform.gameObject.SetActive(true);
        offerWeapon.gameObject.SetActive(true);
        SelectedWeaponSprite.sprite = offerWeapon.weaponSprite;
        
        DamageText.text = offerWeapon.ReferencedWeapon.totalDamage+string.Empty;
        ClipsizeText.text = offerWeapon.ReferencedWeapon.totalClipsize + string.Empty;
        AccuracyText.text = offerWeapon.ReferencedWeapon.totalAccuracy+string.Empty;
        ZoomText.text = offerWeapon.ReferencedWeapon.totalZoom+string.Empty;

        // A NewPrice of 1.99 shows as "$ 1.99".
        OldPriceText.text = "$ "+offerWeapon.OldPrice + string.Empty;
        NewPriceText.text = "$ "+offerWeapon.NewPrice + string.Empty;

        return true;
    }

    /// <summary>
    /// After the delay, hides the dialog, opens the upgrade screen in place of hideSceneObject, and
    /// restores the scale and the fade so the next showing starts full size and seen.
    /// </summary>
    public IEnumerator switchSceneToWeaponUpgrade(float time)
    {
        yield return new WaitForSeconds(time);
        this.transform.gameObject.SetActive(false);
        sceneSwitcher.LoadWeaponUpgradeGUI(hideSceneObject);
        this.transform.localScale = oldScale;
        iTween.FadeTo(this.transform.gameObject, iTween.Hash("alpha", 1, "time", 0));
    }


    public void BuyButton_ClickEventListener(GameObject sender)
    {

        // A package P and an InAppId of " offer1 " give "P.offer1"; Trim drops the stray spaces.
        string productId = package + "." + offerWeapon.InAppId.Trim();
       // On any other platform nothing is bought and only the log line runs.
       if (Application.platform == RuntimePlatform.Android)
        {
            StoreInventory.BuyItem(productId);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sceneSwitcher.storeScript.BuyProduct(productId);
        }
       Debug.Log("Purchasing :" + productId);

    }

    public void CancelButton_ClickEventListener(GameObject sender)
    {
        sceneSwitcher.PlayButtonClickSound();
        // Leaving the offer stores show_offer as 0 and saves at once.
        PlayerPrefs.SetInt("show_offer", 0);
        PlayerPrefs.Save();
        this.transform.gameObject.SetActive(false);
    }

    void OnMarketPurchase(PurchasableVirtualItem pvi, string payLoad, Dictionary<string, string> extras)
    {
        // The Soomla item id is trimmed and then handled the same way as the iOS callback.
        string productId = pvi.ID.Trim();
        OnSuccessfullPurchaseEventListener(productId);
    }

    void OnSuccessfullPurchaseEventListener(string pid)
    {
        string productId = pid.Trim();
        string FlurryEventName = string.Empty;
        // Flurry is only called on Android and iOS devices.
        if (Application.platform == RuntimePlatform.Android||Application.platform==RuntimePlatform.IPhonePlayer)
        {
		
		FlurryAgent.Instance.logEvent("Total Offers Purchased");
           	
        }
        Debug.Log("OfferDialog:  OnSuccessfullPurchaseEventListener productId = " + productId);
        // Any table entry whose trimmed pid matches confirms the purchase. The weapon unlocked is
        // the one this dialog is showing, and break makes the unlock happen once.
        for (int i = 0; i < SceneSwitcher.table.Count; i++)
        {
            StoreProduct product = (StoreProduct)SceneSwitcher.table[i];
            if (productId == product.pid.Trim())
            {
                FlurryEventName = "Offer Purchased: " + offerWeapon.InAppId;
                Debug.Log("Offer Purchase: " + offerWeapon.InAppId);
                if (Application.platform == RuntimePlatform.Android||Application.platform==RuntimePlatform.IPhonePlayer)
                {
                    FlurryAgent.Instance.logEvent("OfferPurchased: " + FlurryEventName);
                }
                UnlockWeaponNow();//we unlock the weapon
                break;
            }

        }
    
    }



    public void UnlockWeaponNow()
    {
        sceneSwitcher.PlayButtonClickSound();
        sceneSwitcher.weaponManagement.SetPrimaryWeapon(offerWeapon.ReferencedWeapon);
        // Hides the previously selected weapon's object, if there is one, before the offered
        // weapon becomes the selection.
        if (sceneSwitcher.weaponManagement.GetSelectedWeapon())
        {
            sceneSwitcher.weaponManagement.GetSelectedWeapon().gameObject.SetActive(false);
        }
        sceneSwitcher.weaponManagement.SetSelectedWeapon(offerWeapon.ReferencedWeapon);//mark this weapon as selected.
        offerWeapon.ReferencedWeapon.FullUpgradeMe();

        // Shrinks to 0.5 by 0.7 and fades out over 0.4 seconds. The coroutine waits 0.8 seconds,
        // after both animations end, then restores scale and fade.
        iTween.ScaleTo(this.transform.gameObject,
            iTween.Hash("x", 0.5f,
                        "y", 0.7f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.linear
                        ));//shrink the dialog

        iTween.FadeTo(this.transform.gameObject,
            iTween.Hash("alpha", 0,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.linear
                        ));//fade out the dialog
        StartCoroutine(switchSceneToWeaponUpgrade(0.8f));

    }

}
