/*
 * Keeps the in-game score and life icons. Start resets the static score and the stored
 * "currentscore", collects the icons life1 to life6, and shows the first Lives of them. Update
 * copies the score, and 1.2 times the score rounded up, into labels. OnDisable saves the score.
 */
using UnityEngine;
using System.Collections;

public class HUDScript : MonoBehaviour {
	public UILabel scorekeeper;
	public UILabel goldscore;
	ArrayList lives;
	int Lives=5;
	int maxLives = 5;
	public static int score=0;
	
	
	// Use this for initialization
	void Start () {
		score=0;
		PlayerPrefs.SetInt("currentscore",0);
		lives = new ArrayList();
		
		for (int i=1;i<=6;i++)
		{lives.Add(GameObject.Find("life"+i));}
		
		for (int i=0;i<Lives;i++)
		{((GameObject)lives[i]).SetActive(true);}
		
		for (int i=Lives;i<=5;i++)
		{((GameObject)lives[i]).SetActive(false);}
	}
	
	// Update is called once per frame
	void Update () {
		scorekeeper.text=score.ToString();
		// Rounds up: a score of 7 gives 84 / 10f = 8.4, shown as 9.
		goldscore.text=Mathf.CeilToInt(score*12/10f).ToString();
	}

	public void increaseScore(int addscore)
	{
		score+=addscore;
	}
	public void setMaxLives(int lives)
	{
		maxLives = lives;
		Lives = lives;
	}
	/// <summary>
	/// A negative argument adds lives. The result is clamped to the range 0 to maxLives before the
	/// icons are redrawn.
	/// </summary>
	public int reduceLives(int livess)
	{
		Lives-=livess;
		if (Lives<0){Lives=0;}
		if (Lives>maxLives){Lives = maxLives;}
		for (int i=0;i<Lives;i++){((GameObject)lives[i]).SetActive(true);}
		for (int i=Lives;i<=5;i++){((GameObject)lives[i]).SetActive(false);}
		return Lives;
	}
	void OnDisable()
	{
		PlayerPrefs.SetInt("currentscore",score);
	}
}
