/*
 * Scores items that enter the catcher's trigger. Each tag maps to a score change, and some also
 * change lives on the HUD found in Start. Reaching zero lives flags failure and loads scene 2.
 */
using UnityEngine;

public class FruitCatch : MonoBehaviour {

	private HUDScript hud;
	// Use this for initialization

	void Start () {
				// Success is preset here; only the zero-lives branch in OnTriggerEnter2D sets it
				// back to 0.
				PlayerPrefs.SetInt ("isSuccess", 1);
				hud = GameObject.Find ("Main Camera").GetComponent<HUDScript>();
				// With an extra life available, max lives becomes 6 and one stored extra life is
				// used up.
				if(Preferences.isExtraLivesAvailable()){
						hud.setMaxLives(6);
						Preferences.addExtraLives(-1);
				}
	}

	void  OnTriggerEnter2D (Collider2D other) {
				if (hud != null) {
						audio.Play ();
						// Starting at 5 means produce tags, which never call reduceLives, cannot
						// end the game; tomato just adds 100.
						int remLives = 5;
						int addScore = 0;
						if (other.tag.Equals ("tomato")) {
								addScore = 100;
						} else if (other.tag.Equals ("onion")) {
								addScore = 200;
						} else if (other.tag.Equals ("brocolli")) {
								addScore = 300;
						} else if (other.tag.Equals ("carrot")) {
								addScore = 400;
						} else if (other.tag.Equals ("garlic")) {
								addScore = 500;
						} else if (other.tag.Equals ("pepper")) {
								addScore = 600;
						} else if (other.tag.Equals ("cabbage")) {
								addScore = 700;
						} else if (other.tag.Equals ("knife1")) {
								remLives = hud.reduceLives (1);
								addScore = -95;
						} else if (other.tag.Equals ("knife2")) {
								remLives = hud.reduceLives (3);
								addScore = -241;
						} else if (other.tag.Equals ("bomb")) {
								remLives = hud.reduceLives (2);
								addScore = -187;
						} else if (other.tag.Equals ("dynamite")) {
								remLives = hud.reduceLives (7);
								addScore = -476;
						} else if(other.tag.Equals ("addlife")){
								remLives = hud.reduceLives(-1);
								addScore = 64;
						}

						hud.increaseScore (addScore);
						if (remLives <= 0) {
								PlayerPrefs.SetInt ("isSuccess", 0);
								Application.LoadLevel (2);
						}
				}
		// Removes the parent when present so the whole caught object goes; this runs even when hud
		// is null.
		if(other.gameObject.transform.parent)
		Destroy(other.gameObject.transform.parent.gameObject);
		else Destroy(other.gameObject);
	}
}
