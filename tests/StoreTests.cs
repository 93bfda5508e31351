/*
 * Tests of the main menu store, currency totals, weapon offers and small dialogs. Completed
 * purchases are simulated by raising the store's purchase event, or on iOS by calling the store
 * script's success handler, so no real payment is made. Totals are checked both on screen and in
 * PlayerPrefs, which are reloaded so the saved values are read rather than cached ones.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest {
	/// <summary>
	/// Product ids are this package name, a dot, then the item id, for example Pkg + "gold_pack_2".
	/// </summary>
	const string Pkg = AdNetworkID_Android.PACKAGE_NAME + ".";
	SceneSwitcher sw;

	/// <summary>
	/// Marks the game as launched once and saves prefs before starting, so the menu begins in that
	/// state; the switcher is then kept for later checks.
	/// </summary>
	void Menu (params string[] commands) {
		GameConstants.isGameLaunchedOnce = true;
		PlayerPrefs.Save();
		Start();
		sw = Find<SceneSwitcher>("SceneSwitcher");
		Type(commands);
	}

	/// <summary>
	/// Raises the market purchase event for an item built from the product id, as if the store had
	/// completed the sale.
	/// </summary>
	static void Bought (string id) {
		StoreEvents.OnMarketPurchase(new PurchasableVirtualItem(Pkg + id), "", null);
	}

	/// <summary>
	/// Reloads first so the value comes from saved storage, not from memory.
	/// </summary>
	static int Saved (string key) {
		PlayerPrefs.Reload();
		return PlayerPrefs.GetInt(key);
	}

	[Fact] public void StoreScreenNavigation () {
		Menu("tap StoreButton", "tap GetBucksButton");
		Assert.True(Active("CashPriceList"));
		Assert.False(Active("StoreChooser") || Active("GoldPriceList"));
		Type("tap BackButton");
		Assert.True(Active("StoreChooser"));
		Assert.False(Active("CashPriceList"));
		Type("tap GetGoldButton");
		Assert.True(Active("GoldPriceList"));
		Type("key Escape");
		Assert.True(Active("StoreChooser") && Active("InAppGUI"));
		sw.buttonSound.Stop();
		Type("tap BackButton");
		Assert.True(Active("MainMenuGUI") && sw.buttonSound.isPlaying);
		Assert.False(Active("InAppGUI") || Active("BackButton"));
	}

	[Fact] public void BuyingIsUnpaid () {
		Menu("tap StoreButton", "tap GetGoldButton");
		// Tapping a pack only asks for the purchase; without a completed event the totals stay at
		// 0 on screen and in storage.
		Assert.Contains("purchase of " + Pkg + "gold_pack_2 asked", Type("tap gold_pack_2"));
		Assert.Equal("0", Find<TextMesh>("TotalGold").text);
		Assert.Equal(0, Saved("totalgold"));
	}

	[Fact] public void CompletedPurchaseAddsToOpenList () {
		PlayerPrefs.SetInt("totalgold", 5);
		PlayerPrefs.SetInt("totalcash", 100);
		Menu("tap StoreButton", "tap GetGoldButton");
		Bought("gold_pack_2");
		// gold_pack_2 adds 50: 5 becomes 55.
		Assert.Equal("55", Find<TextMesh>("TotalGold").text);
		Type("tap BackButton", "tap GetBucksButton");
		Bought("cash_pack_1");
		Bought("cash_pack_9");
		// The two cash packs together add 1000 to the starting 100.
		Assert.Equal("1100", Find<TextMesh>("TotalCash").text);
		Assert.Equal(55, Saved("totalgold"));
		Assert.Equal(1100, Saved("totalcash"));
	}

	[Fact] public void WeaponOffer () {
		PlayerPrefs.SetInt("show_offer", 1);
		Menu();
		OfferDialog offer = sw.offerDialog;
		Weapon rifle = sw.weaponManagement.weapons[0], marksman = sw.weaponManagement.weapons[1];
		Assert.True(offer.ShowWeapon(0, sw.MainMenuGUI));
		Assert.Contains("DamageText: 70\ntext AccuracyText: 70\ntext ClipsizeText: 10\ntext ZoomText: 8\ntext OldPriceText: $ 4.99\ntext NewPriceText: $ 1.99", Type("look").Replace("\r", ""));
		Assert.Same(offer.weapons[0].weaponSprite, offer.SelectedWeaponSprite.sprite);
		Assert.False(Active("StoreButton"));
		Type("tap LeaveItButton");
		Assert.False(Active("OfferDialog"));
		Assert.True(Active("StoreButton"));
		// Leaving the offer clears show_offer in storage.
		Assert.Equal(0, Saved("show_offer"));
		offer.ShowWeapon(0, sw.MainMenuGUI);
		Assert.Contains("purchase of " + Pkg + "offer_weapon_1 asked", Type("tap BuyButton"));
		Assert.False(marksman.isUnlocked);
		Bought("offer_weapon_1");
		// Buying the offer unlocks and fully upgrades the marksman rifle, makes it primary and
		// selected, and drops the rifle from primary.
		Assert.True(marksman.isUnlocked && marksman.IsFullyUpgraded() && Active("MarksmanRifle"));
		Assert.Equal(Weapon.WeaponPrimarySecondaryStatus.Primary, marksman.WeaponStatus);
		Assert.Equal(Weapon.WeaponPrimarySecondaryStatus.None, rifle.WeaponStatus);
		Assert.Same(marksman, sw.weaponManagement.GetSelectedWeapon());
		Assert.False(Active("Rifle"));
		Type("wait 0.7");
		// Partway through the closing animation the dialog is scaled and its text faded out; by
		// 0.9 seconds the upgrade screen has replaced the menu and the scale is back to one.
		Assert.Equal(new Vector3(0.5f, 0.7f, 1), offer.transform.localScale);
		Assert.Equal(0, offer.DamageText.GetComponent<Renderer>().material.color.a);
		Assert.False(Active("WeaponUpgradeGUI"));
		Type("wait 0.2");
		Assert.True(Active("WeaponUpgradeGUI") && Active("StoreButton"));
		Assert.False(Active("OfferDialog") || Active("MainMenuGUI"));
		Assert.Equal(Vector3.one, offer.transform.localScale);
		// An offer that has already been bought is not shown again.
		Assert.False(offer.ShowWeapon(0, sw.MainMenuGUI));
		// The next offer is seen again, not left faded out.
		Assert.True(offer.ShowWeapon(1, sw.MainMenuGUI));
		Type("wait 0.1");
		Assert.Equal(1, offer.DamageText.GetComponent<Renderer>().material.color.a);
	}

	[Fact] public void OfferAfterMission () {
		PlayerPrefs.SetInt("show_offer", 1);
		PlayerPrefs.SetInt("1unlocked", 1);
		Menu();
		// With weapon 1 unlocked, the menu offers weapon 2 instead, showing damage 90.
		Assert.Contains("text DamageText: 90", Type("look"));
		Assert.True(Active("OfferWeapon2") && Active("MainMenuGUI"));
		Assert.False(Active("OfferWeapon1") || Active("StoreButton"));
	}

	[Fact] public void IosBuyGoesThroughStoreScript () {
		// With the iPhone platform, ids use the iOS package name and success goes through
		// storeScript; gold_pack_1 adds 10.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Menu("tap StoreButton", "tap GetGoldButton");
		string ios = AdNetworkID_IOS.PACKAGE_NAME + ".";
		Assert.Contains("purchase of " + ios + "gold_pack_1 asked", Type("tap gold_pack_1"));
		sw.storeScript.OnSuccessfullPurchaseEvent(ios + "gold_pack_1");
		Assert.Equal("10", Find<TextMesh>("TotalGold").text);
		Type("tap BackButton", "tap BackButton");
		sw.offerDialog.ShowWeapon(1, sw.MainMenuGUI);
		Assert.Contains("purchase of " + ios + "offer_weapon_2 asked", Type("tap BuyButton"));
		sw.storeScript.OnSuccessfullPurchaseEvent(ios + "offer_weapon_2");
		Assert.True(sw.weaponManagement.weapons[2].isUnlocked);
	}

	[Fact] public void NotEnoughAndBaseDialogs () {
		NotEnoughDialog d = new GameObject("NotEnough").AddComponent<NotEnoughDialog>();
		d.CashCaptian = new GameObject("Cash").transform;
		d.GoldCaptial = new GameObject("Gold").transform;
		// The two captions are exclusive: each call shows one and hides the other.
		d.ShowNotEnoughGold();
		Assert.True(Active("Gold"));
		Assert.False(Active("Cash"));
		d.ShowNotEnoughCash();
		Assert.True(Active("Cash") && Active("NotEnough"));
		Assert.False(Active("Gold"));
		d.Hide();
		Assert.False(Active("NotEnough"));
		PlayerPrefs.SetInt("totalcash", 300);
		GameObject o = new GameObject("Base"), totals = new GameObject("Totals");
		o.SetActive(false);
		BaseDialog b = o.AddComponent<BaseDialog>();
		b.total_cash = new GameObject("C").AddComponent<TextMesh>();
		b.total_gold = new GameObject("G").AddComponent<TextMesh>();
		b.total_cash.transform.parent = totals.transform;
		totals.SetActive(false);
		// Enabling the dialog writes the saved totals into both texts and activates the cash
		// text's inactive parent.
		o.SetActive(true);
		Assert.True(Active("Totals") && Active("C"));
		Assert.Equal("300", b.total_cash.text);
		Assert.Equal("0", b.total_gold.text);
		o.SetActive(false);
		// Disabling hides the texts but leaves their parent active.
		Assert.False(Active("C") || Active("G"));
		Assert.True(Active("Totals"));
	}
}
