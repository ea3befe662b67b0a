/*
 * Drives a sideways-scrolling shop view from touch input and buys items with coins kept in
 * Preferences. OnEnable hides items whose purchase is already recorded. Update pans the transform
 * while a finger drags. On a short tap it raycasts into the scene and acts on the tag of the
 * collider it hits. When coins fall short it sets showdeficit, which stops touch handling and
 * makes OnGUI draw a window offering more coins. The respond flag and counttime make input wait
 * 0.7 seconds after any tap that hits something, or after that window is closed with No.
 */
using UnityEngine;

public class CameraScrollShop : MonoBehaviour {

	
	Vector2 fingerStartPos = Vector2.zero;
	bool isSwipe = false;
	float minSwipeDist = 50.0f;
	float maxSwipeTime = 0.5f;
	float fingerStartTime  = 0.0f;
	public float minXposition;
	public float maxXposition=30.92f;
	float maxClickDist = 3.0f;
	public AudioClip buttonpressed;
	/// <summary>
	/// Cleared after a tap hits a collider or after the No button; Update then ignores touches
	/// until counttime reaches 0.7 seconds.
	/// </summary>
	bool respond=true;
	
	
	/// <summary>
	/// Integer screen math places the window one eighth of the width from the left and one third of
	/// the height from the top, six eighths wide and half the screen high; e.g. on 800x480 that is
	/// x 100, y 160, 600 by 240.
	/// </summary>
	private Rect windowRect= new Rect(Screen.width -Screen.width*7/8, Screen.height -Screen.height*2/3, Screen.width *6/8,Screen.height/2);
	private GUIStyle style;
	private GUIStyle style1;
	private GUIStyle style2;
	bool first=true;
	float counttime=0.0f;
	bool showdeficit=false;
	/// <summary>
	/// Price and shortfall shown by GetCoinsWindow, both set just before showdeficit turns on.
	/// </summary>
	int required=0;
	int deficit=0;
	// Use this for initialization
	void Start ()  {
		

	}
	
	void OnEnable()  {

		
		// Each item already bought is hidden, so its collider can no longer be hit by a tap.
		if(Preferences.hasFBLiked()){
			GameObject.Find("likeus").SetActive(false);	
		}
		if(Preferences.isPepperUnlocked()){
			GameObject.Find("unlockpepper").SetActive(false);		
		}
		if(Preferences.isBonusLivesActivated()){
			if(GameObject.Find("activatebonuslives"))
			GameObject.Find("activatebonuslives").SetActive(false);		
		}
		if(Preferences.isInfiniteUnlocked()){
			GameObject.Find("unlockinfinitelevel").SetActive(false);		
		}
		if(Preferences.isExtraLivesAvailable()){
			GameObject.Find("getextralife").SetActive(false);		
		}
		
		
	}
	
	// Update is called once per frame
	void Update() {
		// While respond is false only time accumulates; e.g. at 60 frames per second about 42
		// frames pass before touches count again.
		if(!respond){
			counttime+=Time.deltaTime;
			if(counttime>=0.7f){
				respond=true;	
			}
			return;	
		}
		counttime=0.0f;
		if(Input.touchCount==0 ){
			return;}
		
        if( Input.touchCount > 0  ){
		if(!showdeficit){
			if(respond){
			foreach(Touch touch in Input.touches){
				switch(touch.phase){
				case TouchPhase.Began :
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					break;
				case TouchPhase.Canceled :
					isSwipe = false;
					break;
				case TouchPhase.Moved :
					  // Pans opposite to the finger at 0.02 world units per pixel; a step that
					  // would leave the min/max range is dropped whole, not clamped, e.g. from x
					  // 30.9 a 10-pixel left drag gives 31.1 and is ignored.
					  float newXpos=transform.position.x-touch.deltaPosition.x * 0.02f;
						if(newXpos>=minXposition && newXpos<=maxXposition){
							transform.position = new Vector3(transform.position.x-touch.deltaPosition.x * 0.02f,transform.position.y,transform.position.z);}
					break;
				case TouchPhase.Ended :
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
				
					// Gestures shorter than 0.5 seconds and longer than 50 pixels count as swipes
					// and never reach the tap handling below.
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						
						
						if( Mathf.Abs(direction.x) > Mathf.Abs(direction.y) )
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						else swipeType = Vector2.up * Mathf.Sign(direction.y);
					}
					else
					{
						if(isSwipe){
							Vector2 direction = touch.position-fingerStartPos;
							float distanceMagnitude = Mathf.Sqrt(direction.x*direction.x + direction.y*direction.y);
							// Only a release within 3 pixels of the start position counts as a
							// tap.
							if(distanceMagnitude < maxClickDist)
							{
								
								Ray ray = Camera.main.ScreenPointToRay(touch.position);
								RaycastHit hit =  new RaycastHit();
								if(Physics.Raycast(ray, out hit)){
									// Any hit, even one whose tag matches no item, starts the
									// cooldown.
									respond=false;	
									if(hit.collider.tag=="activatebonuslives"){
										// If the balance is short, price and shortfall are stored,
										// the window opens and the method returns, skipping
										// remaining touches this frame; e.g. with 450000 coins the
										// deficit is 150000.
										if(Preferences.getCoins()<600000){
											showdeficit=true;	
											required=600000;
											deficit=600000-Preferences.getCoins();
											return;
										}
										audio.PlayOneShot(buttonpressed);
										
										// Coins are taken by adding a negative amount, then the
										// purchase is recorded and the item hidden.
										Preferences.addCoins(-600000);
										Preferences.setBonusLivesActivated(true);
										GameObject.Find("activatebonuslives").SetActive(false);
										 
									}
									else					
									if(hit.collider.tag=="unlockinfinitelevel"){
										if(Preferences.getCoins()<200000){
											showdeficit=true;	
											required=200000;
											deficit=200000-Preferences.getCoins();
											return;
										}
										
										audio.PlayOneShot(buttonpressed);
										
										Preferences.addCoins(-200000);
										Preferences.setInfiniteUnlocked(true);
										GameObject.Find("unlockinfinitelevel").SetActive(false);
										
									}
									else 
									if(hit.collider.tag=="getextralife"){
										if(Preferences.getCoins()<150000){
											showdeficit=true;
											required=150000;
											deficit=150000-Preferences.getCoins();
											return;
										}
										
										audio.PlayOneShot(buttonpressed);
										
										Preferences.addCoins(-150000);
										Preferences.addExtraLives(3);
										GameObject.Find("getextralife").SetActive(false);
									}
									else if(hit.collider.tag=="unlockpepper"){
										if(Preferences.getCoins()<1200000){
											showdeficit=true;	
											required=1200000;
											deficit=1200000-Preferences.getCoins();
											return;
										}
										
										audio.PlayOneShot(buttonpressed);
										
										Preferences.addCoins(-1200000);
										Preferences.unLockPepper();
										GameObject.Find("unlockpepper").SetActive(false);
									}
									else if(hit.collider.tag=="likeus"){
										// Costs nothing: records the like, grants 20000 coins and
										// opens the link held in Utility.FBADRESS.
										audio.PlayOneShot(buttonpressed);
									
									    Preferences.likeFB();
										Preferences.addCoins(20000);
										GameObject.Find("likeus").SetActive(false);
										Application.OpenURL(Utility.FBADRESS);
										
									}	
									
								}
							}
						}
					}
					
					
					break;
					}	
				}
			}
		}
		}
	}
	void OnGUI(){
		// Styles are built once, on the first OnGUI call, because GUI.skin can only be read inside
		// OnGUI.
		if(first){
		
		style = new GUIStyle();
			
		style.font = (Font)Resources.Load("candyscript");
			
		style.fontSize = Utility.getStandardFontSize();
			
		style.alignment = TextAnchor.MiddleCenter;
		
		style.wordWrap=true;
		style1 = new GUIStyle(GUI.skin.button);
		style1.font = style.font;
		
		style1.fontSize = style.fontSize;
			
		style2= new GUIStyle(GUI.skin.window);
		style2.font = style.font;
		
		style2.fontSize = style.fontSize;
		first=false;
		}
		
		if(showdeficit  && style!=null)
		windowRect=GUI.Window(0, windowRect, GetCoinsWindow, "Get Coins?",style2);
		
		
	}
	

	private void GetCoinsWindow(int windowID){
		string desc="That item costs "+ required+" Gold Coins. You have "+Preferences.getCoins()+" Gold Coins. You need "
					+deficit+" more Gold Coins. Do you wish to get more coins?";
		// A third of half the screen height; e.g. on a 480-pixel screen this is 80, so the buttons
		// sit at y 20+80+80=180.
		float labelHeight=(Screen.height/2)/3;
		float spacing=20.0f;	
		GUI.Label(new Rect(10, spacing+10, this.windowRect.width-10, this.windowRect.height/2), "<color=white>"+desc+"</color>", style);
			
		spacing+=labelHeight+labelHeight;
			if(GUI.Button(new Rect(10, spacing, windowRect.width/2-10,windowRect.height/5 ),"Yes",style1)){
					
				// Yes loads scene index 5 from the build settings.
				Application.LoadLevel(5);
					
			}
			if(GUI.Button(new Rect(10+windowRect.width/2 , spacing, windowRect.width/2-10,windowRect.height/5 ),"No",style1)){
					// No closes the window and starts the same 0.7-second wait before touches
					// count again.
					respond=false;	
					showdeficit=false;
					
			}
		
	}
	
}
