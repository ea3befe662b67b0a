/*
 * Drives a level-select page built from SpriteRenderer pots and TextMesh labels that it looks up
 * by name. Static swipe and touch state is set from outside through SwipeLeft, SwipeRight and
 * Touched, and Update acts on it. LoadStars redraws the pot sprites only when the page has
 * changed, and then ProcessTouch launches a pending tap. OnGUI rewrites the "#level" labels on
 * every GUI event.
 */
using UnityEngine;

public class LoadLevelSelect : MonoBehaviour {

	/// <summary>
	/// These fields are static, so the page position and any pending touch are shared by all
	/// instances and kept when the scene loads again.
	/// </summary>
	private static Sprite[] starsprites;
	private static int swipeposition;
	private static bool swipepositionchanged;
	private static bool touched;
	private static int touchedpot = 1;
	private static Vector2 touchposition;
	private GUIStyle style;
	
	// Use this for initialization
	void Start () {	
		// Loaded from Resources by path. Index 0 to 3 is the star count, and 4 is the locked look.
		starsprites = new Sprite[]{Resources.Load<Sprite>("Sprites/tomatoes0"),
			Resources.Load<Sprite>("Sprites/tomatoes1"),
			Resources.Load<Sprite>("Sprites/tomatoes2"),
			Resources.Load<Sprite>("Sprites/tomatoes3"),
			Resources.Load<Sprite>("Sprites/tomatoeslocked")
		};
		
		int potlevel = swipeposition*6;
		int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}	
		for(int i=1;i<=6;i++)
		{
			if((potlevel+i) <= 20)
			{
				if(levelunlocked>=(potlevel+i))
				{
					((SpriteRenderer)GameObject.Find("pot"+i).renderer).sprite= starsprites[Preferences.getLevelStars(potlevel+i)];
				}
				else
				{
					((SpriteRenderer)GameObject.Find("pot"+i).renderer).sprite= starsprites[4];
				}
			}
			else
			{
				((SpriteRenderer)GameObject.Find("pot"+i).renderer).sprite=new Sprite();
			}
		}
		
	}

	/// <summary>
	/// OnGUI can run several times per frame, and each run does six GameObject.Find calls.
	/// </summary>
	void OnGUI()
	{
		int potlevel = swipeposition*6;
		int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}

		for(int i=1;i<=6;i++)
		{
			if((potlevel+i) <= 20)
			{
				if(levelunlocked>=(potlevel+i))
				{
					GameObject.Find("txt"+i).GetComponent<TextMesh>().text="#"+(potlevel+i);
				}
				else
				{
					GameObject.Find("txt"+i).GetComponent<TextMesh>().text=string.Empty;
				}
			}
			else
			{
				GameObject.Find("txt"+i).GetComponent<TextMesh>().text=string.Empty;
			}
		}
	}

	/// <summary>
	/// The flag is cleared before redrawing, so one swipe gives one redraw. Levels past 20 get an
	/// empty new Sprite.
	/// </summary>
	void LoadStars(){
		if(swipepositionchanged)
		{
			swipepositionchanged = false;
			
			int potlevel = swipeposition*6;
            int levelunlocked = Preferences.getHighestLevelUnlocked();
			if(levelunlocked < 1)
			{
                Preferences.setHighestLevelUnlocked(1);
				levelunlocked = 1 ;
			}	
			for(int i=1;i<=6;i++)
			{
				if((potlevel+i) <= 20)
				{
					if(levelunlocked>=(potlevel+i))
					{
						((SpriteRenderer)GameObject.Find("pot"+i).renderer).sprite= starsprites[Preferences.getLevelStars(potlevel+i)];
					}
					else
					{
						((SpriteRenderer)GameObject.Find("pot"+i).renderer).sprite= starsprites[4];
					}
				}
				else
				{
					((SpriteRenderer)GameObject.Find("pot"+i).renderer).sprite=new Sprite();
				}
			}
		}
	}
	/// <summary>
	/// Moves to the next page, up to page 3, which holds levels 19 to 24 (only 19 and 20 are
	/// shown). SwipeRight stops at page 0.
	/// </summary>
	public static void SwipeLeft(){
		if(swipeposition<3){
			swipeposition++;
			swipepositionchanged = true;
			}
	}
	/// <summary>
	/// Only records the tap. It is handled in the next Update, and if several taps come before
	/// then, only the last one counts.
	/// </summary>
	public static void Touched(int pottouched){
		touchedpot = pottouched;
		touched = true;
	}
	public static void SwipeRight(){
		if(swipeposition > 0){
			swipeposition--;
			swipepositionchanged = true;
		}
	}
	/// <summary>
	/// Uses the same page and unlock test as the pots, and does nothing for locked levels or levels
	/// past 20.
	/// </summary>
	void ProcessTouch(int  potnumber)
	{
		
		
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}	
			if((potlevel+potnumber) <= 20)
			{
				if(levelunlocked>=(potlevel+potnumber))
				{
					audio.Play();
					PlayerPrefs.SetInt("level",(potlevel+potnumber));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
		
		
	}
	// Update is called once per frame
	void Update () {
		// Stars are redrawn before the pending touch is handled.
		LoadStars();
		
		
		if(touched)
		{
			touched = false;
			ProcessTouch(touchedpot);
		}
	}
}
