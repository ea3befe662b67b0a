using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dialog on its own NGUI panel, shared by several scripts: each adds its Yes and No callbacks after
/// removeEvents has dropped the last ones, and a click on yes or no runs the callbacks held then.
/// </summary>
public class MessageBox : MonoBehaviour {

	public UILabel title;
	public UILabel message;
	public UIButton yes;
	public UIButton no;

	private List<EventDelegate> yesEvents = new List<EventDelegate>();
	private List<EventDelegate> noEvents = new List<EventDelegate>();

	void Start () {
		UIEventListener.Get (yes.gameObject).onClick += OnYesClick;
		UIEventListener.Get (no.gameObject).onClick += OnNoClick;
	}

	public void setInfo(string title, string message){
		this.title.text = title;
		this.message.text = message;
	}

	public void setInfo(string title, string message, EventDelegate yes, EventDelegate no){
		setInfo (title, message);
		setMessageBoxEvents (yes, no);
	}

	public void setMessageBoxEvents(EventDelegate yes, EventDelegate no){
		yesEvents.Add (yes);
		noEvents.Add (no);
	}

	public void removeEvents(){
		yesEvents.Clear ();
		noEvents.Clear ();
	}

	public void Show(){
		gameObject.SetActive (true);
	}

	public void Hide(){
		gameObject.SetActive (false);
	}

	void OnYesClick(GameObject o){
		foreach (EventDelegate e in yesEvents.ToArray())
			e.Execute ();
	}

	void OnNoClick(GameObject o){
		foreach (EventDelegate e in noEvents.ToArray())
			e.Execute ();
	}
}
