/*
 * Handles Escape or a touch on a collider tagged "back" by either showing an exit confirmation
 * through msgbx or loading level LoadLevel. Both confirmation callbacks set respond false, and
 * Update then skips all input until about 0.7 seconds have passed.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	public int LoadLevel;
	public bool ExitApplication;
	private bool showexit;

	public MessageBox msgbx;
	float counttime;

	public string backtext = "Exit";

	private bool respond = true;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!respond)
		{
			counttime += Time.deltaTime;
			// At 60 frames per second, this pause lasts about 42 frames.
			if(counttime >= .7f)
			{
				respond = true;
			}
			return;
		}
		else
		{
			counttime = 0.0f;
		}
		// Uses the first TextMesh on this object or its children, and throws if there is none.
		transform.GetComponentsInChildren<TextMesh>()[0].text = backtext;

		if(Input.GetKeyDown(KeyCode.Escape) && respond)
		{
			
			if(ExitApplication)
			{
				showexit = true;
				msgbx.removeEvents();
				msgbx.setMessageBoxEvents(new EventDelegate(YesButton), new EventDelegate(NoButton));	
				string message = "Are you sure you want to exit this game?";
				msgbx.setInfo("Exit", message);
				msgbx.Show();
			}else{
				Application.LoadLevel(LoadLevel);
			}
		}
		// Only the first touch is ray-cast, in every frame it is held, and no touch counts in the
		// first second after a level loads.
		if (Input.touchCount> 0 && Time.timeSinceLevelLoad > 1.0f && respond) {


			Ray ray = Camera.main.ScreenPointToRay( Input.GetTouch(0).position );
			RaycastHit hit = new RaycastHit();

			if(Physics.Raycast(ray,out hit))
			{	
				if(hit.collider.tag == "back")
				{
					if(ExitApplication)
					{
						showexit = true;
						msgbx.removeEvents();
						msgbx.setMessageBoxEvents(new EventDelegate(YesButton), new EventDelegate(NoButton));	
						string message = "Are you sure you want to exit this game?";
						msgbx.setInfo("Exit", message);
						msgbx.Show();
					}else{
						Application.LoadLevel(LoadLevel);
					}
				}
			}
		}
	}

	public void YesButton()
	{
		Application.Quit();
		respond = false;
		msgbx.Hide();
	}

	public void NoButton()
	{

		respond = false;
		msgbx.Hide();
	}
}
