using UnityEngine;

public class CameraScroll : MonoBehaviour {

	public float maxXposition = 30.92F;
	public float minXposition;

	private Vector2 fingerStartPos = Vector2.zero;

	private float fingerStartTime =0.0f;
	
	private bool isSwipe = false;
	private float minSwipeDist = 50f;
	private float maxSwipeTime = 0.5f;
	private float maxClickDist = 3f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount  == 0) {
			return;
		}
		
		// Every touch is handled, so several moving fingers each shift the camera, and all share
		// one start time and start position.
		foreach (Touch touch in Input.touches) {
			
			switch(touch.phase){
			case TouchPhase.Began:
				/* this is a new touch */
				isSwipe = true;
				fingerStartTime =Time.time;
				fingerStartPos = touch.position;
				break;
				
			case TouchPhase.Canceled:
				/* the touch has been cancelled */
				isSwipe = false;
				break;
				
			case TouchPhase.Moved: // touch is moving
				Debug.Log("touch delta x = "+touch.deltaPosition.x);
				Debug.Log("transform ="+transform.position);
				// Drag pixels are scaled by 0.01 and applied opposite to the finger, so a 100 px
				// drag right moves the camera 1 unit left.
				float newPos = transform.position.x - (touch.deltaPosition.x*.01f);

				// A step that would leave the limits is dropped whole, not clamped. At x 30.5, a
				// -50 px drag gives 31.0 and is skipped, leaving the camera short of 30.92.
				if(newPos >= minXposition && newPos <= maxXposition)
				{
					transform.position = new Vector3(transform.position.x - (touch.deltaPosition.x*.01f),transform.position.y, transform.position.z);
				}
				break;
				
				
			case TouchPhase.Stationary:
				/* do something assuming that the touch finger has been
					previously placed on screen and not moved */
				break;
				
				
			case TouchPhase.Ended:
				/* the finger is moving from screen */
				
				float gestureTime =Time.time-fingerStartTime;
				float gestureDist = (touch.position - fingerStartPos).magnitude;
				
				
				// A swipe must end within 0.5 s and more than 50 px from where it began.
				if(isSwipe && gestureTime< maxSwipeTime && gestureDist > minSwipeDist){
					Vector2 direction =touch.position - fingerStartPos;
					
					// the swipe is horizontal:
					Vector2 swipeType =Vector2.zero;
					// An exact tie between the axes counts as vertical.
					if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
						swipeType = Vector2.right * Mathf.Sign(direction.x);
					else
						swipeType = Vector2.up * Mathf.Sign(direction.y);

					if(swipeType.x !=0.0f){
						if(swipeType.x >0.0f){
							/* MOVE RIGHT */
						}
						else{
							/* MOVE LEFT */
						}
					}
					
					if(swipeType.y !=0.0f){
						if(swipeType.y>0.0f){
							/* MOVE UP */
						}
						else{
						/* MOVE DOWN */
						}
					}
					
				}
				else if(isSwipe){
					/* the tap/click event */
					Vector2 directions = touch.position - fingerStartPos;
					if(Mathf.Sqrt(directions.x * directions.x + directions.y * directions.y)< maxClickDist){
						
					}
				}
				
				
				
				break;
			}
		}
	}
}
