/*
 * Runs the in-game coin shop panel. Each purchase handler checks the saved coin balance against a
 * fixed price. If the balance is enough, it deducts the coins, records the item in Preferences,
 * hides that button and refreshes the coin label. If not, it stores the price and shortfall in
 * shared fields and opens a message box. In that box, Yes loads another scene and No returns to
 * the shop. OnEnable reads the same Preferences flags, so buttons for items already bought stay
 * hidden when the panel reopens.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
	public MessageBox msgbx;
	public UIButton btnactivatebonuslives;
	public UIButton btnunlockinfinite;
	public UIButton btngetextralife;
	public UIButton btnUnlockPepper;
	public UIButton btnlikeus;
	public UILabel goldcoins;
	public GameObject thispanel;

	public AudioClip buttonpressed;

	/// <summary>
	/// Set by a purchase handler just before ShowDeficitMessage reads them into its text. For
	/// example, 450000 coins against the 600000 bonus-lives price gives deficit 150000.
	/// </summary>
	int required;
	int deficit;

	/// <summary>
	/// Runs every time the panel is enabled, and before Start the first time, so the owned-item
	/// checks are repeated on each reopening.
	/// </summary>
	void OnEnable ()
	{
		if (Preferences.hasFBLiked ())
			btnlikeus.gameObject.SetActive (false);
		if (Preferences.isPepperUnlocked ())
			btnUnlockPepper.gameObject.SetActive (false);		
		if (Preferences.isBonusLivesActivated ())
			btnactivatebonuslives.gameObject.SetActive (false);
		if (Preferences.isInfiniteUnlocked ())
			btnunlockinfinite.gameObject.SetActive (false);
		if (Preferences.isExtraLivesAvailable ())
			btngetextralife.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{
		// Listeners are added once here rather than in OnEnable, so reopening the panel does not
		// attach each handler a second time.
		UIEventListener.Get (btnactivatebonuslives.gameObject).onClick += this.OnBonusLivesClick; 
		UIEventListener.Get (btnunlockinfinite.gameObject).onClick += this.OnUnlockInfiniteClick;   
		UIEventListener.Get (btngetextralife.gameObject).onClick += this.OnGetExtraLifeClick;  
		UIEventListener.Get (btnUnlockPepper.gameObject).onClick += this.OnUnlockPepperClick;  
		UIEventListener.Get (btnlikeus.gameObject).onClick += this.OnLikeUsClick;

		goldcoins.text = Preferences.getCoins ().ToString ();
	}

	void OnBonusLivesClick (GameObject o)
	{
		// A shortfall only records numbers and asks the player. Coins are taken only in the else
		// branch, where the balance is at least the price, so the deduction cannot take it below
		// zero.
		if (Preferences.getCoins () < 600000) {
			required = 600000;
			deficit = 600000 - Preferences.getCoins ();
			ShowDeficitMessage ();
		} else {
			Preferences.addCoins (-600000);
			Preferences.setBonusLivesActivated (true);
			btnactivatebonuslives.gameObject.SetActive (false);
			goldcoins.text = Preferences.getCoins ().ToString ();
		}

	}

	void OnUnlockInfiniteClick (GameObject o)
	{	
		if (Preferences.getCoins () < 200000) {
			required = 200000;
			deficit = 200000 - Preferences.getCoins ();
			ShowDeficitMessage ();
		} else {//do purchase
			Preferences.addCoins (-200000);
			Preferences.setInfiniteUnlocked (true);
			// The button is looked up by its scene object name rather than through the field.
			// GameObject.Find returns only active objects, and the button is active since it was
			// just clicked.
			GameObject.Find ("unlockinfinitelevel").SetActive (false);
			goldcoins.text = Preferences.getCoins ().ToString ();
		}
	}

	void OnGetExtraLifeClick (GameObject o)
	{
		if (Preferences.getCoins () < 150000) {		
			required = 150000;
			deficit = 150000 - Preferences.getCoins ();
			ShowDeficitMessage ();
		} else {//do purchase
			Preferences.addCoins (-150000);
			// For 150000 coins the player gets three extra lives. The count is added through
			// Preferences rather than set as a flag.
			Preferences.addExtraLives (3);			
			GameObject.Find ("getextralife").SetActive (false);
			goldcoins.text = Preferences.getCoins ().ToString ();
		}
	}

	void OnUnlockPepperClick (GameObject o)
	{
		if (Preferences.getCoins () < 1200000) {
			required = 1200000;
			deficit = 1200000 - Preferences.getCoins ();
			ShowDeficitMessage ();
		} else {//do purchase
			Preferences.addCoins (-1200000);
			Preferences.unLockPepper ();
			GameObject.Find ("unlockpepper").SetActive (false);
			goldcoins.text = Preferences.getCoins ().ToString ();
		}
	}

	/// <summary>
	/// This handler has no price check and pays 20000 coins. Setting the liked flag first is what
	/// makes OnEnable hide this button on later openings.
	/// </summary>
	void OnLikeUsClick (GameObject o)
	{
		audio.PlayOneShot (buttonpressed);
		Preferences.likeFB ();
		Preferences.addCoins (20000);
		GameObject.Find ("likeus").SetActive (false);
		Application.OpenURL(Utility.FBADRESS);
		goldcoins.text = Preferences.getCoins ().ToString ();
	}

	void ShowDeficitMessage ()
	{
		string msg = "That item costs " + required + " Gold Coins. You have " + Preferences.getCoins () + " Gold Coins. You need " + deficit + " more Gold Coins. Do you wish to get more coins?";

		// Clears whatever events the box already holds before attaching this shop's Yes and No
		// handlers.
		msgbx.removeEvents ();
		msgbx.setMessageBoxEvents (new EventDelegate (this.YesButton), new EventDelegate (this.NoButton));
		msgbx.setInfo ("Get Coins", msg);
		msgbx.Show ();
		// The shop is hidden while the box is open. Both YesButton and NoButton turn it back on.
		thispanel.SetActive (false);

	}

	void YesButton ()
	{
		msgbx.Hide ();
		thispanel.SetActive (true);
		// Loads the scene with build index 5. The panel is reactivated first, as in NoButton.
		Application.LoadLevel (5);
	}

	void NoButton ()
	{
		thispanel.SetActive (true);
		msgbx.Hide ();
	}
}
