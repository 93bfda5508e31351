/*
 * Runs the in-app purchase screen. Two top-level buttons reveal either the cash or the gold price
 * list, and selecting an item in a list starts a store purchase for it. A successful purchase adds
 * that product's points to the currency whose list is open, then saves PlayerPrefs. On iPhone,
 * purchases go through the scene switcher's store script and its success event. On other platforms
 * they use Soomla's StoreInventory and StoreEvents.OnMarketPurchase, and both routes end in the
 * same crediting handler. Back first returns from a price list to the two buttons; pressed again,
 * it leaves for the screen named by selectedScene.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class InAppSceneScript : MonoBehaviour {
	public enum SceneEnum{
			MainMenu,
			WeaponSelectionMain,
			WeaponSelectionTypeSelection,
			WeaponSelection,
			RegionSelection,
			WeaponUpgrade
	}
	
	public DialogButton GetBucksButton;
	public DialogButton GetGoldButton;
	
	public DialogButton GetFreeGoldButton;
	
	public GameObject TutorialLabel;
	
	public Transform CashPriceObject;
	public Transform GoldPriceObject;
	public SceneSwitcher sceneSwitcher;
	/// <summary>
	/// Selects which screen the back button returns to once the top-level buttons are showing.
	/// </summary>
	public SceneEnum selectedScene;
	
	private IStoreImplementation storeInterface;
	
	 /// <summary>
	 /// This is the bundle prefix that product ids are built from. Start sets it, and it is set
	 /// again before every purchase.
	 /// </summary>
	 string package;
	
	
	
	private Store storeScript;
	
	void OnEnable()
	{
		TutorialLabel.SetActive(false);
		sceneSwitcher.Backbutton.gameObject.SetActive(true);
		// The back-button and purchase-event subscriptions are paired with the removals in
		// OnDisable. This keeps them from stacking when the screen is toggled.
		sceneSwitcher.Backbutton.TouchDown_Click_Event+=BackButton_ClickListener;	
	
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			sceneSwitcher.storeScript.OnSuccessfullPurchaseEvent+= OnSuccessfullPurchaseEventListener;
		else
			StoreEvents.OnMarketPurchase += OnMarketPurchase;	
			
	}
	
	void OnDisable()
	{
		sceneSwitcher.Backbutton.TouchDown_Click_Event-=BackButton_ClickListener;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			sceneSwitcher.storeScript.OnSuccessfullPurchaseEvent-= OnSuccessfullPurchaseEventListener;
		else
			StoreEvents.OnMarketPurchase -= OnMarketPurchase;
		
	}
	
	private void Awake()
	{
		
	}
	
	void Update()
	{
		// Unity also reports the Android back key as Escape, so hardware back behaves like the
		// on-screen button.
		if (Input.GetKeyUp(KeyCode.Escape))
			BackButton_ClickListener(null);
	}
	
	// Use this for initialization
	void Start () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
				package= AdNetworkID_Android.PACKAGE_NAME;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
				package= AdNetworkID_IOS.PACKAGE_NAME;
		}	
		
		GetBucksButton.TouchDown_Click_Event+=GetBucksButtonClickListener;
		GetGoldButton.TouchDown_Click_Event+=GetGoldButtonClickListener;
		// Both price lists feed the same listener. The selected item's GameObject name becomes the
		// product suffix.
		CashPriceObject.parent.GetComponent<Scroller>().SelectedItem_EventListener+= ScrollerItemSelected_EventListener;
		GoldPriceObject.parent.GetComponent<Scroller>().SelectedItem_EventListener+= ScrollerItemSelected_EventListener;
	}
	
	public void ScrollerItemSelected_EventListener(ScrollerItem item)
	{
		OnBuyButtonClickListener(item.gameObject);
	}
	
	public void BackButton_ClickListener(GameObject sender)
	{
		sceneSwitcher.PlayButtonClickSound();
		
		// An active GetGoldButton parent means the top-level chooser is visible, so back leaves
		// the screen. Otherwise a price list is open and back only restores the chooser.
		if(GetGoldButton.transform.parent.gameObject.activeSelf)
		{
			if(selectedScene ==SceneEnum.MainMenu)
			{
				sceneSwitcher.LoadMainMenuScene(sceneSwitcher.GetInAppGUI());
			}
			else 
				if(selectedScene ==SceneEnum.RegionSelection)
			{
				sceneSwitcher.LoadRegionSelectionGUI(sceneSwitcher.GetInAppGUI());
			}
			else if(selectedScene ==SceneEnum.WeaponSelectionMain)
			{
				sceneSwitcher.LoadWeaponSelectionMainGUI(sceneSwitcher.GetInAppGUI());
			}
			else if(selectedScene ==SceneEnum.WeaponSelectionTypeSelection)
			{
				sceneSwitcher.LoadWeaponTypeSelectionGUI(sceneSwitcher.GetInAppGUI());
			}
			else if(selectedScene ==SceneEnum.WeaponSelection)
			{
				sceneSwitcher.LoadWeaponSelectionScene(sceneSwitcher.GetInAppGUI());
			}
			else if(selectedScene ==SceneEnum.WeaponUpgrade)
			{
				sceneSwitcher.LoadWeaponUpgradeGUI(sceneSwitcher.GetInAppGUI());
			}
		}
		else
           {
           GetGoldButton.transform.parent.gameObject.SetActive(true);
           GetBucksButton.transform.parent.gameObject.SetActive(true);
           GoldPriceObject.parent.gameObject.SetActive(false);
           CashPriceObject.parent.gameObject.SetActive(false);
           }
            
	}
	
	
	public void GetBucksButtonClickListener(GameObject sender)
	{
		GetGoldButton.transform.parent.gameObject.SetActive(false);
		GetBucksButton.transform.parent.gameObject.SetActive(false);
		GoldPriceObject.parent.gameObject.SetActive(false);
		CashPriceObject.parent.gameObject.SetActive(true);
		sceneSwitcher.PlayButtonClickSound();
	}
	
	public void GetGoldButtonClickListener(GameObject sender)
	{	
		GetGoldButton.transform.parent.gameObject.SetActive(false);
		GetBucksButton.transform.parent.gameObject.SetActive(false);
		GoldPriceObject.parent.gameObject.SetActive(true);
		CashPriceObject.parent.gameObject.SetActive(false);
		
		sceneSwitcher.PlayButtonClickSound();
	}
	
	public void OnBuyButtonClickListener(GameObject sender)
	{
        
        if(Application.platform == RuntimePlatform.Android)
        package= AdNetworkID_Android.PACKAGE_NAME;
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        package= AdNetworkID_IOS.PACKAGE_NAME;
        else
        package= AdNetworkID_Android.PACKAGE_NAME;
        
		sceneSwitcher.PlayButtonClickSound();
		
		// The product id is package, a dot, then the item name. For example, package "p" and item
		// "gold1" give "p.gold1".
		string productId =   package+"."+sender.name;
		
		Debug.Log("Purchasing :"+ productId);
		
		// On platforms other than Android and iPhone the id is only logged; no purchase request is
		// sent.
		if(Application.platform == RuntimePlatform.Android  )
			StoreInventory.BuyItem(productId);
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
			sceneSwitcher.storeScript.BuyProduct(productId);
				
	}
	
	void OnMarketPurchase(PurchasableVirtualItem pvi, string payLoad, Dictionary<string, string> extras)
    {
       // The Soomla item id is trimmed and handed to the shared handler, so both store routes
       // credit currency the same way.
       string pid = pvi.ID.Trim();
       OnSuccessfullPurchaseEventListener(pid);
    }
	
	private void OnSuccessfullPurchaseEventListener(string pid)
	{
		string productId = pid.Trim();
		
		string purchasedItem= string.Empty;
		
		Debug.Log("InAppScene:  OnSuccessfullPurchaseEventListener productId = "+ productId);

        

		if(Application.platform == RuntimePlatform.Android ||Application.platform == RuntimePlatform.IPhonePlayer)
		    FlurryAgent.Instance.logEvent("Total Successfull Purchases");
	
			
		// Scans the product table for the first entry whose trimmed pid matches. The break below
		// stops after crediting once.
		for(int i=0;i<SceneSwitcher.table.Count;i++)
		{
			StoreProduct storeProduct = (StoreProduct)SceneSwitcher.table[i];
			
			if(productId== storeProduct.pid.Trim())
			{
				
				// Which currency is credited depends on which price list is open at callback time,
				// not on the product itself.
				if(GoldPriceObject.parent.gameObject.activeSelf)
				{
					try
					{
					     // Strips the package prefix and its dot for the analytics event name. For
					     // "p.gold1" with package "p", this gives Substring(2, 5), which is
					     // "gold1". An exception here is swallowed, and the points are still
					     // credited below.
					     purchasedItem= productId.Substring(package.Length+1, productId.Length - (package.Length+1));
				          if(Application.platform == RuntimePlatform.Android ||Application.platform == RuntimePlatform.IPhonePlayer)
		                      FlurryAgent.Instance.logEvent("Purchased: "+purchasedItem);
					}
					catch(System.Exception)
					{
						
					}
					PlayerPrefs.SetInt("totalgold",PlayerPrefs.GetInt("totalgold") +  storeProduct.points);
				}
				
				else if(CashPriceObject.parent.gameObject.activeSelf)
				{
					try
					{
					     purchasedItem= productId.Substring(package.Length+1, productId.Length - (package.Length+1));
				          if(Application.platform == RuntimePlatform.Android ||Application.platform == RuntimePlatform.IPhonePlayer)
		                      FlurryAgent.Instance.logEvent("Purchased: "+purchasedItem);
					}
					catch(System.Exception)
					{
						
					}
					PlayerPrefs.SetInt("totalcash",PlayerPrefs.GetInt("totalcash") +  storeProduct.points);
				}
				
				sceneSwitcher.RefreshCurrency();
					
				// Saving right after the credit keeps the new totals on disk even if the app
				// closes next.
				PlayerPrefs.Save();
				break;
			}
		}
	}
}
