/*
 * Runs the coin shop screen: it shows the stored coin balance, sells six consumable coin packs
 * through OpenIAB, grants coins for rewarded AdColony videos, and grants coins once for the like
 * button. Start wires the buttons, configures AdColony, maps each internal SKU to its id in each
 * listed store, and calls OpenIAB.init last. Billing results come back as OpenIABEventManager
 * events that OnEnable attaches and OnDisable detaches; Unity runs OnEnable before Start, so the
 * handlers are in place before init. Preferences holds the coin total: each reward path adds to it
 * there and then rereads it into the goldcoins label.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;

public class GetCoins : MonoBehaviour {
	// SKUs for our coin packs (consumable)
    const string SKUCOIN500000 = "Coin500000";
	const string SKUCOIN1000000 = "Coin1000000";
	const string SKUCOIN2500000 = "Coin2500000";
	const string SKUCOIN6000000 = "Coin6000000";
	const string SKUCOIN15000000 = "Coin15000000";
	const string SKUCOIN30000000 = "Coin30000000";
	/// <summary>
	/// appId and zoneId are overwritten by ConfigureZoneString in Start before AdColony.Configure
	/// reads them, so values set on these two fields in the Inspector do not reach AdColony. zoneId
	/// is also the zone checked when offering a video and when matching availability callbacks.
	/// </summary>
	public string appVersion = "2.1";
	public string appId = "YOUR_ADCOLONY_APP_ID";
	public string zoneId = "YOUR_ADCOLONY_ZONE_ID";
	
	//UI
	public UIButton Coin500000;
	public UIButton Coin1000000;
	public UIButton Coin2500000;
	public UIButton Coin6000000;
	public UIButton Coin15000000;
	public UIButton Coin30000000;
	public UIButton LikeUs;
	/// <summary>
	/// Both video buttons share OnWatchVideoClick. Only OnAdAvailabilityChange switches them on.
	/// </summary>
	public UIButton WatchVideo;
	public UIButton WatchVideo2;
	public UILabel goldcoins;
	public UILabel errormsg;
	
	private bool _isInitialized = false;
	private Inventory _inventory;
	
	// Use this for initialization
	void Start () {
		// One try wraps all setup. If any step throws, for example a null UI reference or an
		// OpenIAB call, the steps after it are skipped and the error label shows the billing
		// message.
		try
		{
		    goldcoins.text = Preferences.getCoins().ToString();      	
			errormsg.text=string.Empty;
			// Once Preferences records the like, the button stays hidden, so the like reward is
			// offered only until then.
			if(Preferences.hasFBLiked())
			{
				LikeUs.gameObject.SetActive(false);
			}
			
			//Register UI clicks
			UIEventListener.Get(Coin500000.gameObject).onClick += OnCoin500000Click;
			UIEventListener.Get(Coin1000000.gameObject).onClick += OnCoin1000000Click;
			UIEventListener.Get(Coin2500000.gameObject).onClick += OnCoin2500000Click;
			UIEventListener.Get(Coin6000000.gameObject).onClick += OnCoin6000000Click;
			UIEventListener.Get(Coin15000000.gameObject).onClick += OnCoin15000000Click;
			UIEventListener.Get(Coin30000000.gameObject).onClick += OnCoin30000000Click;
			UIEventListener.Get(LikeUs.gameObject).onClick += OnLikeUsClick;
            // Handlers are added with += on listeners fetched for each button, so each
            // registration adds one more call per click.
            UIEventListener.Get(WatchVideo.gameObject).onClick+=OnWatchVideoClick;
            UIEventListener.Get(WatchVideo2.gameObject).onClick+=OnWatchVideoClick;
			
			// This must run before Configure, because Configure takes the appId and zoneId values
			// it sets.
			ConfigureZoneString();
			AdColony.Configure(appVersion, appId, zoneId);
	        // These callbacks are set after Configure. A finished rewarded video reports through
	        // OnV4VCResult into UpdateCurrency.
	        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
	        AdColony.OnV4VCResult = UpdateCurrency;
			
			
			// Each of the six internal SKUs is mapped to a store-specific id for four stores.
			// purchaseProduct and the switch in purchaseSucceededEvent use only the internal
			// constants, so adding a pack needs a constant, these mappings, a button, a click
			// handler and a case.
			OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_AMAZON, "coin500000");
			OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_AMAZON, "coin1000000");
			OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_AMAZON, "coin2500000");
			OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_AMAZON, "coin6000000");
			OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_AMAZON, "coin15000000");
			OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_AMAZON, "coin30000000");
			
			OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_YANDEX, "coin500000");
			OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_YANDEX, "coin1000000");
			OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_YANDEX, "coin2500000");
			OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_YANDEX, "coin6000000");
			OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_YANDEX, "coin15000000");
			OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_YANDEX, "coin30000000");
			
			// For this store the mapped id has a group part, then a slash, then the item name.
			OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/coin500000");
			OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/coin1000000");
			OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/coin2500000");
			OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/coin6000000");
			OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/coin15000000");
			OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/coin30000000");
			
			OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_SLIDEME, "coin500000");
			OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_SLIDEME, "coin1000000");
			OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_SLIDEME, "coin2500000");
			OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_SLIDEME, "coin6000000");
			OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_SLIDEME, "coin15000000");
			OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_SLIDEME, "coin30000000");
			
			// Preparing options
			var options = new Options();
			// Timeouts are in milliseconds: 20 s for the inventory check and 10 s for store
			// discovery.
			options.checkInventoryTimeoutMs = 20000;
			options.discoveryTimeoutMs = 10000;
			options.checkInventory = false;
			options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
			// Both lists name the same five stores. The fifth store in them has no mapSku lines
			// above.
			options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_SAMSUNG, OpenIAB_Android.STORE_SLIDEME, OpenIAB_Android.STORE_YANDEX, OpenIAB_Android.STORE_NOKIA };
            options.availableStoreNames = new[] { OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_SAMSUNG, OpenIAB_Android.STORE_SLIDEME, OpenIAB_Android.STORE_YANDEX, OpenIAB_Android.STORE_NOKIA };
			// Keys are given for only two stores. With VERIFY_ONLY_KNOWN, purchase verification is
			// tied to the stores that have a key here.
			options.storeKeys = new Dictionary<string, string>();
			options.storeKeys.Add(OpenIAB_Android.STORE_SLIDEME, "YOUR_SLIDEME_PUBLIC_KEY");
            options.storeKeys.Add(OpenIAB_Android.STORE_YANDEX, "YOUR_YANDEX_PUBLIC_KEY");
            // The store that installed the app is tried first, and the best fitting store
            // otherwise.
            options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

		    // init comes after all mappings and options are set. It answers through
		    // billingSupportedEvent or billingNotSupportedEvent.
		    OpenIAB.init(options);
		}
		catch 
		{
			errormsg.text="Billing not currently available";		
		}
	}
	/// <summary>
	/// If no video is ready for zoneId, the click does nothing. Otherwise the reward result later
	/// arrives in UpdateCurrency.
	/// </summary>
	private void OnWatchVideoClick(GameObject o)
	{
		if(AdColony.IsVideoAvailable(zoneId))
		{
			AdColony.OfferV4VC(true,zoneId);
		}
	}
	/// <summary>
	/// This replaces both fields on every call, whatever they held before.
	/// </summary>
	public void ConfigureZoneString(){		
		appId="YOUR_ADCOLONY_APP_ID";
		zoneId = "YOUR_ADCOLONY_ZONE_ID";
	}
    /// <summary>
    /// Only an "available" report for this screen's zone acts; a report of no availability does not
    /// hide the buttons.
    /// </summary>
    public void OnAdAvailabilityChange(bool available, string zoneIdChanged)
    {
		if(available && zoneId == zoneIdChanged)
		{
			WatchVideo.gameObject.SetActive(true);
			WatchVideo2.gameObject.SetActive(true);
		}
	}
	
    /// <summary>
    /// Coins are added only on success, but the label is refreshed either way. currencyName is not
    /// used.
    /// </summary>
    public void UpdateCurrency(bool success, string currencyName, int currencyAwarded)
    {
			if(success)
				Preferences.addCoins(currencyAwarded);
			goldcoins.text = Preferences.getCoins().ToString();
    }
	
	/// <summary>
	/// Each pack handler only starts the purchase. Credit happens in purchaseSucceededEvent, and
	/// errors show in purchaseFailedEvent.
	/// </summary>
	void OnCoin500000Click(GameObject o)
	{
		OpenIAB.purchaseProduct (SKUCOIN500000);
	}
	void OnCoin1000000Click(GameObject o)
	{
		OpenIAB.purchaseProduct (SKUCOIN1000000);
	}
	void OnCoin2500000Click(GameObject o)
	{
		OpenIAB.purchaseProduct (SKUCOIN2500000);
	}
	void OnCoin6000000Click(GameObject o)
	{
		OpenIAB.purchaseProduct (SKUCOIN6000000);
	}
	void OnCoin15000000Click(GameObject o)
	{
		OpenIAB.purchaseProduct (SKUCOIN15000000);
	}
	void OnCoin30000000Click(GameObject o)
	{
		OpenIAB.purchaseProduct (SKUCOIN30000000);
	}
	/// <summary>
	/// The steps run in this order: record the like, add 20000 coins, hide the button, refresh the
	/// label, then open the page.
	/// </summary>
	void OnLikeUsClick(GameObject o)
	{
		Preferences.likeFB();
		Preferences.addCoins(20000);
		LikeUs.gameObject.SetActive(false);
		goldcoins.text = Preferences.getCoins().ToString();
				Application.OpenURL (Utility.FBADRESS);
	}

	/// <summary>
	/// OnDisable removes this exact set, so a disabled screen gets no billing events and
	/// re-enabling does not add the handlers twice.
	/// </summary>
	void OnEnable() 
	{
		// Listen to all events
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable() 
	{
		// Remove all event handlers
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	private void billingSupportedEvent() {
		_isInitialized = true;
		Debug.Log("billingSupportedEvent");
	}
	/// <summary>
	/// Shows the same text as the catch in Start.
	/// </summary>
	private void billingNotSupportedEvent(string error) {
		errormsg.text = "Billing not currently available";
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	/// <summary>
	/// A null inventory leaves the previously stored one in place.
	/// </summary>
	private void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		if(inventory!=null)
		{
			_inventory=inventory;
		}
	}
	private void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
	/// <summary>
	/// Every known pack is consumed, credited with its number of coins and calls removeAds; for
	/// example SKUCOIN2500000 adds 2500000. An unknown SKU credits nothing, but the label is still
	/// refreshed.
	/// </summary>
	private void purchaseSucceededEvent(Purchase purchase) {
		errormsg.text=string.Empty;
		Debug.Log("purchaseSucceededEvent: " + purchase);
		switch(purchase.Sku){
		case SKUCOIN500000:
			// Consuming the purchase lets the same consumable pack be bought again.
			OpenIAB.consumeProduct(purchase);
			Preferences.addCoins(500000);
			Preferences.removeAds();
			break;
		case SKUCOIN1000000:
			OpenIAB.consumeProduct(purchase);
			Preferences.addCoins(1000000);
			Preferences.removeAds();
			break;
		case SKUCOIN2500000:
			OpenIAB.consumeProduct(purchase);
			Preferences.addCoins(2500000);
			Preferences.removeAds();
			break;
		case SKUCOIN6000000:
			OpenIAB.consumeProduct(purchase);
			Preferences.addCoins(6000000);
			Preferences.removeAds();
			break;
		case SKUCOIN15000000:
			OpenIAB.consumeProduct(purchase);
			Preferences.addCoins(15000000);
			Preferences.removeAds();
			break;
		case SKUCOIN30000000:
			OpenIAB.consumeProduct(purchase);
			Preferences.addCoins(30000000);
			Preferences.removeAds();
			break;
		}
		
		goldcoins.text = Preferences.getCoins().ToString();      
	}
	/// <summary>
	/// errorCode is ignored; the user sees one fixed retry message.
	/// </summary>
	private void purchaseFailedEvent(int errorCode, string errorMessage) {
		errormsg.text="Purchase failed. Please retry";
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}
	/// <summary>
	/// Consume results are only logged, and coins are credited whether or not the consume succeeds.
	/// </summary>
	private void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	private void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
}
