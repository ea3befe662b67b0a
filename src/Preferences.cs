using UnityEngine;

/// <summary>
/// The saved game over PlayerPrefs: coins, the like, the share, the shop's unlocks, extra lives, and stars
/// and high score per level. Flags are stored as 1 or 0.
/// </summary>
public static class Preferences {

	public static int getCoins(){
		return PlayerPrefs.GetInt("coins",0);
	}

	public static void addCoins(int coins){
		PlayerPrefs.SetInt("coins",getCoins()+coins);
	}

	public static bool hasFBLiked(){
		return PlayerPrefs.GetInt("fbliked",0)==1;
	}

	public static void likeFB(){
		PlayerPrefs.SetInt("fbliked",1);
	}

	public static bool hasFBShared(){
		return PlayerPrefs.GetInt("fbshared",0)==1;
	}

	public static void shareFB(){
		PlayerPrefs.SetInt("fbshared",1);
	}

	public static bool isPepperUnlocked(){
		return PlayerPrefs.GetInt("pepperunlocked",0)==1;
	}

	public static void unLockPepper(){
		PlayerPrefs.SetInt("pepperunlocked",1);
	}

	public static bool isBonusLivesActivated(){
		return PlayerPrefs.GetInt("bonuslives",0)==1;
	}

	public static void setBonusLivesActivated(bool activated){
		PlayerPrefs.SetInt("bonuslives",activated?1:0);
	}

	public static bool isInfiniteUnlocked(){
		return PlayerPrefs.GetInt("infiniteunlocked",0)==1;
	}

	public static void setInfiniteUnlocked(bool unlocked){
		PlayerPrefs.SetInt("infiniteunlocked",unlocked?1:0);
	}

	/// <summary>
	/// A negative count uses lives up, as FruitCatch does with -1 at the start of a round.
	/// </summary>
	public static void addExtraLives(int lives){
		PlayerPrefs.SetInt("extralives",PlayerPrefs.GetInt("extralives",0)+lives);
	}

	public static bool isExtraLivesAvailable(){
		return PlayerPrefs.GetInt("extralives",0)>0;
	}

	public static void removeAds(){
		PlayerPrefs.SetInt("removeads",1);
	}

	public static int getHighestLevelUnlocked(){
		return PlayerPrefs.GetInt("highestlevel",0);
	}

	public static void setHighestLevelUnlocked(int level){
		PlayerPrefs.SetInt("highestlevel",level);
	}

	public static int getLevelStars(int level){
		return PlayerPrefs.GetInt("stars"+level,0);
	}

	public static void setLevelStars(int level, int stars){
		PlayerPrefs.SetInt("stars"+level,stars);
	}

	public static int getLevelHighScore(int level){
		return PlayerPrefs.GetInt("highscore"+level,0);
	}

	public static void setLevelHighScore(int level, int score){
		PlayerPrefs.SetInt("highscore"+level,score);
	}
}
