/*
 * Moves this object sideways to follow the pointer while the game is not paused, keeping x within
 * -7 to 7 world units.
 */
using UnityEngine;
public class TouchScript : MonoBehaviour
{
	// Update is called once per frame
	void Update () {
     if (Utility.gamepaused==false)
	 {      
		
			// Mouse input runs first; a touch in the same frame then overrides it, using only the
			// first touch.
			if (Input.GetMouseButton(0))  
			{
				float x_axis_coord=Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
				
				if(x_axis_coord >= -7f && x_axis_coord <=7f)
					transform.position = new Vector3(x_axis_coord, transform.position.y, transform.position.z);
				else if(x_axis_coord< -7f)
					transform.position = new Vector3(-7.0f, transform.position.y, transform.position.z);
				else if(x_axis_coord>7f)
					transform.position = new Vector3(7.0f, transform.position.y, transform.position.z);
			}

		 if (Input.touchCount == 0)
			return; 
		
		 // Any exception in the touch block is swallowed, leaving the position as it was.
		 try
		 {
		
		float x_axis_coord=Camera.main.ScreenToWorldPoint(Input.touches[0].position).x;
				
		// These bounds are exclusive, so a touch at exactly -7 or 7 leaves the position unchanged.
		if (x_axis_coord > -7f && x_axis_coord < 7f) 
            transform.position = new Vector3(x_axis_coord, transform.position.y, transform.position.z);
        else if (x_axis_coord < -7f)
			transform.position = new Vector3(-7.0f, transform.position.y, transform.position.z);
		  else if (x_axis_coord > 7f)
			transform.position = new Vector3(7.0f, transform.position.y, transform.position.z);
		 }
		 catch
		 {}
		}
	}
}
