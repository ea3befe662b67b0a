using UnityEngine;

public class EndLevelTouchScript : MonoBehaviour {
	private int level;
	private int gold;
	private int gold1;
	private int gold2;
	private int score = 15300;
	private int gametype = 1;

	string comment = "";




	/// <summary>
	/// the stars sprites will be used to see how many stars were achieved
	/// </summary>
	static Sprite[] starsprites;

	/// <summary>
	/// The buttompress sound.
	/// </summary>
	public AudioClip buttompress;
	/// <summary>
	/// The applause sound.
	/// </summary>
	public AudioClip applause;
	/// <summary>
	/// If the player has not completed the level, the boo sound will be played 
	/// as an odviouus justification.
	/// Obviously, he boo signifies they didn't pass the level as opposed
	/// to the applause applause signifying they passed the level.
	/// </summary>
	public AudioClip boo;

	void Start () {
	
		//check to see if the player has won the level
		int success = PlayerPrefs.GetInt("isSuccess",0);
		gametype = PlayerPrefs.GetInt("gametype",1);
		level = PlayerPrefs.GetInt("currentlevel",0);
		
		int maxscore = PlayerPrefs.GetInt("maxpossiblescore",0);
		score = PlayerPrefs.GetInt("currentscore",0);


		// In story mode a score below a fifth of the max possible score counts as a fail even if
		// the level reported success; for example, a max of 10000 means a score under 2000 fails.
		if (score < (int)(maxscore/5f) && gametype==Constants.ARCADE) {
			success = 0;
		}


		if (gametype == Constants.ARCADE) {
			if (success == 1) {
				GameObject.Find ("levelpassed").GetComponent<TextMesh> ().text = "LEVEL " + level + " PASSED";
			} else {
				GameObject.Find ("levelpassed").GetComponent<TextMesh> ().text = "LEVEL " + level + " FAILED";
			}
		} else {
			GameObject.Find ("levelpassed").GetComponent<TextMesh> ().text = "GAME OVER";
		}
		//check if the player is to receive the applause or boo audioclips
		if(success == 1)
			audio.PlayOneShot(applause);
		else
			audio.PlayOneShot(boo);
		
		// Stars, unlocking and story gold only happen on a story-mode pass. A failed story run and
		// any endless run skip them and hide the next button.
		if(success == 1 && gametype==Constants.ARCADE){
			//just in case the asset bundle unloads them and destroys them
			starsprites = new Sprite[]{
				Resources.Load<Sprite> ("Sprites/tomatoes0"),
				Resources.Load<Sprite> ("Sprites/tomatoes1"),
				Resources.Load<Sprite> ("Sprites/tomatoes2"),
				Resources.Load<Sprite> ("Sprites/tomatoes3")
			};
			

			// The unlock value only ever rises, so replaying an earlier level never lowers the
			// highest unlocked level.
			if (Preferences.getHighestLevelUnlocked() < level + 1) {
				Preferences.setHighestLevelUnlocked (level + 1);
			}
			
			
			//what are we going to show for our number of stars achieved
			int valueToDisplayStarAchieved = setStarsCoins(level,maxscore,score);
			//assuming that it's 3 or less we're going to use it to display the number of stars the player achieved
			if(valueToDisplayStarAchieved <= 3){
				(GameObject.Find("pot1").renderer as SpriteRenderer).sprite = starsprites[valueToDisplayStarAchieved];
			}
		
			//checking if the player did not pass the level in story mode
		}else if(success == 0 && gametype == Constants.ARCADE){
			GameObject.Find ("next").SetActive (false);

		}else if(gametype == 1){
			// Endless gold is the score times 1.2 rounded up, so a score of 5000 gives 6000 gold.
			// It has no star bonus.
			gold = Mathf.CeilToInt(score * 12 / 10f);
			Preferences.addCoins(gold); 
			comment = gtInifiniteComment();
			GameObject.Find ("next").SetActive (false);
		}
		
		
		//set the texts
		GameObject.Find ("score").GetComponent<TextMesh>().text = "Score " + score;
		
		if (gametype == 1) {
			GameObject.Find ("gold").GetComponent<TextMesh>().text = "Gold " + gold;
		}else if(gold2 == 0){
			GameObject.Find ("gold").GetComponent<TextMesh>().text = "Gold " + gold;		//gold variable signifies the total gold achieved during storymode
		}else{
			GameObject.Find ("gold").GetComponent<TextMesh>().text = "Gold " + gold1 + " + " + gold2 +" BONUS";
		}

		if(gametype == Constants.ARCADE){
			GameObject.Find ("comment").GetComponent<TextMesh>().text = ""; //no comment in storymode yet.
		}else{
			GameObject.Find ("comment").GetComponent<TextMesh>().text = comment;
		}
	}
	
	/// <summary>
	/// Works out stars from 0 to 3, saves the best stars and high score for the level, then adds
	/// base plus bonus gold. Only call this on a story pass, because it adds coins.
	/// </summary>
	private int setStarsCoins(int level, int totalpointsachievable, int score){

		
		//ok so this section checks if the score the player achieved was high enough to earn stars
		//a way to do this is to assign a different weighted value to the score such that you may
		//get 3 stars only for score comparisions like:			score >= 9/10 * totalpossiblescore
		
		//however, i thought that the stars given should be proportional to what was accomplished its not really
		//fair to give 3 stars for an average score
		
		//score below quarter of total possible score	= 0
		//score under a third of total score = 1
		//score under total/1.3 of total score = 2
		//score over all of the above				 = 3
		
		int starsachieved = 0;
		
		
		// Each boundary is truncated to an int. With a total of 12000, 3000 to 3999 gives 1 star,
		// 4000 to 9229 gives 2, and 9230 or more gives 3.
		if (score < (int)(totalpointsachievable / 3.0f) && score >= (int)(totalpointsachievable / 4.0f)) {
			starsachieved = 1;
		} else if (score < (int)(totalpointsachievable / 1.3f) && score >= (int)(totalpointsachievable / 3.0f)) {
			starsachieved = 2;
		} else if (score >= (int)(totalpointsachievable / 1.3f)) {
			starsachieved = 3;
		}
		
		// A stored value above 3 is treated as corrupt and overwritten, even when the new star
		// count is lower.
		if (Preferences.getLevelStars (level) < starsachieved || //if they player already achieved stars
			Preferences.getLevelStars (level) > 3)//if PlayerPrefs.GetInt is reading a very big or negative number
		{
				Preferences.setLevelStars (level, starsachieved);
		}
		
		//set the high score of the level achieved for records
		if (Preferences.getLevelHighScore (level) < score) {
			Preferences.setLevelHighScore (level, score);
		}

		// The bonus is the score times stars over 3. With a score of 6000 and 2 stars, that is
		// 7200 plus 4000, so 11200 gold. This must equal gold1 plus gold2.
		gold = starsachieved == 0 ? Mathf.CeilToInt(score * 12 / 10f) : Mathf.CeilToInt(score * 12 / 10f)+ 
							Mathf.CeilToInt(score * (starsachieved/3f));
		gold1 = Mathf.CeilToInt(score * 12 / 10f); // variables for displaying gold title in scene will not be used elsewhere
		gold2 = starsachieved == 0 ? 0 : Mathf.CeilToInt(score * (starsachieved/3f));

		Preferences.addCoins(gold); 
		return starsachieved;

	}


	/// <summary>
	/// Thresholds are checked in rising order, so the first upper bound the score is below picks
	/// the comment. Scores of 30000 or more fall through to the last one.
	/// </summary>
	string gtInifiniteComment(){
		string ret = "";
		if (score < 1000)
			ret = "Perchance you have joined the wrong profession";
		else if (score < 2000)
			ret = "Extra hot chilli to hide the taste, please";
		else if (score < 4000)
			ret = "Too many cooks hath spoilt the broth";
		else if (score < 6000)
			ret = "I'll let this one slide";
		else if (score < 8000)
			ret = "The broth was a tad too thin";
		else if (score < 10000)
			ret = "The sauce was good";
		else if (score < 12000)
			ret = "Acceptable";
		else if (score < 16000)
			ret = "There is hope after all";
		else if (score < 20000)
			ret = "Mmm, riveting course";
		else if (score < 25000)
			ret = "Sizzling sausages! Nice.";
		else if (score < 30000)
			ret = "My tongue has just visited Wonderland";
		else 
			ret = "Excellent meal";

		return ret;
	}


	/*
	 * wait some time before reading any command that will take the player to another scene
	 * this is to prevent the player from pressing any button prior to seeing the results of the level
	 */
	float counttime = 0f;
	bool respond = false;
	/// <summary>
	/// Input is ignored for 0.7 seconds after the scene loads, so a touch still held from gameplay
	/// cannot skip the results.
	/// </summary>
	void Update(){
		
		if (!respond) {
			counttime += Time.deltaTime;
			if(counttime >= 0.7f)
				respond = true;
			return;
		} else {
			counttime = 0f;
		}
		
		// Escape leads to the same scene as the return-to-levels button: scene 0 for endless mode,
		// scene 3 for story mode.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(gametype == 1){
				Application.LoadLevel(0);
			}else{
				Application.LoadLevel(3);
			}
			
		}
		
		
		//now the player has possibly pressed some button in the results menu
		//get coordinates of the touch
		if (Input.touchCount == 0)
			return;
		
		Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (ray, out hit)) {
			//player pressed next level button
			if(hit.collider.gameObject.name == "next"){
			
				//play press audio and go to next level

				audio.PlayOneShot(buttompress);
				//load the next level in the playerpref
				PlayerPrefs.SetInt("level",level+1);
				// Next always starts story mode, since the next button is only left active on a
				// story pass.
				PlayerPrefs.SetInt("gametype",Constants.ARCADE);
				Application.LoadLevel(1);
			}
			//player pressed the restart level button
			else if(hit.collider.gameObject.name == "restart"){
				
				audio.PlayOneShot(buttompress);
				//reload the same level in the playerpref
				PlayerPrefs.SetInt("level",level);
				PlayerPrefs.SetInt("gametype",gametype);
				Application.LoadLevel(1);
			}
			//player pressed to return to levels button
			else if(hit.collider.gameObject.name == "returnlevels"){
			
				audio.PlayOneShot(buttompress);
				if(gametype == 1){
					Application.LoadLevel(0);
				}else{
					Application.LoadLevel(3);
				}
			}
		}
	}
}
