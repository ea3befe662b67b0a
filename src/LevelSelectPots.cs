/*
 * Fills one page of six level "pots" in the level-select screen from stored progress, and turns
 * taps into level launches. Page p, set by swipeposition, covers levels 6p+1 to 6p+6, and levels
 * above 20 are hidden. OnEnable first sets each pot's sprite by star count or lock state, then
 * sets each label, then re-registers the click handlers. Each OnPotNClick repeats the page and
 * unlock test by itself before writing the chosen level to PlayerPrefs and loading scene 1.
 */
using UnityEngine;

public class LevelSelectPots : MonoBehaviour {
	
	/// <summary>
	/// Page index of six pots. Valid values give levels up to 20, so 0 to 3 is the useful range.
	/// </summary>
	public int swipeposition;
	public UISprite pot1;
	public UISprite pot2;
	public UISprite pot3;
	public UISprite pot4;
	public UISprite pot5;
	public UISprite pot6;
	public UILabel txt1;
	public UILabel txt2;
	public UILabel txt3;
	public UILabel txt4;
	public UILabel txt5;
	public UILabel txt6;
	string[] starsprites;
	public LevelSelectPots()
	{
	}
	private void OnEnable()
	{
		// Index 0 to 3 is the star count and index 4 is the locked look, so getLevelStars must
		// return 0 to 3.
		starsprites = new string[]{"tomatoes0","tomatoes1","tomatoes2","tomatoes3","tomatoeslocked"};
		
		// Example: with swipeposition 3, potlevel is 18. Pots 1 and 2 show levels 19 and 20, and
		// pots 3 to 6 (levels 21 to 24) are hidden.
		int potlevel = swipeposition*6;
		int levelunlocked = Preferences.getHighestLevelUnlocked();
		// A stored value below 1 is corrected to 1 and saved, so level 1 is always unlocked.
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
					switch(i)
					{
					case 1:
							pot1.spriteName = starsprites[Preferences.getLevelStars(potlevel+i)];
							break;
					case 2:
							pot2.spriteName = starsprites[Preferences.getLevelStars(potlevel+i)];
							break;
					case 3:
							pot3.spriteName = starsprites[Preferences.getLevelStars(potlevel+i)];
							break;
					case 4:
							pot4.spriteName = starsprites[Preferences.getLevelStars(potlevel+i)];
							break;
					case 5:
							pot5.spriteName = starsprites[Preferences.getLevelStars(potlevel+i)];
							break;
					case 6:
							pot6.spriteName = starsprites[Preferences.getLevelStars(potlevel+i)];
							break;
					default:
							break;
					}
				}
				else
				{
					switch(i)
					{
						case 1:
								pot1.spriteName = starsprites[4];
								break;
						case 2:
								pot2.spriteName = starsprites[4];
								break;
						case 3:
								pot3.spriteName = starsprites[4];
								break;
						case 4:
								pot4.spriteName = starsprites[4];
								break;
						case 5:
								pot5.spriteName = starsprites[4];
								break;
						case 6:
								pot6.spriteName = starsprites[4];
								break;
						default:
								break;
					}
				}
			}
			else
			{
				// Pots past level 20 are switched off. No code in this class switches them back
				// on.
				switch(i)
					{
						case 1:
								pot1.gameObject.SetActive(false);
								break;
						case 2:
								pot2.gameObject.SetActive(false);
								break;
						case 3:
								pot3.gameObject.SetActive(false);
								break;
						case 4:
								pot4.gameObject.SetActive(false);
								break;
						case 5:
								pot5.gameObject.SetActive(false);
								break;
						case 6:
								pot6.gameObject.SetActive(false);
								break;
						default:
								break;
					}
			}
		}
		// Unlocked pots get "#" plus the level number and locked ones get empty text. Pots past
		// level 20 are already hidden, so their text is left as it was.
		for(int i=1;i<=6;i++)
		{
			if((potlevel+i) <= 20)
			{
				if(levelunlocked>=(potlevel+i))
				{
					switch(i)
					{
					case 1:
							txt1.text="#"+(potlevel+i);
							break;
					case 2:
							txt2.text="#"+(potlevel+i);
							break;
					case 3:
							txt3.text="#"+(potlevel+i);
							break;
					case 4:
							txt4.text="#"+(potlevel+i);
							break;
					case 5:
							txt5.text="#"+(potlevel+i);
							break;
					case 6:
							txt6.text="#"+(potlevel+i);
							break;
					}
				}
				else
				{
					switch(i)
					{
						case 1:
								txt1.text=string.Empty;
								break;
						case 2:
								txt2.text=string.Empty;
								break;
						case 3:
								txt3.text=string.Empty;
								break;
						case 4:
								txt4.text=string.Empty;
								break;
						case 5:
								txt5.text=string.Empty;
								break;
						case 6:
								txt6.text=string.Empty;
								break;
					}
				}
			}
		}
		// Taken off first, so enabling the page again does not add the handlers twice.
		UIEventListener.Get(pot1.gameObject).onClick -= OnPot1Click;
		UIEventListener.Get(pot2.gameObject).onClick -= OnPot2Click;
		UIEventListener.Get(pot3.gameObject).onClick -= OnPot3Click;
		UIEventListener.Get(pot4.gameObject).onClick -= OnPot4Click;
		UIEventListener.Get(pot5.gameObject).onClick -= OnPot5Click;
		UIEventListener.Get(pot6.gameObject).onClick -= OnPot6Click;
		UIEventListener.Get(pot1.gameObject).onClick += OnPot1Click;
		UIEventListener.Get(pot2.gameObject).onClick += OnPot2Click;
		UIEventListener.Get(pot3.gameObject).onClick += OnPot3Click;
		UIEventListener.Get(pot4.gameObject).onClick += OnPot4Click;
		UIEventListener.Get(pot5.gameObject).onClick += OnPot5Click;
		UIEventListener.Get(pot6.gameObject).onClick += OnPot6Click;
			
	}

	/// <summary>
	/// The unlock is checked again at click time, so taps on locked or hidden pots do nothing. On
	/// success the level and game type are written before the scene at build index 1 is loaded.
	/// </summary>
	void OnPot1Click(GameObject o)
	{
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}
		if((potlevel+1) <= 20)
			{
				if(levelunlocked>=(potlevel+1))
				{
					PlayerPrefs.SetInt("level",(potlevel+1));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
	}

	/// <summary>
	/// Same as OnPot1Click, for the second pot on the page (level 6p+2).
	/// </summary>
	void OnPot2Click(GameObject o)
	{
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}
		if((potlevel+2) <= 20)
			{
				if(levelunlocked>=(potlevel+2))
				{
					PlayerPrefs.SetInt("level",(potlevel+2));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
	}
	/// <summary>
	/// Same as the other pot handlers, for level 6p+3.
	/// </summary>
	void OnPot3Click(GameObject o)
	{
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}
		if((potlevel+3) <= 20)
			{
				if(levelunlocked>=(potlevel+3))
				{
					// Needs an AudioSource on this GameObject. Only this handler plays one before
					// loading.
					audio.Play();
					PlayerPrefs.SetInt("level",(potlevel+3));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
	}
	/// <summary>
	/// Same pattern, for level 6p+4.
	/// </summary>
	void OnPot4Click(GameObject o)
	{
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}
		if((potlevel+4) <= 20)
			{
				if(levelunlocked>=(potlevel+4))
				{
					PlayerPrefs.SetInt("level",(potlevel+4));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
	}
	/// <summary>
	/// Same pattern, for level 6p+5.
	/// </summary>
	void OnPot5Click(GameObject o)
	{
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}
		if((potlevel+5) <= 20)
			{
				if(levelunlocked>=(potlevel+5))
				{
					PlayerPrefs.SetInt("level",(potlevel+5));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
	}
	/// <summary>
	/// Same pattern, for level 6p+6.
	/// </summary>
	void OnPot6Click(GameObject o)
	{
		int potlevel = swipeposition*6;
        int levelunlocked = Preferences.getHighestLevelUnlocked();
		if(levelunlocked < 1)
		{
            Preferences.setHighestLevelUnlocked(1);
			levelunlocked = 1 ;
		}
		if((potlevel+6) <= 20)
			{
				if(levelunlocked>=(potlevel+6))
				{
					PlayerPrefs.SetInt("level",(potlevel+6));
					PlayerPrefs.SetInt("gametype",Constants.ARCADE);
					Application.LoadLevel(1);
				}
			}
	}
}
