/*
 * Handles a close button: if ExitApplication is set, it asks for confirmation in a message box
 * before quitting; otherwise it loads the scene numbered LoadLevel.
 */
using UnityEngine;

public class ExitScript : MonoBehaviour {

	public UIButton XExit;
	public int LoadLevel;
	public MessageBox msgbx;
	public bool ExitApplication = false;

	void Start () {
		UIEventListener.Get (XExit.gameObject).onClick += OnExitClick;
	}
	
	private void OnExitClick(GameObject o){
		if (ExitApplication) {
			// Handlers are reset before Yes and No are attached to the shared message box.
			msgbx.removeEvents();
			msgbx.setMessageBoxEvents(new EventDelegate(YesButton),new EventDelegate(NoButton));
			string message = "Are you sure you want to exit this game?";
			msgbx.setInfo("Exit", message);
			msgbx.Show();
		} else {
			Application.LoadLevel (LoadLevel);
		}
	}
	
	public void YesButton(){
		Application.Quit ();
		msgbx.Hide ();
	}
	
	public void NoButton(){
		msgbx.Hide ();
	}
}
