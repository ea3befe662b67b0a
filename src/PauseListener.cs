using UnityEngine;

/// <summary>
/// This script should be attached to any gameobject, which may require to
/// stop it's movements.
/// </summary>
public class PauseListener : MonoBehaviour {
	
	private Vector3 currposition;
	
	void Start () {
	
	}
	
	void Update () {
		if (Utility.gamepaused) {
			// Snap back every frame to the last position recorded while unpaused.
			transform.position = currposition;
		}  else {
			currposition = transform.position;
		}
	}
}
