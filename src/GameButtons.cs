/*
 * Drives the in-game pause menu. Taps on pause, resume, restart and exit toggle the shared
 * Utility.gamepaused flag, swap the pause button and menu, and mute or unmute the music source.
 * Exit first shows a confirmation message box, and its Yes returns to a menu scene chosen by the
 * stored game type.
 */
using UnityEngine;

public class GameButtons : MonoBehaviour {

	public GameObject pausebutton;
	public GameObject resumebutton;
	public GameObject restartbutton;
	public GameObject exitbutton;
	public GameObject pausemenu;
	public MessageBox msgbx;


	void Start () {



		UIEventListener.Get (resumebutton).onClick += OnResumeClick;
		UIEventListener.Get (restartbutton).onClick += OnRestartClcik;
		UIEventListener.Get (exitbutton).onClick += OnExitClick;
		UIEventListener.Get (pausebutton).onClick += OnPauseClick;


	}

	void MessageBoxYes(){
		msgbx.Hide ();
		audio.Play (); 
		Utility.gamepaused = false;
		pausebutton.SetActive (true);
		pausemenu.SetActive (false);
		// Game type 1 goes to scene 0 and any other type to scene 3, the same choice the results
		// screen makes.
		int gametype = PlayerPrefs.GetInt ("gametype", 1);
		if (gametype == 1) {
			Application.LoadLevel (0);
		} else {
			Application.LoadLevel (3);
		}
	}



	void MessageBoxNo(){
		msgbx.Hide ();
		pausemenu.SetActive (true);
	}
	
	void OnPauseClick(GameObject o){

		audio.Play ();
		Utility.gamepaused = true;
		GameObject.Find ("game pages-12").GetComponent<AudioSource>().mute = true;
		pausebutton.SetActive (false);
		pausemenu.SetActive (true);
		
	}
	
	void OnResumeClick(GameObject o){

		audio.Play ();
		Utility.gamepaused = false;
		GameObject.Find ("game pages-12").GetComponent<AudioSource>().mute = false;
		pausebutton.SetActive (true);
		pausemenu.SetActive (false);
		
	}
	
	void OnRestartClcik(GameObject o){
		
		audio.Play (); 
		Utility.gamepaused = false;
		int level = PlayerPrefs.GetInt ("level", 0);
		int type = PlayerPrefs.GetInt ("gametype", 1);
		// Writes back the values just read, so scene 1 reloads with the same level and game type;
		// missing keys become level 0 and type 1.
		PlayerPrefs.SetInt ("level", level); 
		PlayerPrefs.SetInt ("gametype", type);
		pausebutton.SetActive (true);
		pausemenu.SetActive (false);
		Application.LoadLevel (1);
		
	}
	
	void OnExitClick(GameObject o){
		msgbx.removeEvents();
		msgbx.setInfo("Exit Game?","Are you sure you want to exit this game? You will lose all the gold coins earned in this level",
		              new EventDelegate(MessageBoxYes),new EventDelegate(MessageBoxNo));
		msgbx.Show();
		pausemenu.SetActive(false);
		
	}


	void Update(){

	

		
		//if a little hardware button is pressed 
		if (Input.GetKeyDown (KeyCode.Escape)) {

			// Escape only pauses and shows the menu; unlike OnPauseClick, it plays no sound and
			// leaves the music unmuted.
			Utility.gamepaused = true;
			pausebutton.SetActive(false);
			pausemenu.SetActive(true);
			
		}

	}


}
