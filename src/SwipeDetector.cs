/*
 * Turns touches into level-select input: a quick horizontal swipe calls LoadLevelSelect.SwipeRight
 * or SwipeLeft. A near-stationary tap that ray-casts onto an object named pot1–pot6 or txt1–txt6
 * calls LoadLevelSelect.Touched with that number. All touches share one start time and position,
 * overwritten at each Began phase.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
    //for detecting swipe
   
	float fingerStartTime = 0.0f;
  
	Vector2 fingerStartPos = Vector2.zero;
  
	bool isSwipe = false;
	/// <summary>
	/// A swipe must travel over 50 pixels in under 0.5 s; a tap must move under 3 pixels.
	/// </summary>
	float minSwipeDist=50f;
	float maxSwipeTime=0.5f;
	float maxClickDist=3f;
	void Start() {

    }
    
    void OnGUI() {
   
    }
    
    // Update is called once per frame
    void Update() {
		//detects swipe
		if (Input.touchCount == 0)
          return; 
    
        foreach(Touch touch in Input.touches) {
          switch(touch.phase) {
            case TouchPhase.Began :

              isSwipe = true;
            
              fingerStartTime = Time.time;
              fingerStartPos = touch.position;
          
              break;
            
            case TouchPhase.Canceled :
       
              // A cancelled touch can neither swipe nor tap.
              isSwipe = false;
         
              break;
            
            case TouchPhase.Ended :
  
              float gestureTime = Time.time - fingerStartTime;
              float gestureDist = (touch.position - fingerStartPos).magnitude;
    
              if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
              {
    
                Vector2 direction = touch.position - fingerStartPos;
                Vector2 swipeType = Vector2.zero;
    
                // The larger axis wins: a move of (80, -20) is a right swipe, while vertical
                // swipes leave x at 0 and do nothing.
                if ( Mathf.Abs(direction.x) > Mathf.Abs(direction.y) )
                {
                  swipeType = Vector2.right * Mathf.Sign(direction.x);
                }

                else
                {
                    swipeType = Vector2.up * Mathf.Sign(direction.y);
                }
    
                if (swipeType.x != 0.0f)
                {
                  if (swipeType.x > 0.0f)
                  {
                    LoadLevelSelect.SwipeRight();
                  }
                  else
                  {
                     LoadLevelSelect.SwipeLeft();
                  }
                }

              }
              else if(isSwipe)
              {
    
                Vector2 direction = touch.position - fingerStartPos;
                // A touch that failed the swipe test counts as a tap only if it ended within 3
                // pixels of its start, however long it lasted.
                if(Mathf.Sqrt(direction.x*direction.x+direction.y*direction.y)<maxClickDist)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
				    RaycastHit hit = new RaycastHit();
                    // Physics.Raycast hits only 3D colliders, so the pots and labels need them.
                    if (Physics.Raycast(ray, out hit))
				    {
				    for(int i=1;i<=6;i++)
				    {
                        if( (hit.collider.gameObject).name == ("pot"+i) || (hit.collider.gameObject).name == ("txt"+i))
					    {
						    LoadLevelSelect.Touched(i);
     
					    }
                    }
                    }
                }
              
              }
              break;
          
            
          }
        }
    }

}
