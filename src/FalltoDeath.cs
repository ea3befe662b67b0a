/*
 * Destroys any object entering this trigger, or its parent if it has one; Player entry also calls
 * Debug.Break.
 */
using UnityEngine;

public class FalltoDeath : MonoBehaviour {


	void OnTriggerEnter2D (Collider2D coll){

		if (coll.gameObject.tag == "Player") {
			Debug.Break();
		}



		if(coll.gameObject.transform.parent) Destroy(coll.gameObject.transform.parent.gameObject);
		else Destroy (coll.gameObject);


	}


}
