using UnityEngine;

public class CoinBalance : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	
	
	}
	// Update is called once per frame
	void Update () {
		// Reads the balance every frame so purchases show at once without notification.
		transform.GetComponent<TextMesh>().text=Preferences.getCoins().ToString();
	}
}
