/*
 * Runs a scrolling coin-shop screen that is moved by touch drags and sells coin packs through
 * OpenIAB in-app billing. Start maps the six coin SKUs to per-store product IDs and starts
 * billing. OnEnable and OnDisable attach and detach the billing callbacks. Update scrolls the
 * camera horizontally and turns taps into raycasts against tagged colliders, which start purchases
 * or the like reward. The callbacks set the billing-ready flag, show status text in the "errormsg"
 * object, and credit coins after a successful purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;
using Facebook;

/// <summary>
/// The script is attached to the camera: its own transform is what drags move.
/// </summary>
public class CameraScrollGetCoins : MonoBehaviour {
	/// <summary>
	/// Limits for the camera's x position. A drag step that would leave this range is dropped
	/// rather than clamped.
	/// </summary>
	public float maxXposition = 30.92f;
	public float minXposition;

	public AudioClip buttonpressed;

	/// <summary>
	/// While true, Update ignores all touches.
	/// </summary>
	private bool showdeficit;
	private int required;
	private int deficit;
	/// <summary>
	/// Set only by billingSupportedEvent. Until then, taps show "Billing not available" instead of
	/// purchasing.
	/// </summary>
	bool _isInitialized;
	Inventory _inventory;

	/// <summary>
	/// Start point and time of the current gesture. They are shared by every finger, so a second
	/// finger's Began overwrites the first's.
	/// </summary>
	private Vector2 fingerStartPos = Vector2.zero;
	private float minSwipeDist = 50f;
	private float maxSwipeTime = 0.5f;
	private float fingerStartTime;
	private bool isSwipe;

	/// <summary>
	/// Maximum movement, in screen pixels, for a gesture to count as a tap.
	/// </summary>
	private float maxClickDist = 3f;

	/// <summary>
	/// Cleared after a tap hits a collider. Update then ignores input until counttime reaches 0.7
	/// seconds, which blocks repeat purchases from a double tap.
	/// </summary>
	private bool respond = true;
	private float counttime;

	private static Dictionary<string,int> cg;
	/// <summary>
	/// These strings serve as the store-independent SKUs, as the collider tags matched in Update,
	/// and as the cases in purchaseSucceededEvent.
	/// </summary>
	private const string SKUCOIN500000 = "Coin500000";
	private const string SKUCOIN1000000 = "Coin1000000";
	private const string SKUCOIN2500000 = "Coin2500000";
	private const string SKUCOIN6000000 = "Coin6000000";
	private const string SKUCOIN15000000 = "Coin15000000";
	private const string SKUCOIN30000000 = "Coin30000000";
	
	
	// Use this for initialization
	void Start () {
		
		// Once the reward has been claimed, the like button stays hidden.
		if(Preferences.hasFBLiked())
		{
			GameObject.Find("likeus").SetActive(false);
		}
		//MUST BE CALLED BEFORE INITIALIZATION
		OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_AMAZON, "coin500000");
		OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_AMAZON, "coin1000000");
		OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_AMAZON, "coin2500000");
		OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_AMAZON, "coin6000000");
		OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_AMAZON, "coin15000000");
		OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_AMAZON, "coin30000000");
		
		// Each store gets the same six mappings; only the store-side product ID format differs
		// between stores.
		OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_YANDEX, "coin500000");
		OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_YANDEX, "coin1000000");
		OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_YANDEX, "coin2500000");
		OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_YANDEX, "coin6000000");
		OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_YANDEX, "coin15000000");
		OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_YANDEX, "coin30000000");
		
		OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_ITEM_GROUP_ID/coin500000");
		OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_ITEM_GROUP_ID/coin1000000");
		OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_ITEM_GROUP_ID/coin2500000");
		OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_ITEM_GROUP_ID/coin6000000");
		OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_ITEM_GROUP_ID/coin15000000");
		OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_SAMSUNG, "YOUR_ITEM_GROUP_ID/coin30000000");
		
		OpenIAB.mapSku(SKUCOIN500000, OpenIAB_Android.STORE_SLIDEME, "coin500000");
		OpenIAB.mapSku(SKUCOIN1000000, OpenIAB_Android.STORE_SLIDEME, "coin1000000");
		OpenIAB.mapSku(SKUCOIN2500000, OpenIAB_Android.STORE_SLIDEME, "coin2500000");
		OpenIAB.mapSku(SKUCOIN6000000, OpenIAB_Android.STORE_SLIDEME, "coin6000000");
		OpenIAB.mapSku(SKUCOIN15000000, OpenIAB_Android.STORE_SLIDEME, "coin15000000");
		OpenIAB.mapSku(SKUCOIN30000000, OpenIAB_Android.STORE_SLIDEME, "coin30000000");
		
		// Options read by OpenIAB.init: timeouts in milliseconds, no inventory query at setup, and
		// full purchase verification.
		var options = new Options();
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		// The preferred list sets the order in which stores are tried; the available list limits
		// which stores may be used.
		options.prefferedStoreNames = new string[] {OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_SAMSUNG, OpenIAB_Android.STORE_SLIDEME, OpenIAB_Android.STORE_YANDEX, OpenIAB_Android.STORE_NOKIA};
		options.availableStoreNames = new string[] {OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_SAMSUNG, OpenIAB_Android.STORE_SLIDEME, OpenIAB_Android.STORE_YANDEX, OpenIAB_Android.STORE_NOKIA};

		// Public keys are supplied for only two of the stores.
		options.storeKeys = new Dictionary<string, string>();
		options.storeKeys.Add(OpenIAB_Android.STORE_SLIDEME, "YOUR_SLIDEME_PUBLIC_KEY");
		options.storeKeys.Add(OpenIAB_Android.STORE_YANDEX, "YOUR_YANDEX_PUBLIC_KEY");
		
		//needed to search stores on the client
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		// The outcome arrives asynchronously through billingSupportedEvent or
		// billingNotSupportedEvent, so purchases stay blocked until the first of these fires.
		OpenIAB.init(options);
	}
	
	// Update is called once per frame
	void Update () {

		// Lockout countdown. At 60 frames per second, about 42 frames pass before respond returns
		// to true. The frame that clears the lockout still returns without handling input.
		if(!respond)
		{
			counttime += Time.deltaTime;
			if(counttime>=0.7f)
			{
				respond  = true;
			}
			return;
		}
		else
		{
			// Restarts the countdown so that the next lockout begins from zero.
			counttime = 0.0f;
		}
		if (Input.touchCount == 0)
		{
			return;
		}
		if (Input.touchCount > 0 && !showdeficit && respond == true)
		{

			// Each touch is handled on its own, so several fingers can drag and tap in the same
			// frame.
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
				case TouchPhase.Began:
					//save began touch 2d point
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					break;
				case TouchPhase.Moved:
					// Drags move opposite to the finger, 0.02 world units per pixel. For example,
					// a 100-pixel move to the right shifts the camera 2 units left.
					float xpos = this.transform.position.x - touch.deltaPosition.x * 0.02f;
					// If the camera is at 30.9 and the finger moves -5 pixels, xpos is 31.0, which
					// exceeds 30.92, so the camera does not move at all.
					if(xpos >=minXposition && xpos <=maxXposition)
					{
						this.transform.position = new Vector3(this.transform.position.x-touch.deltaPosition.x * 0.02f, this.transform.position.y, this.transform.position.z);
					}
					break;
				case TouchPhase.Stationary:
					break;
				case TouchPhase.Canceled:
					// A canceled touch can no longer become a tap, because both branches below
					// require isSwipe.
					isSwipe = false;
					break;
				}
				
				//Were there any TouchPhase.Ended events?
				if (touch.phase == TouchPhase.Ended) {
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;

					// A fast, long gesture, under 0.5 seconds and over 50 pixels, is treated as a
					// swipe and starts no purchase.
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
		
						if (Mathf.Abs (direction.x) > Mathf.Abs (direction.y)) {
				
							swipeType = Vector2.right * Mathf.Sign (direction.x);
						} else {
				
							swipeType = Vector2.up * Mathf.Sign (direction.y);
						}
		
					} else if (isSwipe) {
						// A slower or shorter gesture counts as a tap only if it ends within 3
						// pixels of its start. For example, a drift of (2, 2) gives about 2.83,
						// which counts.
						Vector2 direction = touch.position - fingerStartPos;
						float clickDist = Mathf.Sqrt(direction.x*direction.x + direction.y * direction.y);
	
						if(clickDist<maxClickDist)
						{
							if (!_isInitialized) {
								GameObject.Find("errormsg").GetComponent<TextMesh>().text =
									"Billing not available";
								return;
							}
							GameObject.Find("errormsg").GetComponent<TextMesh>().text = string.Empty;
							// Casts from the main camera through the tap point; the first collider
							// hit decides the action.
							Ray ray = Camera.main.ScreenPointToRay(touch.position);
							RaycastHit hit = new RaycastHit();
			
							if( Physics.Raycast (ray,out hit))
							{
								// The lockout starts on any hit, even when the collider's tag
								// matches none of the cases below.
								respond = false;
								// A purchase only requests the store flow. Coins are granted later
								// in purchaseSucceededEvent; failures arrive in
								// purchaseFailedEvent.
								if(hit.collider.tag == SKUCOIN500000)
								{
									OpenIAB.purchaseProduct(SKUCOIN500000, string.Empty);
								}
								else if(hit.collider.tag == SKUCOIN1000000)
								{
									OpenIAB.purchaseProduct(SKUCOIN1000000, string.Empty);
								}
								else if(hit.collider.tag == "Coin2500000s")
								{
									OpenIAB.purchaseProduct(SKUCOIN2500000, string.Empty);
								}
								else if(hit.collider.tag == SKUCOIN6000000)
								{
									OpenIAB.purchaseProduct(SKUCOIN6000000, string.Empty);
								}
								else if(hit.collider.tag == SKUCOIN15000000)
								{
									OpenIAB.purchaseProduct(SKUCOIN15000000, string.Empty);
								}
								else if(hit.collider.tag == SKUCOIN30000000)
								{
									OpenIAB.purchaseProduct(SKUCOIN30000000, string.Empty);
								}
								else if(hit.collider.tag == "likeus")
								{
									// Records the like, grants 20000 coins, hides the button, and
									// opens the page, all before the page is actually visited.
									Preferences.likeFB();
									Preferences.addCoins(20000);
									GameObject.Find("likeus").SetActive(false);
									Application.OpenURL(Utility.FBADRESS);
								}
								
							}
						}
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static event manager from calling
	/// this component while it is disabled.
	/// </summary>
	void OnEnable()  {
		// Listen to all events for illustration purposes
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable()  {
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
	
	/// <summary>
	/// Enables purchases and clears any earlier billing error text.
	/// </summary>
	void billingSupportedEvent() {
		_isInitialized = true;
		GameObject.Find("errormsg").GetComponent<TextMesh>().text = string.Empty;
		Debug.Log("billingSupportedEvent");
	}

	/// <summary>
	/// Leaves _isInitialized false, so later taps show "Billing not available".
	/// </summary>
	void billingNotSupportedEvent(string error) {
		GameObject.Find("errormsg").GetComponent<TextMesh>().text =
			"Billing not supported in your location";
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	/// <summary>
	/// Keeps the last non-null inventory; a null result leaves the previous one in place.
	/// </summary>
	void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		if (inventory != null) {
			_inventory = inventory;
		}
	}

	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	/// <summary>
	/// Each coin SKU is consumed so it can be bought again, then credited with the amount in its
	/// name plus ad removal. For example, Coin6000000 adds 6000000 coins. Unknown SKUs change
	/// nothing apart from clearing the status text.
	/// </summary>
	void purchaseSucceededEvent(Purchase purchase) {
		GameObject.Find("errormsg").GetComponent<TextMesh>().text = string.Empty;
		Debug.Log("purchaseSucceededEvent: " + purchase);
		switch(purchase.Sku){
		case SKUCOIN500000:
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
			
		default:
			break;
			
		}
	}

	/// <summary>
	/// The error code is ignored; only the message is logged.
	/// </summary>
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		GameObject.Find("errormsg").GetComponent<TextMesh>().text = "Purchase failed";
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}

	/// <summary>
	/// Consume results are only logged; coins are credited before the consume finishes, not after
	/// it succeeds.
	/// </summary>
	void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}

	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
}
